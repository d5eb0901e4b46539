// The rules, branches and error paths the jobs rest on: full backpack, take-only loot, crafting and
// ammunition refused, XP carry, the clock, translations.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Sets up the backpack, enemies, frames or clocks directly from code, then checks the refused or
/// edge-case outcome through the screen text and the game's objects.
/// </summary>
public class Rules
{
	/// <summary>
	/// Item ids as they appear in screen icons, so Axe shows as ITEM3 and Arrow as ITEM19.
	/// </summary>
	const int Wood = 1, Stone = 2, Axe = 3, Bow = 18, Arrow = 19, Meat = 23;

	static PlayerScript Player { get { return MainController.Instance.player; } }

	/// <summary>
	/// Adds count separate items of one id, one IORef each.
	/// </summary>
	static void Fill(int id, int count)
	{
		for (int i = 0; i < count; i++)
			Player.backpack.Add(new IORef(id));
	}

	static int Count(int id)
	{
		return Player.backpack.GetContainer().Count(x => x.id == id);
	}

	[Fact]
	public void Rules_LootTakeOneMovesTheItemAndTakeAllIsAllOrNothing()
	{
		var p = new Play().Island(1);
		// A durability of 25 out of the prefab's 50 later shows as a fill of 0.5.
		Player.backpack.Add(new IORef(Axe) { value = 25 });
		p.Do("press Chest", "wait 3", "press Option 1", "wait 1", "drag Slot 1 Loot Window");
		// The axe is in the chest now, so 11 stones leave one free slot in the twelve-slot
		// backpack, too few for the chest's seven items.
		Fill(Stone, 11);
		string s = p.Do("press Take All", "wait 1", "screen");
		Assert.Contains("Inventory full", s);
		// Take All moved nothing: the stones are still 11 and the seventh loot slot is still
		// filled.
		Assert.True(Count(Stone) == 11 && s.Contains("Loot 7 Icon"), s);
		// The worn axe comes back as it went in (durability kept) and leaves the chest.
		s = p.Do("press Loot 3", "press Collect", "screen");
		Assert.True(s.Contains("Slot 12 Icon: image ITEM3\n  Slot 12 Durability: image - fill 0.5"), s);
		Assert.DoesNotContain("image ITEM3", s.Substring(s.IndexOf("Loot 1")));
		s = p.Do("press Loot 1", "press Collect", "screen");
		// With the backpack full at 12, taking one more item is refused and the chest keeps its
		// six items.
		Assert.True(Player.backpack.GetContainer().Count == 12 && s.Contains("Loot 6 Icon"), s);
	}

	[Fact]
	public void Rules_TakeOnlyLootGivesEachItemOnce()
	{
		var p = new Play().Island(1);
		Enemy wolf = MainController.Instance.enemy_controller.list_of_enemies.First(e => e.Name == "Wolf");
		// Killing the wolf directly makes its body lootable without a fight.
		wolf.TakeDamage(1000);
		p.Do("wait 1", "press " + wolf.name, "press Option 1", "press Loot 1", "press Collect", "press Backpack");
		// Reopened, the body shows only the item not yet taken.
		string s = p.Do("press " + wolf.name, "press Option 1", "screen");
		Assert.Contains("Loot 1 Icon: image ITEM23", s);
		Assert.DoesNotContain("Loot 2", s);
		s = p.Do("press Take All", "press Backpack", "press " + wolf.name, "press Option 1", "screen");
		Assert.DoesNotContain("Loot 1", s);
		// The two taken items are both meat; a third look finds the body empty.
		Assert.Equal(2, Count(Meat));
	}

	[Fact]
	public void Rules_CraftingWithoutEveryComponentIsRefused()
	{
		var p = new Play().Island(1);
		Fill(Wood, 1);
		Fill(Stone, 1);
		// The axe needs wood twice: one wood cannot stand for both.
		string s = p.Do("press Craft", "wait 1", "press Recipe 1", "wait 1", "press Backpack", "screen");
		// Both items stay in their order, so nothing was spent on the refused recipe.
		Assert.Equal(new[] { Wood, Stone }, Player.backpack.GetContainer().Select(x => x.id));
		Assert.DoesNotContain("Crafted", s);
	}

