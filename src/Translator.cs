/*
 * Looks up translated strings in a LocalizationData asset. Init picks a language row, and
 * Translate maps a string found in row 0 to the same position in that row.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Translator : MonoBehaviour
{
	public static Languages Langeage;

	public static LocalizationData Data;
	public static bool Loaded;

	static int _lang_key = 1;

	public static void Init(Languages lang)
	{
		Data = Resources.Load<LocalizationData>("Data/LocalizationData");

		// MULTI follows the device language, and any language not listed maps to English. If no
		// row matches, the row index keeps its previous value, which is 1 at first.
		Langeage = lang == Languages.MULTI ? unityLang2myLang(Application.systemLanguage) : lang;

		for(int i=0;i<Data.LanguegesCount;i++)
			if(Data.data[i].lang == Langeage)
			{
				_lang_key = i;
				break;
			}

		Loaded = true;
	}

	public static void SwitchLanguage(Languages lang)
	{
		Langeage = lang;

		for(int i=0;i<Data.LanguegesCount;i++)
			if(Data.data[i].lang == lang)
			{
				_lang_key = i;
				break;
			}

		// Reloading the active scene reruns start-time translation, such as TransScript's, in the
		// new language.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public static string Translate(string key)
	{
		// Row 0 holds the keys: a key at index 4 there returns entry 4 of the selected row, and an
		// unmatched key is returned unchanged.
		for(int i=0;i<Data.KeysCount;i++)
			if(Data.data[0].values[i] == key)
			{
				return Data.data[_lang_key].values[i];
			}
		return key;
	}

	static Languages unityLang2myLang(SystemLanguage sl)
	{
		switch(sl)
		{
			case SystemLanguage.Chinese: return Languages.Cn;
			case SystemLanguage.German: return Languages.Ge;
			case SystemLanguage.English: return Languages.En;
			case SystemLanguage.French: return Languages.Fr;
			case SystemLanguage.Italian: return Languages.It;
			case SystemLanguage.Japanese: return Languages.Jp;
			case SystemLanguage.Korean: return Languages.Ko;
			case SystemLanguage.Russian: return Languages.Ru;
			case SystemLanguage.Spanish: return Languages.Sp;
			default: return Languages.En;
		}
	}
}
