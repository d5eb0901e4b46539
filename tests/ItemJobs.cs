// Jobs 12-16 of DESIGN §5: eat, loot, craft, drag and build, fight.
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ItemJobs
{
	public static float Fill(string screen, string image)
	{
		// A full bar hides itself.
		Match m = Regex.Match(screen, image + ": image - fill ([0-9.]+)");
		return m.Success ? float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : 1;
	}

	[Fact]
	public void Job12_EatingRaisesHunger()
	{
		var p = new Play().Island();
		p.Do("wait 60", "click -1 2", "wait 3", "press Option 1", "wait 2", "press Backpack", "press Slot 1");
		float before = Fill(p.Screen(), "Hunger Bar Fill");
		string s = p.Do("press Use", "wait 1", "screen");
		Assert.True(Fill(s, "Hunger Bar Fill") > before + .05f, s);
		Assert.DoesNotContain("Slot 1 Icon", s);
	}

	[Fact]
	public void Job13_LootAChest_TakeOneThenAll()
	{
		var p = new Play().Island();
		string s = p.Do("click -4 -3", "wait 4", "press Option 1", "wait 1", "press Loot 1", "press Collect", "screen");
		Assert.Contains("Slot 1 Icon: image ITEM1", s);
		Assert.DoesNotContain("Loot 6 Icon", s);
		s = p.Do("press Take All", "screen");
		Assert.Contains("Slot 6 Icon: image ITEM19", s);
		Assert.DoesNotContain("Loot 1 Icon", s);
	}

	[Fact]
	public void Job14_CraftSpendsComponentsGivesResultAndXP()
	{
		var p = new Play().Island();
		p.Do("click 1 3", "wait 3", "press Option 1", "wait 2", "click 0 4", "wait 3", "press Option 1", "wait 2");
		string s = p.Do("press Craft", "wait 1", "screen");
		Assert.DoesNotContain("Recipe 7", s);
		s = p.Do("press Recipe 4", "wait 1", "press Backpack", "screen");
		Assert.Contains("Slot 1 Icon: image ITEM19", s);
		Assert.DoesNotContain("Slot 2 Icon", s);
		Assert.Contains("+ 5 XP", s);
		Assert.Contains("Recipe 12 Name", p.Do("click 3 3", "wait 3", "press Option 1", "wait 1", "screen"));
		// A crafted axe has the prefab's durability, so it wears.
		var bp = MainController.Instance.player.backpack;
		bp.Add(new[] { new IORef(1), new IORef(1), new IORef(2) });
		p.Do("press Recipe 1", "wait 1");
		Assert.Equal(50, bp.GetContainer().Find(x => x.id == 3).value);
	}

	[Fact]
	public void Job15_DragToAWindowAndBuildInTheWorld()
	{
		var p = new Play().Island();
		p.Do("click -3 -8", "wait 5", "press Option 1", "wait 2", "click -4 -3", "wait 4", "press Option 1", "wait 1");
		// The bed goes into the chest (sorted to its place) and back, is refused on the water and on the workbench, then built.
		Assert.Contains("Loot 5 Icon: image ITEM11", p.Do("drag Slot 1 Loot Window", "screen"));
		Assert.Contains("Slot 1 Icon: image ITEM11", p.Do("drag Loot 5 Backpack Window", "wait 1", "drag Slot 1 25 5", "wait 5", "drag Slot 1 3 3", "wait 5", "screen"));
		Assert.DoesNotContain("Slot 1 Icon", p.Do("drag Slot 1 6 6", "wait 6", "screen"));
		Assert.Contains("Card Name: \"Bed\"", p.Do("click 6 6", "wait 2", "screen"));
		// A drag that places nothing on the way does not change what the first one builds.
		p.Do("press Stone", "wait 4", "press Option 1", "wait 2", "press Workbench", "wait 4", "press Option 2", "wait 2");
		p.Do("drag Slot 2 -6 -6", "drag Slot 1 25 5", "wait 12");
		Assert.Contains("Card Name: \"Workbench\"", p.Do("click -6 -6", "wait 2", "screen"));
		// Moved into the chest on the way, the stone is not built as well.
		p.Do("click -4 -3", "wait 4", "press Option 1", "wait 1", "drag Slot 1 8 8", "drag Slot 1 Loot Window", "wait 14");
		Assert.DoesNotContain(Object.FindObjectsOfType<InteractableObject>(), io => io.name == "ITEM2");
	}

	[Fact]
	public void Job16_BowShootsArrowsAndKillGivesXP()
	{
		var p = new Play();
		UnityEngine.Random.InitState(16);
		p.Island();
		p.Do("click -4 -3", "wait 4", "press Option 1", "wait 1", "press Take All", "click -2 -1", "wait 3", "press Option 1", "wait 2");
		p.Do("click -2.5 1.5", "wait 3", "press Option 1", "wait 2", "click -3 1.5", "wait 2", "press Option 1", "wait 2");
		p.Do("press Slot 5", "press Use", "click 5 -8", "wait 6");
		var wolf = MainController.Instance.enemy_controller.list_of_enemies[0].transform.position;
		string s = p.Do("click " + wolf.x + " " + wolf.z, "press Option 1", "wait 8", "screen");
		Assert.Contains("+ 25 XP", s);
		// Two arrows of four shot (15 damage each against 30 HP).
		Assert.Equal(2, Regex.Matches(s, "Slot \\d Icon: image ITEM19").Count);
	}

	[Fact]
	public void Job16_TntBlastHurtsWhatIsNear()
	{
		var p = new Play().Island();
		float before = Fill(p.Do("click 10 -8", "wait 6", "screen"), "HP Bar Fill");
		p.Do("press Option 1", "wait 4");
		// A wolf's bites take at most .1 of the bar meanwhile; the blast takes more than a third.
		Assert.True(Fill(p.Screen(), "HP Bar Fill") < before - .25f, p.last);
		Assert.DoesNotContain("Card Name: \"TNT\"", p.Do("click 10 -8", "wait 1", "screen"));
		Assert.Empty(Engine.Errors);
		// Hit again in the frame it dies, a crate still leaves one charge.
		var tnt = IOCollection.Build(15, new Vector3(14, 0, -8));
		p.Do("wait 0.1");
		tnt.TakeDamage(1);
		tnt.TakeDamage(1);
		p.Do("wait 0.1");
		Assert.Single(Object.FindObjectsOfType<TNT_Effect>());
	}
}
