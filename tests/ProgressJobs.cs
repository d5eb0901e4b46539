// Jobs 22-28 of DESIGN §5: XP and levels, hunger and health, death, named menus, day and weather, tutorial, saves.
using System;
using PlayerPrefsS;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays an island through host commands or calls game objects directly, then checks the
/// screen text, PlayerPrefs keys or fields of MainController.Instance.
/// </summary>
public class ProgressJobs
{
	[Fact]
	public void Job22_XpBarLevelUpWindowAndAdRewards()
	{
		var p = new Play().Island(1);
		p.Do("press XP For Ad");
		// One ad fills a quarter of the first level's bar, so the next three ads reach level 2.
		Assert.Contains("XP Bar: image - fill 0.25", p.Screen());
		p.Do("press XP For Ad", "press XP For Ad", "press XP For Ad", "wait 1");
		string s = p.Screen();
		Assert.Contains("Level: \"2\"", s);
		Assert.Contains("Level Up Text: \"Level 2 reached\"", s);
		p.Do("press Level Up OK", "wait 1", "press Coins");
		Assert.Contains("Coin Count: \"3\"", p.Screen());
		// At the top level the ad pays a quarter of the last threshold.
		p = new Play();
		// Set before the island loads, so the game starts with 30000 total XP; the ad then adds
		// 1250, which is 5000 divided by four.
		PlayerPrefs.SetInt("XP", 30000);
		p.Island(1).Do("press XP For Ad");
		Assert.Equal(31250, MainController.Instance.total_xp);
	}

	[Fact]
	public void Job23_HungerDropsThenStarvesWithLowHpOverlayRestoredForAnAd()
	{
		var p = new Play().Island(1);
		// After 200 seconds hunger shows its message; 225 more, 425 in all, bring HP low enough
		// for the overlay.
		p.Do("wait 200");
		Assert.Contains("Message: \"I'm so hungry!\"", p.Screen());
		p.Do("wait 225");
		Assert.Contains("Low HP Overlay: image low_hp", p.Screen());
		p.Do("press Full HP");
		Assert.DoesNotContain("Low HP Overlay", p.Screen());
	}

	[Fact]
	public void Job24_DeathScreenCountsHoursAndXpDoublesAndContinues()
	{
		var p = new Play().Island(1);
		// The player dies within 473 seconds of play; the death screen counts 7 hours and offers
		// 35 XP.
		p.Do("wait 470", "wait 3");
		string s = p.Screen();
		Assert.Contains("Hours Survived: \"You survived 7 hours\"", s);
		Assert.Contains("Death XP: \"35\"", s);
		p.Do("press Double XP");
		Assert.Contains("Death XP: \"70\"", p.Screen());
		p.Do("press Continue", "wait 3");
		s = p.Screen();
		// The doubled 70 XP shows as 0.7 of the bar, so the first level takes 100 XP here.
		Assert.Contains("XP Bar: image - fill 0.7", s);
		// A full bar is not drawn, so its absence shows Continue brought HP back to full.
		Assert.DoesNotContain("HP Bar Fill", s);
		// A hit on the dead player does not make it die again: one ad.
		MainController.Instance.player.TakeDamage(300);
		MainController.Instance.player.TakeDamage(5);
		// Split on the text gives two pieces when the ad is shown once, three if the second hit
		// killed the player again.
		Assert.Equal(2, p.Do("wait 2").Split("Ad shown").Length);
	}

	[Fact]
	public void Job25_PauseStopsTimeAndSoundThenLeavesWithSave()
	{
		var p = new Play().Island(1);
		var walk = MainController.Instance.player.sounds.walk_src;
		p.Do("wait 1", "press Pause", "wait 1");
		// Pausing both sets the time scale to 0 and stops the walking sound source captured above.
		Assert.True(Time.timeScale == 0 && !walk.isPlaying);
		// Paused again while the menu is still closing, the game stays paused.
		p.Do("press Resume", "press Pause", "wait 1");
		Assert.True(Time.timeScale == 0 && !walk.isPlaying);
		Assert.Contains("Pause Menu", p.Screen());
		p.Do("press Resume", "wait 1");
		Assert.True(Time.timeScale == 1 && walk.isPlaying);
		p.Do("press Pause", "press Exit To Menu", "wait 2");
		Assert.Contains("scene: Menu", p.Screen());
		// Leaving through the pause menu writes the island's save key before the menu loads.
		Assert.True(PlayerPrefs.HasKey("Level1Data"));
	}

