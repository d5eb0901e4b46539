/*
 * A single level button. SetValue shows the translated word for "Island" followed by the number,
 * Active maps to the button's interactable flag, and Locked also toggles the lock icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {
	public int value;
	public Image image;
	public Text text;
	public Button button;
	public GameObject lock_icon;
	private bool locked = true;

  public bool Active {
    get {
      return button.interactable;
    }
    set {
      button.interactable = value;
    }
  }

  public void SetValue(int val) {
    value = val;
    text.text = Translator.Translate("Island") + " " + value.ToString();
  }

  /// <summary>
  /// The field starts as true, but the icon follows it only after this setter has run.
  /// </summary>
  public bool Locked {
    get {
      return locked;
    }
    set {
      locked = value;
      lock_icon.SetActive(locked);
    }
  }
}
