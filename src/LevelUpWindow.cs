/*
 * Translates pattern and puts the level number in place of the placeholder, so level 3 gives
 * "Level 3 reached".
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpWindow : SpecialMenu
{
    public Text header;
    public Text label;

    public string pattern = "Level # reached";
    public string dummy = "#";

    public void SetLevel(int lvl)
    {
        label.text = Translator.Translate(pattern).Replace(dummy, lvl.ToString());
    }
}