	[Fact]
	public void Job26_DayLightHourlyXpAndWeather()
	{
		var p = new Play();
		// Seeded after new Play, which resets static state, and before the island starts, so the
		// island's random draws repeat on every run.
		UnityEngine.Random.InitState(26);
		p.Island(1);
		var main = MainController.Instance;
		float morning = main.time_controller.light.intensity;
		p.Do("wait 61");
		// After 61 seconds the hourly reward shows as 0.05 of the bar.
		Assert.Contains("XP Bar: image - fill 0.05", p.Screen());
		Assert.True(main.time_controller.light.intensity > morning);
		var w = main.weather_controller;
		var rain = w.Rain.GetComponent<AudioSource>();
		var flash = w.lighting.ShineLight.gameObject;
		bool raining = false, lit = false;
		float fog = 0;
		// Runs at the end of every frame but only records during a storm; the OR and the max keep
		// anything seen once.
		Action look = () =>
		{
			if (w.weatherState != WeatherStates.Storm)
				return;
			raining |= rain.isPlaying;
			lit |= flash.activeSelf;
			fog = Mathf.Max(fog, RenderSettings.fogDensity);
		};
		Engine.OnFrameEnd += look;
		try
		{
			// At most 600 rounds of 30 seconds, stopping once lightning is seen; each round
			// refills hunger and HP and closes the level-up window so the player lives on and no
			// window blocks the island.
			for (int i = 0; i < 600 && !lit; i++)
				p.Do("press Full Hunger", "press Full HP", "press Level Up OK", "wait 30");
		}
		finally { Engine.OnFrameEnd -= look; }
		// The message lists the three readings so a failure shows which one was missing.
		Assert.True(raining && lit && fog > .02f, raining + " " + lit + " " + fog);
	}

	[Fact]
	public void Job27_TutorialStepsAndResumes()
	{
		var p = new Play().Island(1);
		Assert.Contains("Tutorial Text: \"Cut down 1 tree\"", p.Screen());
		p.Do("press Tree 1", "wait 3", "press Option 1", "wait 30");
		Assert.Contains("Tutorial Text: \"Craft 1 axe\"", p.Screen());
		// Restart quits and boots again on the same prefs, so the tutorial step must come from the
		// save.
		p = p.Restart();
		p.Do("press Play", "press Island 1", "wait 3", "press Close Bonus");
		Assert.Contains("Tutorial Text: \"Craft 1 axe\"", p.Screen());
		// Eating one of two berries shows the progress; the last step (sleep) completes the tutorial.
		var tutor = MainController.Instance.tutor;
		// Two steps are skipped by hand to reach the eating step.
		tutor.NextStateWithMessage();
		tutor.NextStateWithMessage();
		p.Do("press Berries", "wait 3", "press Option 1", "wait 2", "press Backpack", "press Slot 1", "press Use", "press Backpack");
		Assert.Contains("Tutorial Text: \"Eat 1 berries\"", p.Do("wait 1", "screen"));
		// Three more steps reach the last one, sleeping.
		for (int i = 0; i < 3; i++)
			tutor.NextStateWithMessage();
		Assert.Contains("Tutorial Text: \"Sleep 1 time in a bed\"", p.Do("wait 1", "screen"));
		p.Do("click -3 -8", "wait 5", "press Option 2", "wait 4");
		Assert.Contains("Tutorial Text: \"Tutorial completed!\"", p.Screen());
		Assert.Contains("Tutorial Text: \"Survive at island! Good luck!\"", p.Do("wait 3", "screen"));
		// Once completed, it stays completed however often the game starts again.
		p = p.Restart().Island(1).Restart().Island(1);
		Assert.DoesNotContain("Tutorial Text", p.Screen());
	}