	[Fact]
	public void Rules_BowWithoutArrowsSaysSoAndItsLastShotBreaksIt()
	{
		var p = new Play().Island(1);
		// A value of 1 leaves the bow one shot before it breaks.
		Player.backpack.Add(new IORef(Bow) { value = 1 });
		p.Do("press Backpack", "press Slot 1", "press Use", "press Backpack", "press TNT", "wait 4", "press Option 1", "wait 3");
		string s = p.Screen();
		Assert.Contains("Out of ammunition", s);
		Assert.True(GameObject.Find("TNT") != null && s.Contains("Equipped Icon: image ITEM18"), s);
		// With one arrow added, the bow shoots the targeted TNT during the wait, and the shot uses
		// up the arrow and breaks the bow.
		Fill(Arrow, 1);
		s = p.Do("wait 3", "press Backpack", "screen");
		Assert.True(GameObject.Find("TNT") == null, "TNT not shot");
		Assert.True(Count(Bow) + Count(Arrow) == 0 && !s.Contains("image ITEM18"), s);
	}

	[Fact]
	public void Rules_XpCarriesAcrossLevelsAndIsRebuiltFromTotal()
	{
		new Play();
		// XP needed for each level: 100 for level 1 to 2, 200 for 2 to 3, 300 for 3 to 4.
		int[] table = { 100, 200, 300 };
		var levels = new List<int>();
		PlayerFrame frame = NewFrame();
		frame.OnLevelUp += levels.Add;
		frame.Init(table, 1, 50);
		// Starting at level 1 with 50 XP, adding 300 gives 350; 100 reaches level 2 and 200 level
		// 3, leaving 50 of 300 on the bar.
		frame.AddXP(300);
		Assert.Equal(new[] { 2, 3 }, levels);
		Assert.Equal("3", frame.level_label.text);
		Assert.Equal(50f / 300, frame.xp_slider.fillAmount, 3);
		frame = NewFrame();
		// A total of 650 is built back into levels: 600 passes the whole table, so 10 more XP
		// reaches level 4 with a full bar.
		frame.Init(table, 650);
		frame.AddXP(10);
		Assert.Equal("4", frame.level_label.text);
		Assert.Equal(1, frame.xp_slider.fillAmount);
	}

	/// <summary>
	/// PlayerFrame writes to its label and image, so a bare frame needs both supplied.
	/// </summary>
	static PlayerFrame NewFrame()
	{
		var frame = new GameObject("Frame").AddComponent<PlayerFrame>();
		frame.level_label = new GameObject("Level").AddComponent<Text>();
		frame.xp_slider = new GameObject("XP").AddComponent<Image>();
		return frame;
	}

	[Fact]
	public void Rules_ClockWrapsPastMidnight()
	{
		var p = new Play();
		var clock = new GameObject("Clock").AddComponent<TimeController>();
		clock.StartTime = new HourMin().Set(23, 0);
		clock.is_underground = true;
		clock.Init();
		// 23:00 plus 2:30 wraps to 1:30.
		clock.AddTime(2, 30);
		Assert.True(clock.GameTime.H == 1 && clock.GameTime.M == 30, clock.GameTime.H + ":" + clock.GameTime.M);
		// This brings the clock to 23:59, and two seconds of play carry it past midnight to 0:00
		// or 0:01.
		clock.AddTime(22, 29);
		p.Do("wait 2");
		Assert.True(clock.GameTime.H == 0 && clock.GameTime.M < 2, clock.GameTime.H + ":" + clock.GameTime.M);
	}

	[Fact]
	public void Rules_TranslationFallsBack()
	{
		new Play();
		try
		{
			Translator.Init(Languages.Ru);
			Assert.Equal("Ягоды", Translator.Translate("Berries"));
			// A language without its own table falls back to the Russian text.
			Translator.Init(Languages.Ge);
			Assert.Equal("Ягоды", Translator.Translate("Berries"));
			Application.systemLanguage = SystemLanguage.Unknown;
			// With an unknown system language the multi-language setting gives English, where a
			// mapped key such as Catched is corrected and an unknown text comes back as it was.
			Translator.Init(Languages.MULTI);
			Assert.Equal("Caught", Translator.Translate("Catched"));
			Assert.Equal("No such text", Translator.Translate("No such text"));
		}
		finally { Application.systemLanguage = SystemLanguage.English; }
	}
}
