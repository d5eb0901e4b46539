/*
 * Language picker UI that shows the flag and label of one entry in lagn_info_array, cycles through
 * the entries with wraparound, and hands the choice to Translator on Confirm. Start pulses both
 * arrow buttons, mirroring the next arrow on X, and shows the language Translator currently holds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class LanguageSelector : MonoBehaviour {
  [System.Serializable]
  public class LangInfo { 
    public Sprite flag;
    public string text;
    public Languages lang;
  }
	public Image flag;
	public Text lang_label;

	public LangInfo[] lagn_info_array;
	public Transform next_button;
	public Transform prev_button;

	private int selected_lang;

	void Start ()
	{
		next_button.DOScale(new Vector3(-1f,1f,1f)*1.25f, 1f).SetLoops(-1, LoopType.Yoyo);
		prev_button.DOScale(Vector3.one*1.25f, 1f).SetLoops(-1, LoopType.Yoyo);
		SetLanguage(Translator.Langeage);
	}




	/// <summary>
	/// Shows the entry whose lang matches. If no entry matches, the previous selection is shown
	/// again, which is index 0 on first use.
	/// </summary>
	public void SetLanguage(Languages lang)
	{
		for (int i = 0; i < lagn_info_array.Length; i++) {
			if (lagn_info_array[i].lang == lang) {
				SetLanguage(i);
				break;
			}
		}
		// Runs even after a match, and then it only repeats the same display.
		SetLanguage(selected_lang);
	}
	/// <summary>
	/// Wraps the index: any value below zero maps to the last entry and any value past the end maps
	/// to the first. With 4 entries, -1 gives 3 and 4 gives 0.
	/// </summary>
	public void SetLanguage(int id)
	{
		selected_lang = id;
		if (selected_lang < 0)
			selected_lang = lagn_info_array.Length - 1;
		if (selected_lang > lagn_info_array.Length - 1)
			selected_lang = 0;
		flag.sprite = lagn_info_array[selected_lang].flag;
		lang_label.text = lagn_info_array[selected_lang].text;
	}

	public void SwitchLanguage(int offset)
	{
		SetLanguage(selected_lang + offset);
	}

	public void Confirm()
	{
		Translator.SwitchLanguage(lagn_info_array[selected_lang].lang);
	}
}
