/*
 * Opens and closes named pause menus. Awake registers each slot under its name. Show freezes time
 * and pauses, and remembers, every playing AudioSource, then shows the menu and fades the game UI
 * out. Resume unpauses those sources and hides the first menu found shown. After the UI fades back
 * in, it sets the time scale back to 1. The load methods start an async scene load and treat
 * "Current" as the active scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class SpecialUIController : MonoBehaviour
{
    public static SpecialUIController Instance;

    public static Dictionary<string, SpecialMenu> dictionary;

    [Serializable]
    public class WindowInfoSlot
    {
        public string name;
        public SpecialMenu menu;
    }

    public WindowInfoSlot[] menu_collection;

    public CanvasGroup GameUI;
    public LoadingScreen loading_screen;

    private List<AudioSource> paused_sources = new List<AudioSource>();

    void Awake()
    {
        Instance = this;
        // Dictionary.Add throws on a repeated slot name, so each name must be unique.
        dictionary = new Dictionary<string, SpecialMenu>();
        for (int i = 0; i < menu_collection.Length; i++)
            dictionary.Add(menu_collection[i].name, menu_collection[i].menu);
    }

    public void ShowVoid(string menu_name)
    {
        Show(menu_name);
    }

    public SpecialMenu Show(string menu_name)
    {
        Time.timeScale = 0;

        AudioSource[] sources = FindObjectsOfType<AudioSource>();
        foreach (AudioSource s in sources)
        {
            if (s.isPlaying)
            {
                s.Pause();
                paused_sources.Add(s);
            }
        }

        // An unknown name throws here, after time has already been frozen and audio paused.
        dictionary[menu_name].Show();
        // A Resume's fade still running would set the time scale back to 1 when it ends.
        Instance.GameUI.DOKill();
        Instance.GameUI.DOFade(0f, dictionary[menu_name].time_to_show).SetUpdate(true);

        return dictionary[menu_name];
    }

    public void Resume()
    {
        foreach (AudioSource s in paused_sources)
            s.UnPause();
        paused_sources.Clear();

        SpecialMenu menu = null;
        foreach (KeyValuePair<string, SpecialMenu> pair in dictionary)
            if (pair.Value.Shown)
            {
                menu = pair.Value;
                pair.Value.Hide();
                break;
            }

        // With no menu shown, nothing fades and the time scale stays 0.
        if (menu == null)
            return;

        // SetUpdate(true) lets the fade run on unscaled time while timeScale is 0.
        Instance.GameUI.DOFade(1f, menu.time_to_show).SetUpdate(true).OnComplete(() => {
            Time.timeScale = 1;
        });
    }

    public void LoadLevelAndSave(string level)
    {
        if (level == "Current")
            level = SceneManager.GetActiveScene().name;

        StaticData.Save();

        SceneManager.LoadSceneAsync(level);
    }

    public void LoadLevel(string level)
    {
        if (level == "Current")
            level = SceneManager.GetActiveScene().name;
        SceneManager.LoadSceneAsync(level);
    }

}
