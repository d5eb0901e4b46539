// Jobs 6-11 of DESIGN §5 on island 1: walking, selecting, gathering, picking up, the backpack, equipping.
using UnityEngine;
using Xunit;

public class WorldJobs
{
	/// <summary>
	/// Reads the player from MainController.Instance on every access, so each test sees the player
	/// of the island its own Play just built, not one cached from an earlier test.
	/// </summary>
	static PlayerScript Player { get { return MainController.Instance.player; } }

	/// <summary>Island 1 with the axe from the ground picked up and equipped.</summary>
	static Play WithAxe()
	{
		Play p = new Play().Island(1);
		// Option 1 on the axe picks it up into backpack slot 1. Use on that slot equips it, and
		// the second Backpack press closes the backpack, so Job11 finds the axe in the hand and
		// slot 1 empty.
		p.Do("press Axe", "wait 3", "press Option 1", "wait 2", "press Backpack", "press Slot 1", "press Use", "press Backpack");
		return p;
	}

	[Fact]
	public void Job06_WalkByClickingTheGround()
	{
		Play p = new Play().Island(1);
		// The target marker must show as soon as the click lands. After five waits the player
		// should be within 1.5 units of (6, 0, 2) and the marker hidden.
		p.Do("click 6 2");
		Assert.True(Player.sprite_target.gameObject.activeSelf);
		p.Do("wait 5");
		Assert.True(Vector3.Distance(Player.transform.position, new Vector3(6, 0, 2)) < 1.5f, "at " + Player.transform.position);
		Assert.False(Player.sprite_target.gameObject.activeSelf);
		// Clicking far out at z 30 must not move the player off the island: the player has to stay
		// below z 3.
		p.Do("click 6 30", "wait 5");
		Assert.True(Player.transform.position.z < 3, "walked into the water: " + Player.transform.position);
	}

	[Fact]
	public void Job07_SelectAnObject()
	{
		Play p = new Play().Island(1);
		string s = p.Do("press Workbench", "wait 3", "screen");
		// Selecting an object adds a HighlightScript to it. Selecting the Fortune stone removes it
		// again, so only the current selection carries one.
		Assert.NotNull(GameObject.Find("Workbench").GetComponent<HighlightScript>());
		Assert.Contains("Card Name: \"Workbench\"", s);
		Assert.Contains("Card HP Fill: image - fill 0", s);
		Assert.Contains("Option 1 Icon: image inspect\n  Option 2 Icon: image pick", s);
		s = p.Do("press Fortune stone", "wait 6", "screen");
		Assert.Null(GameObject.Find("Workbench").GetComponent<HighlightScript>());
		Assert.Contains("windows: HUD, Messages, Fortune", s);
	}

	[Fact]
	public void Job08_Gather()
	{
		Play p = WithAxe();
		string s = p.Do("press Tree 1", "wait 4", "press Option 1", "wait 4", "screen");
		Assert.Null(GameObject.Find("Tree 1"));
		Assert.NotNull(GameObject.Find("Fallen Tree(Clone)"));
		// Felling the tree must leave exactly three ITEM1 objects in the scene.
		Assert.Equal(3, System.Array.FindAll(Object.FindObjectsOfType<InteractableObject>(), io => io.name == "ITEM1").Length);
		// One tree's worth of gathering lowers the axe's fill from its starting value to 0.96.
		Assert.Contains("Equipped Durability: image - fill 0.96", s);
		s = p.Do("press Rock", "wait 4", "press Option 1", "wait 2", "press Backpack", "screen");
		Assert.Contains("Slot 1 Icon: image ITEM2", s);
		// The axe breaks the rock in one hit: one stone, one wear.
		Assert.DoesNotContain("Slot 2 Icon", s);
		// Breaking the rock takes the fill from 0.96 to 0.94, a further 0.02.
		Assert.Contains("Equipped Durability: image - fill 0.94", s);
		Assert.Equal("PickStone", Object.FindObjectOfType<Sounder>().GetComponent<AudioSource>().clip.name);
	}

	[Fact]
	public void Job09_PickUp()
	{
		Play p = new Play().Island(1);
		string s = p.Do("press Berries", "wait 3", "press Option 1", "wait 2", "screen");
		Assert.Null(GameObject.Find("Berries"));
		Assert.Contains("Message Icon: image ITEM4", s);
		// Twelve entries go straight into the backpack, bypassing pickup; the later "Inventory
		// full" assert shows they leave no room for the axe.
		for (int i = 0; i < 12; i++)
			Player.backpack.Add(new IORef(2));
		s = p.Do("press Axe", "wait 3", "press Option 1", "wait 2", "screen");
		Assert.NotNull(GameObject.Find("Axe"));
		Assert.Contains("Inventory full", s);
	}

	[Fact]
	public void Job10_Backpack()
	{
		Play p = new Play().Island(1);
		Player.backpack.Add(new IORef(4));
		Player.backpack.Add(new IORef(3));
		string s = p.Do("press Backpack", "press Slot 2", "screen");
		Assert.Contains("Slot 1 Icon: image ITEM3\n  Slot 2 Icon: image ITEM4\n  Slot 2 Highlight: image highlight", s);
		Assert.Contains("Use Label: \"Consume\"", s);
		// Use consumes the ITEM4 in slot 2. Slot 1's ITEM3 is then dropped, which empties the
		// backpack and puts an ITEM3 object into the scene.
		s = p.Do("press Use", "press Slot 1", "press Drop", "screen");
		Assert.DoesNotContain("Slot 1 Icon", s);
		Assert.NotNull(GameObject.Find("ITEM3"));
	}

	[Fact]
	public void Job11_EquipDurabilityBreaking()
	{
		Play p = WithAxe();
		string s = p.Do("screen");
		Assert.Contains("Equipped Icon: image ITEM3", s);
		Assert.DoesNotContain("Slot 1 Icon", s);
		p.Do("press Tree 1", "wait 4", "press Option 1", "wait 4");
		s = p.Do("press Unequip", "press Backpack", "screen");
		Assert.Contains("Slot 1 Icon: image ITEM3", s);
		Assert.Contains("Slot 1 Durability: image - fill 0.96", s);
		p.Do("press Slot 1", "press Use", "press Backpack");
		// Forcing durability to 1 makes the next gather wear the axe out. The asserts below check
		// that it has left both the hand and the backpack.
		Player.EquipedItem.equipable_info.durability = 1;
		s = p.Do("press Tree 2", "wait 4", "press Option 1", "wait 2", "press Backpack", "screen");
		Assert.DoesNotContain("Equipped Icon: image ITEM3", s);
		Assert.DoesNotContain("Slot 1 Icon: image ITEM3", s);
		// With the backpack full, a breaking tool still leaves the hand and takes nothing with it.
		Player.backpack.Add(new IORef(3) { value = 1 });
		p.Do("press Slot 1", "press Use");
		for (int i = 0; i < 12; i++)
			Player.backpack.Add(new IORef(2));
		// The first Backpack press closes the backpack left open by the previous Do, before
		// walking to Tree 3.
		s = p.Do("press Backpack", "press Tree 3", "wait 4", "press Option 1", "wait 2", "press Backpack", "screen");
		Assert.DoesNotContain("Equipped Icon: image ITEM3", s);
		Assert.Equal(12, Player.backpack.GetContainer().FindAll(x => x.id == 2).Count);
	}
}
