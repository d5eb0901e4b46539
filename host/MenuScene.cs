// The Menu scene, built in code as the editor would have saved it: start and levels windows, islands,
// loading screen, language, music and sound, blocker, ads, music and the menu's decorations.
using System;
using AnimationScript;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class MenuScene
{
	/// <summary>
	/// This count sizes menu.level_buttons and sets the number of island buttons. Island 3 shows
	/// the Map1A sprite of the cave level.
	/// </summary>
	public const int Islands = 3;

	public static void Register()
	{
		// Build is registered as the builder for the "Menu" scene.
		SceneManager.AddBuilder("Menu", Build);
	}

	static void Build()
	{
		// Services first: MenuController's Awake uses Ads.instance, and the settings read what it loads.
		Make.Obj("Ads").AddComponent<Ads>();
		GameObject cam_go = Make.Obj("Main Camera", (Transform)null, new Vector3(0, 0, -10));
		// The MainCamera tag makes Camera.main find this camera.
		cam_go.tag = "MainCamera";
		cam_go.AddComponent<Camera>().orthographicSize = 5f;
		Make.Obj("EventSystem").AddComponent<EventSystem>();
		AudioSource music = Make.Obj("Main Music").AddComponent<AudioSource>();
		music.clip = Resources.Load<AudioClip>("Sounds/Music");
		// The music clip comes from Resources "Sounds/Music" and loops.
		music.loop = true;
		music.gameObject.AddComponent<MainMusic>();
		MenuController menu = Make.Obj("Menu Controller").AddComponent<MenuController>();
		menu.rate_us_url = "market://details?id=com.example.islands";
		menu.more_app_url = "market://search?q=pub:Example";
		menu.no_ads = "market://details?id=com.example.islands.noads";

		// World hangs the BackScript on the camera, so the camera must exist before it.
		World(cam_go);

		GameObject canvas = Make.Canvas("Canvas").gameObject;

		// Start window
		GameObject start = Make.Ui("Start window", canvas);
		start.AddComponent<CanvasGroup>();
		menu.start_window = start;
		// Btn is used rather than Make.Button, so the label gets a TransScript.
		Button play = Btn("Play", start, "Play", menu.StartToLevels);
		play.gameObject.AddComponent<SimpleScaler>();
		Image bubble = Make.Image("Bubble", play.gameObject, "BubbleLight");
		bubble.raycastTarget = false;
		bubble.transform.localScale = Vector3.one * 1.25f;
		// The bubble is moved to the first sibling so it is drawn before the label, at 1.25 times
		// size. raycastTarget false lets clicks reach the Play button.
		bubble.transform.SetAsFirstSibling();
		play.gameObject.AddComponent<BubbleHighlight>().bubble = bubble.transform;
		Btn("Achievements", start, "Achievements", menu.ShowAchievementsUI);
		Btn("Rate us", start, "Rate us", menu.RateUs);
		Btn("More games", start, "More games", menu.MoreGames);
		// The No ads button gets a ConversionButton in sinus mode at speed 3.
		ConversionButton conv = Btn("No ads", start, "No ads", menu.NoADS).gameObject.AddComponent<ConversionButton>();
		conv.IsSinus = true;
		conv.speed = 3f;
		Btn("Clear progress", start, "Clear progress", menu.ClearPP);
		SoundPanel(start);
		// The language window is built before its button, because the button needs popup.Show as
		// its click.
		PopupWindow lang_window = LanguageWindow(canvas);
		Btn("Language", start, "Language", lang_window.Show);
		TestAchievs test = Make.Ui("Test achievements", start).AddComponent<TestAchievs>();
		Make.Text("Test label", test.gameObject, "Test: Achievement 1 ... Achievement 10");
		// The ten report methods map to buttons 1..10 in order. Make.Button gets a null label, so
		// these buttons have no text child and no translation.
		Action[] reports = { test.a1, test.a2, test.a3, test.a4, test.a5, test.a6, test.a7, test.a8, test.a9, test.a10 };
		for (int i = 0; i < reports.Length; i++)
			Make.Button("Achievement " + (i + 1), test.gameObject, null, reports[i]);

		// Levels window: numbered islands, locked ones show a lock and the blocker.
		GameObject levels = Make.Ui("Levels window", canvas);
		// The levels window starts transparent and inactive while the start window shows.
		levels.AddComponent<CanvasGroup>().alpha = 0f;
		menu.levels_window = levels;
		menu.level_buttons = new LevelSelection[Islands];
		for (int i = 0; i < Islands; i++)
		{
			// n is declared inside the loop so each click lambda captures its own value. Capturing
			// i instead would make every button see 3 once the loop ends.
			int n = i + 1;
			Button b = Make.Button("Island " + n, levels, "Island " + n);
			LevelSelection sel = b.gameObject.AddComponent<LevelSelection>();
			sel.image = b.GetComponent<Image>();
			// Islands 1 and 2 use the Map1 and Map2 sprites.
			sel.image.sprite = Make.Sprite(n == 3 ? "Map1A" : "Map" + n);
			// This finds the label Text that Make.Button added as a child.
			sel.text = b.GetComponentInChildren<Text>();
			sel.button = b;
			sel.lock_icon = Make.Image("Lock " + n, b.gameObject, "lock").gameObject;
			sel.lock_icon.AddComponent<LockFly>();
			// A locked island opens the blocker with its number; an unlocked one starts level n.
			b.onClick.AddListener(() => { if (sel.Locked) menu.ShowBlocker(n); else menu.OnPlay(n); });
			menu.level_buttons[i] = sel;
		}
		Btn("Back", levels, "Back", menu.ToStart);
		levels.SetActive(false);

		// The blocker and loading screen are added last, so as later canvas children they draw
		// above both windows.
		menu.blocker = BlockerPopup(canvas);
		menu.loading = Loading(canvas);
	}

	/// <summary>A button whose label is translated at start (TransScript).</summary>
	static Button Btn(string name, GameObject parent, string label, Action click)
	{
		// label must be non-null: without it there is no child Text, and the next line would
		// dereference null.
		Button b = Make.Button(name, parent, label, click);
		b.GetComponentInChildren<Text>(true).gameObject.AddComponent<TransScript>();
		return b;
	}

	/// <summary>The background strip the camera drags over, a sky and sea that fit the view, an anchored sun, a shell button.</summary>
	static void World(GameObject cam_go)
	{
		GameObject world = Make.Obj("Backgrounds");
		// Two backgrounds share one sprite and are handed to the BackScript on the camera.
		SpriteRenderer[] backs = new SpriteRenderer[2];
		for (int i = 0; i < backs.Length; i++)
		{
			backs[i] = Make.Obj("Back " + (i + 1), world).AddComponent<SpriteRenderer>();
			backs[i].sprite = Make.Sprite("menu_back");
		}
		cam_go.AddComponent<BackScript>().backs = backs;
		SpriteRenderer sky = Make.Obj("Sky", world).AddComponent<SpriteRenderer>();
		sky.gameObject.AddComponent<BackgroundScaler>();
		SpriteRenderer sea = Make.Obj("Sea", world, new Vector3(0, -4, 0)).AddComponent<SpriteRenderer>();
		// The sea sits 4 units below centre and is widened to fill the view's width.
		sea.gameObject.AddComponent<Scaler>().FillWidth = true;
		AlignScript sun = Make.Obj("Sun", world).AddComponent<AlignScript>();
		sun.gameObject.AddComponent<SpriteRenderer>();
		sun.VerticalAnchor = AlignScript.VerticalAlign.Top;
		sun.HorizontalAnchor = AlignScript.HorizontalAlign.Right;
		// The sun is pinned to the top right, offset 1.5 units in from both edges.
		sun.Offset = new Vector2(-1.5f, -1.5f);
		GameObject shell = Make.Obj("Shell", world, new Vector3(2, -3, 0));
		shell.AddComponent<SpriteRenderer>();
		// The 2D collider gives the shell's WorldButton a hit area.
		shell.AddComponent<BoxCollider2D>();
		shell.AddComponent<WorldButton>();
	}

	/// <summary>The music and sound settings in a panel that slides out of the Settings button (MusicByAnimation).</summary>
	static void SoundPanel(GameObject parent)
	{
		GameObject panel = Make.Ui("Sound panel", parent);
		MusicByAnimation anim = panel.AddComponent<MusicByAnimation>();
		// The panel slides 150 units when opened or closed.
		anim.translation_distance = 150f;
		anim.to_left = Make.Sprite("to_left");
		anim.to_right = Make.Sprite("to_right");
		// The music bar is the upper bar and the sound bar the bottom one.
		anim.upper = Setting("Music", panel, AudioSettingsItem.AudioType.Music);
		anim.bottom = Setting("Sound", panel, AudioSettingsItem.AudioType.Sound);
		Button toggle = Btn("Settings", panel, "Settings", anim.OpenOrClose);
		anim.button = toggle.transform;
		anim.button_image = toggle.GetComponent<Image>();
		// The toggle starts showing the to_right sprite.
		anim.button_image.sprite = anim.to_right;
	}

	/// <summary>A bar (filled as the panel opens) holding an AudioSettingsItem with its mute button and slider.</summary>
	static Image Setting(string name, GameObject parent, AudioSettingsItem.AudioType type)
	{
		Image bar = Make.Image(name + " bar", parent);
		// Both bars start empty.
		bar.fillAmount = 0f;
		GameObject go = Make.Ui(name, bar.gameObject);
		go.AddComponent<AudioSource>();
		AudioSettingsItem item = go.AddComponent<AudioSettingsItem>();
		item.audioType = type;
		// The mute button calls ButtonClicked and carries a translated label.
		Btn(name + " button", go, name, item.ButtonClicked);
		Slider slider = Make.Ui(name + " slider", go).AddComponent<Slider>();
		// The slider's new value v is not passed on; SetValue is called with no argument.
		slider.onValueChanged.AddListener(v => item.SetValue());
		return bar;
	}

	static PopupWindow LanguageWindow(GameObject canvas)
	{
		GameObject panel;
		// Popup returns the window component, and through out the panel that holds the contents.
		PopupWindow popup = GameScene.Popup<PopupWindow>("Language window", canvas, out panel);
		LanguageSelector sel = panel.AddComponent<LanguageSelector>();
		sel.flag = Make.Image("Flag", panel);
		sel.lang_label = Make.Text("Language name", panel);
		// There are two languages, and SwitchLanguage(1) and (-1) step forward and back through
		// this array.
		sel.lagn_info_array = new LanguageSelector.LangInfo[] {
			new LanguageSelector.LangInfo() { lang = Languages.En, text = "English", flag = Make.Sprite("flag_en") },
			new LanguageSelector.LangInfo() { lang = Languages.Ru, text = "Русский", flag = Make.Sprite("flag_ru") } };
		sel.next_button = Make.Button("Next language", panel, null, () => sel.SwitchLanguage(1)).transform;
		sel.prev_button = Make.Button("Previous language", panel, null, () => sel.SwitchLanguage(-1)).transform;
		Btn("Confirm", panel, "Confirm", sel.Confirm);
		// Back only hides the popup and does not call Confirm.
		Btn("Close language", panel, "Back", popup.Hide);
		return popup;
	}

	static Blocker BlockerPopup(GameObject canvas)
	{
		GameObject panel;
		Blocker blocker = GameScene.Popup<Blocker>("Blocker", canvas, out panel);
		// This text holds the blocker's message, and OK hides the popup.
		blocker.level_label = Make.Text("Blocker text", panel);
		Make.Button("OK", panel, "OK", blocker.Hide);
		return blocker;
	}

	static LoadingScreen Loading(GameObject canvas)
	{
		GameObject go = Make.Ui("Loading screen", canvas);
		go.AddComponent<CanvasGroup>();
		LoadingScreen loading = go.AddComponent<LoadingScreen>();
		Make.Text("Loading title", go, "Loading").gameObject.AddComponent<TransScript>();
		loading.fill_bar = Make.Image("Loading bar", go);
		// The bar starts empty and the screen stays inactive until it is shown.
		loading.fill_bar.fillAmount = 0f;
		loading.tip_label = Make.Text("Tip", go);
		loading.percent_label = Make.Text("Percent", go);
		loading.tips = new string[] { "Click the ground to walk", "Eat to keep your hunger up",
			"Craft tools at the workbench", "Sleep in a bed to skip the night" };
		go.SetActive(false);
		return loading;
	}
}
