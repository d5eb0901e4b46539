using System;
using UnityEngine;
using UnityEngine.UI;

public class ContainerActionButton : MonoBehaviour {

    public Text label;
    public Button button;
    public string action_name;
    public event Action<ContainerActionButton> OnShow, OnHide;

    /// <summary>
    /// Activates this object and the button child, so Show brings it back after Hide, which
    /// deactivates this whole object.
    /// </summary>
    public void Show(string text) {
        action_name = text;
        gameObject.SetActive(true);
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
