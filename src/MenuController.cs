/*
 * Runs the main menu. Awake loads saved menu progress, sets up translation, ads and the shared
 * StaticData, then locks level buttons above the highest opened level. Start signs in to Google
 * Play Games once per session. The window methods fade between the start and levels screens with
 * DOTween, and OnPlay stores the chosen level in StaticData before loading its scene behind a
 * loading screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using PlayerPrefsS;
using DG.Tweening;
using UnityEngine.Advertisements;
using GooglePlayGames;

public class MenuController : MonoBehaviour
{
	public GameObject levels_window;
	public GameObject start_window;

	public LevelSelection[] level_buttons;

	public LoadingScreen loading;
	public Blocker blocker;

	public Animator crossovers;

    public Languages Language = Languages.MULTI;

	public string more_app_url;
	public string rate_us_url;
    public string no_ads;

	private Sounder sounder;
	
	
	void Awake()
	{
		StaticData.LoadMenuData();

		// Levels up to 2 are open from the start; a higher level saved in the menu data stays open.
		StaticData.HigestLevel = Mathf.Max(StaticData.menu_data.HigestOpenedLevel, 2);

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if(!Translator.Loaded)
			Translator.Init(Language);

        // The loaded flag makes StaticData.Init run only once per run, even when the menu is
        // entered again.
        if (!StaticData.loaded)
        {
            Ads.instance.ShowAds(4);
            StaticData.Init();
        }
        else
        {
            Ads.instance.ShowAds(4);
        }

        LoadLevels();

		// Time scale is set back to 1 in case it was changed before this scene loaded.
		Time.timeScale = 1;
	}

	// Use this for initialization
	void Start ()
	{
		// The flag is set only when sign-in succeeds, so a failed attempt is tried again the next
		// time the menu starts.
		if (!StaticData.IsGooglePlayActivated)
		{
            GooglePlayGames.PlayGamesPlatform.Activate();
			Social.localUser.Authenticate((bool success) => { StaticData.IsGooglePlayActivated = success; });
		}
	}

    IEnumerator ShowAds(float time)
    {
        yield return new WaitForSeconds(time);
        Ads.instance.ShowAds();
    }
	
	public void StartToLevels()
	{
		start_window.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() => start_window.SetActive(false));

		levels_window.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
		levels_window.SetActive(true);
	}

	public void OnPlay(int level)
	{
		StaticData.LevelID = level;
        StaticData.LevelTag = StaticData.menu_data.GetLevelTag(level);
		StaticData.Entrance = 0;
		// The scene name comes from GetLevelKey with an empty data key, so level 3 with an empty
		// tag loads scene "Level3".
		loading.Show(SceneManager.LoadSceneAsync(StaticData.GetLevelKey(string.Empty, StaticData.LevelTag)));
	}

	void OnBackClick()
	{
		if (levels_window.activeSelf)
			ToStart();
		else
			Application.Quit();
	}

	public void ToStart()
	{
		start_window.SetActive(true);
		start_window.GetComponent<CanvasGroup>().alpha = 1;
		levels_window.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() => levels_window.SetActive(false));
	}

	void LoadLevels()
	{
		for (int i = 0; i < level_buttons.Length; i++)
		{
			level_buttons[i].SetValue(i + 1);
			// Button i shows level i+1. With HigestLevel 2, the buttons for levels 1 and 2 are
			// open and the rest are locked.
			level_buttons[i].Locked = (i + 1) > StaticData.HigestLevel;
		}
	}

	public void ClearPP()
	{
		// Every saved preference is wiped and the in-memory save state is reset to match.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
        StaticData.level_data = null;
        StaticData.menu_data = new MenuData();
        StaticData.Coins = 0;
	}

	public void ShowBlocker(int lvl_req)
	{
		blocker.SetLevel(lvl_req);
		blocker.Show();
	}

	public void ShowAchievementsUI()
	{
		Social.ShowAchievementsUI();
	}

	public void RateUs()
	{
		Application.OpenURL(rate_us_url);
	}

	public void MoreGames()
	{
		Application.OpenURL(more_app_url);
	}
    
    public void NoADS()
    {
        Application.OpenURL(no_ads);
    }
}
