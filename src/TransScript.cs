/*
 * Translates a UI Text at start, using its authored content as the key, and translates anything
 * later assigned through Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransScript : MonoBehaviour
{
	Text text;

	void Start()
	{
		text = GetComponent <Text>();
		if(text != null)
		{
			text.text = Translator.Translate(text.text);
		}
	}

	public string Text
	{
		get { return text.text; }
		set { text.text = Translator.Translate(value); }
	}
}
