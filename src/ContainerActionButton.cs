using System;
using UnityEngine;
using UnityEngine.UI;

public class ContainerActionButton : MonoBehaviour {

    public Text label;
    public Button button;
    public string action_name;
    public event Action<ContainerActionButton> OnShow, OnHide;

    /// <summary>
    /// Activates the button child. Hide instead deactivates this whole object, so Show will not
    /// bring it back after Hide.
    /// </summary>
    public void Show(string text) {
        action_name = text;
        button.gameObject.SetActive(true);
        label.text = Translator.Translate(action_name);

        if (OnShow != null)
            OnShow(this);
    }

    public void Hide() {
        gameObject.SetActive(false);
        if (OnHide != null)
            OnHide(this);
    }
}
