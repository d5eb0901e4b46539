/*
 * Heads-up display for level, XP, health and food. xp_to_lvl[lvl-1] is the XP needed to leave
 * level lvl. AddXP carries any overflow through each level-up, raising OnLevelUp with the new
 * level before applying it, and freezes as maxed once the level passes the table. The low-health
 * and low-food flags are animated in Update.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlayerFrame : MonoBehaviour
{
    public event Action<int> OnLevelUp;

    public Text level_label;
    public Image xp_slider;
    public NiceFillBar hp_slider;
    public NiceFillBar food_slider;
    public Transform add_hp;
    public Transform add_food;

    [SerializeField]
    private int lvl=1;
    int[] xp_to_lvl;
    [SerializeField]
    private int xp;
    bool maxed;

    bool hp_is_low;
    bool food_is_low;

    /// <summary>
    /// A saved level beyond the table goes straight to maxed.
    /// </summary>
    public void Init(int[] xp_to_lvl, int lvl, int xp)
    {
        this.xp_to_lvl = xp_to_lvl;
        this.lvl = lvl;
        this.xp = xp;
        if (xp_to_lvl.Length < lvl)
        {
            MaxLevel();
            return;
        }
        level_label.text = lvl.ToString();
        SetXP(xp);
    }
    /// <summary>
    /// Rebuilds level and XP from a total, starting at level 1.
    /// </summary>
    public void Init(int[] xp_to_lvl, int summary_xp)
    {
        SetLvl(1);
        this.xp_to_lvl = xp_to_lvl;
        AddXP(summary_xp);
    }
    public void AddXP(int add_xp)
    {
        if (maxed)
            return;
        // With table [100,200,300], lvl 1, xp 80 and add 250: remains 230 and xp caps at 100, so
        // level 2. Then 230 leaves 30 at level 3, where 30 < 300 stays as XP.
        int remains = xp + add_xp - CurrentLvlXPTrashold;
        xp = Mathf.Clamp(xp + add_xp, 0, CurrentLvlXPTrashold);
        if (xp < CurrentLvlXPTrashold)
        {
            SetXP(xp);
            return;
        }
        if (OnLevelUp != null)
            OnLevelUp(this.lvl + 1);
        SetLvl(lvl + 1);
        xp = 0;
        // With 3 entries, reaching level 4 maxes out.
        if (xp_to_lvl.Length < lvl)
        {
            MaxLevel();
            return;
        }
        AddXP(remains);
    }

    void MaxLevel()
    {
        xp_slider.fillAmount = 1;
        level_label.text = lvl.ToString();
        maxed = true;
    }

    void SetXP(int set_xp)
    {
        xp = set_xp;
        xp_slider.fillAmount = (float)this.xp / (float)CurrentLvlXPTrashold;
    }

    void SetLvl(int set_lvl)
    {
        lvl = set_lvl;
        level_label.text = lvl.ToString();
    }

    public int CurrentLvlXPTrashold
    {
        get
        {
            // Min keeps the index inside the table by reusing the last entry.
            return xp_to_lvl[Math.Min(this.lvl, xp_to_lvl.Length) - 1];
        }
    }

    public bool HpIsLow
    {
        get
        {
            return hp_is_low;
        }
        // True only sets the flag for Update to animate; false also restores the scale and color.
        set
        {
            hp_is_low = value;
            if (value)
            {

            }
            else
            {
                add_hp.localScale = Vector3.one;
                hp_slider.main_fill.color = Color.white;
            }
        }
    }

    public bool FoodIsLow
    {
        get
        {
            return food_is_low;
        }
        set
        {
            // The hunger message is posted only when the flag turns on, not on repeated true.
            if (value)
            {
                if (food_is_low)
                    return;
                MessageQueue.Add(new Message("I'm so hungry!"));
            }
            else
            {
                add_food.localScale = Vector3.one;
                food_slider.main_fill.color = Color.white;
            }
            food_is_low = value;
        }
    }

    private void Update()
    {
        // Scale swings between 1 and 1.25 every 0.5 s; color goes white to red and back every 2 s.
        float diff = Mathf.PingPong(Time.time, .25f) + 1;
        float color_diff = Mathf.PingPong(Time.time, 1);
        if (hp_is_low)
        {
            add_hp.localScale = Vector3.one * diff;
            hp_slider.main_fill.color = Color.Lerp(Color.white, Color.red, color_diff);
        }
        if (food_is_low)
        {
            add_food.localScale = Vector3.one * diff;
            food_slider.main_fill.color = Color.Lerp(Color.white, Color.red, color_diff);
        }
    }
}
