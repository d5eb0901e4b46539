/*
 * Shows an icon, a translated name and a fill bar for an object's health fraction. Set with a
 * sprite alone starts the bar at zero; with a damagable it shows that object's HP at once. Later
 * SetValue calls go through the bar's Value property unless instant is set. trans caches the
 * RectTransform on first use.
 */
using UnityEngine;
using UnityEngine.UI;

public class IOCard : MonoBehaviour
{
    public Image icon;
    public Text name;
    public NiceFillBar fill;
    public Image back;
    private RectTransform _trans;

    public void Set(Sprite icon, string name)
    {
        this.icon.sprite = icon;
        this.name.text = Translator.Translate(name);
        SetValue(0, true);
    }
    public void Set(IDamagable damagable, Sprite icon, string name)
    {
        this.icon.sprite = icon;
        this.name.text = Translator.Translate(name);
        SetValue(damagable, true);
    }
    public void SetValue(IDamagable io, bool instant=false)
    {
        // The background turns gray at zero HP. Zero max HP sets the fill to zero instead of
        // dividing by it.
        back.color = io.GetCurrentHP() == 0 ? Color.gray : Color.green;
        if (io.GetMaxHP() == 0)
        {
            fill.SetValue(0);
            return;
        }
        float value = io.GetCurrentHP() / io.GetMaxHP();
        // instant writes the bar directly; otherwise the value goes through the Value property.
        if (instant)
            fill.SetValue(value);
        else
            fill.Value = value;
    }
    public void SetValue(float val, bool instant = false)
    {
        if (instant)
            fill.SetValue(val);
        else
            fill.Value = val;
    }
    public void Show()
    {
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public RectTransform trans
    {
        get
        {
            if (_trans == null)
            {
                _trans = this.GetComponent<RectTransform>();
            }
            return _trans;
        }
    }
}
