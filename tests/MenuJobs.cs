// Jobs 1-5 of DESIGN §5: the main menu, going into an island, language, music and sound, the menu's extras.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own Play, so the game boots on a fresh prefs file with all static state
/// reset, and every assertion reads the text the host prints for the commands.
/// </summary>
public class MenuJobs
{
	[Fact]
	public void Job01_MenuOpens()
	{
		Play p = new Play();
		// The constructor keeps the output of HostApp.Boot in last, so the sign-in message is read
		// before any command runs.
		Assert.Contains("Signed in", p.last);
		string s = p.Do("press Play", "screen");
		Assert.Contains("windows: Start window, Levels window", s);
		// The newline and two spaces between the labels check that Island 3 comes straight after
		// Island 2's label in the screen dump.
		Assert.Contains("Island 2 Label: \"Island 2\"\n  Island 3", s);
		Assert.Contains("Lock 3", s);
		Assert.DoesNotContain("Lock 2", s);
		// The video ad is not in the output of the presses; it only appears among what the four
		// seconds of waiting print.
		Assert.Contains("Ad shown: video", p.Do("wait 4"));
		// A higher island saved in the menu data stays open.
		StaticData.menu_data.HigestOpenedLevel = 3;
		// Saved and flushed to the same prefs file, the value is the only way the next Play can
		// know it, since that Play resets the static menu data.
		PlayerPrefsS.PlayerPrefsSerializer.SavePrefData("MenuData", StaticData.menu_data);
		PlayerPrefs.Save();
		Assert.DoesNotContain("Lock 3", new Play(p.prefs).Do("press Play", "screen"));
	}

	[Fact]
	public void Job02_PlayAnIsland()
	{
		Play p = new Play();
		// Taken while the menu scene is still loaded, so its tip label can be compared with its
		// tip list right after the island is chosen.
		LoadingScreen loading = Object.FindObjectOfType<MenuController>().loading;
		p.Do("press Play", "press Island 2");
		Assert.Contains(loading.tip_label.text, loading.tips);
		string s = p.Do("wait 3", "screen");
		Assert.Contains("scene: Level2\nwindows: HUD", s);
		Assert.Equal(2, StaticData.LevelID);
		Assert.Null(GameObject.Find("Level Camera"));
	}

	[Fact]
	public void Job03_Language()
	{
		Play p = new Play();
		string s = p.Do("press Language", "press Next language", "screen");
		// Next language only changes the name shown; the menu's labels stay in English until
		// Confirm.
		Assert.Contains("Language name: \"Русский\"", s);
		Assert.Contains("Play Label: \"Play\"", s);
		s = p.Do("press Confirm", "screen");
		Assert.Contains("Play Label: \"Играть\"", s);
		Assert.Contains("windows: Start window\n", s);
	}

	[Fact]
	public void Job04_MusicAndSoundSettings()
	{
		Play p = new Play();
		p.Do("press Settings", "slide Music slider 0.2", "press Sound button");
		Assert.Equal(0.2f, Object.FindObjectOfType<MainMusic>().GetComponent<AudioSource>().volume);
		p = p.Restart();
		string s = p.Screen();
		Assert.Contains("Music slider: slider 0.2", s);
		// The sound button set its slider to 0; the trailing newline rules out a reading such as
		// 0.2 that merely starts with 0.
		Assert.Contains("Sound slider: slider 0\n", s);
		Assert.Equal(0.2f, Object.FindObjectOfType<MainMusic>().GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void Job05_MenuExtras()
	{
		Play p = new Play();
		string s = p.Do("press Achievements", "press Rate us", "press More games", "press No ads", "press Achievement 3");
		Assert.Contains("OpenURL: market://details?id=com.example.islands\nOpenURL: market://search?q=pub:Example\nOpenURL: market://details?id=com.example.islands.noads", s);
		Assert.Contains("Achievements: 0", s);
		Assert.Contains("Achievement ACHIEVEMENT_ID_3 100", s);
		s = p.Do("press Play", "press Island 3", "screen");
		Assert.Contains("Blocker text: \"Reach level 3 to open island\"", s);
		// A locked island leaves the game in the menu scene, which is the first line of the screen
		// dump.
		Assert.Equal("scene: Menu", s.Split('\n')[0]);
		// The coins and the cave last played go too.
		StaticData.Coins = 3;
		StaticData.menu_data.SetLevelTag(1, "A");
		p.Do("press OK", "press Back", "slide Music slider 0.3", "press Clear progress");
		// Clear progress removes the Music key that the slider set just before.
		Assert.False(PlayerPrefs.HasKey("Music"));
		s = p.Do("press Play", "press Island 1", "wait 3", "screen");
		Assert.Contains("scene: Level1\n", s);
		// The coins set to 3 above read 0 in the island after the clear.
		Assert.Contains("Coin Count: \"0\"", s);
	}
}