	[Fact]
	public void Job28_ProgressIsAutosavedAndRestored()
	{
		var p = new Play().Island(1);
		// The axe is equipped, the berries picked, coins pressed and one chest item collected
		// before the 60-second wait that writes Level1Data2.
		p.Do("press Axe", "wait 2", "press Option 1", "wait 2", "press Backpack", "press Slot 1", "press Use", "press Backpack");
		p.Do("press Berries", "wait 2", "press Option 1", "wait 2", "press Coins");
		p.Do("press Chest", "wait 3", "press Option 1", "wait 1", "press Loot 1", "press Collect", "wait 60");
		Assert.True(PlayerPrefs.HasKey("Level1Data2"));
		p = p.Restart();
		p.Do("press Play", "press Island 1", "wait 3", "press Backpack", "press Chest", "wait 3", "press Option 1", "wait 1");
		string s = p.Screen();
		Assert.Contains("Coin Count: \"3\"", s);
		Assert.Contains("Equipped Icon: image ITEM3", s);
		Assert.Contains("Slot 2 Icon: image ITEM4", s);
		Assert.DoesNotContain("Loot 6 Icon", s);
		// The picked berries stay gone after the restart.
		Assert.Null(GameObject.Find("Berries"));
		// A session that starts in the cave is saved too.
		p.Do("click 14 12", "wait 20");
		p = p.Restart().Island(1);
		p.Do("press Chest", "wait 3", "press Option 1", "wait 1", "press Take All");
		// The item taken from the chest after the cave session is still there after one more
		// restart.
		Assert.Contains("Slot 6 Icon: image ITEM22", p.Restart().Island(1).Do("press Backpack", "screen"));
	}

	[Fact]
	public void Job28_Version1SaveIsUpgraded()
	{
		var p = new Play().Island(1);
		// Quitting writes Level1Data, which is then loaded and reshaped as an old save.
		p.Do("quit");
		var old = PlayerPrefsSerializer.LoadPrefData<LevelData>("Level1Data");
		old.player_loot.Add(3);
		var loot = new Loot { max_size = 8 };
		loot.list.Add(4);
		old.existing_objects_attached_loot.Add(new LevelData.AttachedLootLevelData { loot = loot });
		// A built chest's loot is matched back to it by reference after the upgrade.
		var chest = new LevelData.InterractableObjectLevelData { id = 7, position = new Vector3(6, 0, 6) };
		old.list.Add(chest);
		old.attached_loot.Add(new LevelData.AttachedLootLevelData { object_save_id = chest, loot = new Loot { max_size = 8, list = { 6 } } });
		// The data goes under Data, both newer keys are deleted and version is set to 1, so
		// loading the island has only the old save to upgrade.
		PlayerPrefsSerializer.SavePrefData("Data", old);
		PlayerPrefs.DeleteKey("Level1Data");
		PlayerPrefs.DeleteKey("Level1Data2");
		PlayerPrefs.SetInt("version", 1);
		PlayerPrefs.Save();
		p = new Play(p.prefs);
		p.Do("press Play", "press Island 1", "wait 3", "press Close Bonus", "press Chest", "wait 3", "press Option 1", "wait 1");
		string s = p.Screen();
		Assert.Contains("Slot 1 Icon: image ITEM3", s);
		Assert.Contains("Loot 1 Icon: image ITEM4", s);
		// The upgraded axe in the backpack gets the durability of its prefab rather than an empty
		// value.
		Assert.Equal(IOCollection.GetInfo(3).equipable_info.durability, MainController.Instance.player.backpack.GetContainer()[0].value);
		// The built chest at 6, 6 opens with the loot attached to it in the old save.
		Assert.Contains("Loot 1 Icon: image ITEM6", p.Do("click 6 6", "wait 4", "press Option 1", "wait 1", "screen"));
	}
}
