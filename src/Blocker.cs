/*
 * Shows a popup whose label gives, in translated text, the level a player must reach to open an
 * island.
 */
using UnityEngine;
using UnityEngine.UI;

public class Blocker : PopupWindow
{
    public Text level_label;

    public void SetLevel(int level)
    {
        level_label.text = string.Format("{0}{1}{2}", Translator.Translate("Reach level "), level.ToString(), Translator.Translate(" to open island"));
    }
}
