/*
 * Drives one audio settings row, made of a slider and a mute button found among the children, for
 * music, sound or both. Awake shows the stored level, SetValue pushes changes out and saves them,
 * and ButtonClicked toggles mute.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class AudioSettingsItem : MonoBehaviour
{
	public enum AudioType {Sound, Music, All}
	public AudioType audioType = AudioType.Music;

    Button button;
    Slider slider;

	private float value;

	public float Value
	{
		get { return value; }
		// The button is tinted gray only at exactly zero and white otherwise, so it shows the
		// muted state.
		set
		{
			this.value = value;

			if(value == 0)
				button.GetComponent<Image>().color = gray;
			else
				button.GetComponent<Image>().color = white;
		}
	}

	Color32 white = Color.white;
	Color32 gray = Color.gray;

	void Awake()
    {
        button = transform.GetComponentInChildren<Button>();
        slider = transform.GetComponentInChildren<Slider>();

		if (audioType == AudioType.Music || audioType == AudioType.All)
		{
			Value = StaticData.Music;
			FindObjectOfType<MainMusic>().GetComponent<AudioSource>().volume = value;
		}
		if(audioType == AudioType.Sound || audioType == AudioType.All)
		{
			// For All this overwrites the music value set just above, so the slider shows the
			// sound level.
			Value = StaticData.Sound;
		}
		slider.value = Value;
    }

	public void SetValue(float val)
	{
		Value = val;

		if (audioType == AudioType.Music || audioType == AudioType.All)
		{
			MainMusic.Volume = value;
		}
		if(audioType == AudioType.Sound || audioType == AudioType.All)
		{
			StaticData.Sound = value;
		}
		StaticData.SaveSettings();
	}

	public void SetValue()
	{
		SetValue(slider.value);
	}

	public void ButtonClicked()
	{
		// A level of zero jumps to full (1); any other level drops to 0, and the slider is moved
		// to match.
		if (Value == 0)
		{
			SetValue(1);
            slider.value = 1;
        }
		else
		{
			SetValue(0);
			slider.value = 0;
        }
	}
}
