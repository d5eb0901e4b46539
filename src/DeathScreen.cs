/*
 * On enable, fills in the hours survived and the current level, then runs a count-up animation.
 * The XP counter and fill rise over 1 s, the double-up button appears, and after a 0.5 s pause the
 * continue button shrinks from 2x to 1x over 0.3 s. All timing uses unscaled time, so it runs even
 * when time scale is zero. SaveXP resets hp and hunger and stores total XP for the next start.
 * DoubleXP adds this try's XP once more after a watched ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeathScreen : MonoBehaviour
{
    public Image fill_xp;
    public Text xp_label;
    public Text hours_label;
    public GameObject double_up_button;
    public GameObject continue_button;
    public Text level_label;
    
    private void OnEnable()
    {
        hours_label.text = string.Format("{0}{1}{2}", Translator.Translate("You survived "), MainController.Instance.total_hours_this_try, Translator.Translate(" hours"));
        level_label.text = MainController.Instance.player_frame.level_label.text;
        StartCoroutine(crt_CountScore());
    }

    /// <summary>
    /// Label and fill follow timer/max_time: with 200 XP this try, at 0.5 s the label reads 100 and
    /// the fill is 0.5. The final values are set after the loop because the timer can overshoot.
    /// </summary>
    public IEnumerator crt_CountScore()
    {
        float timer = 0;
        float max_time = 1f;
        while (timer < max_time)
        {
            timer += Time.unscaledDeltaTime;
            xp_label.text = Mathf.Round(MainController.Instance.total_xp_this_try * (timer / max_time)).ToString();
            fill_xp.fillAmount = (timer / max_time);
            yield return null;
        }
        xp_label.text = MainController.Instance.total_xp_this_try.ToString();
        fill_xp.fillAmount = 1f;
        double_up_button.SetActive(true);
        timer = 0;
        max_time = 0.5f;
        while (timer < max_time)
        {
            timer += Time.unscaledDeltaTime;
            yield return null;
        }
        max_time = 0.3f;
        timer = max_time;
        continue_button.SetActive(true);
        continue_button.transform.localScale = Vector2.one * 2;
        while (timer > 0)
        {
            timer -= Time.unscaledDeltaTime;
            // Scale is 1 + timer/0.3, so with 0.15 s left the button is at 1.5x.
            continue_button.transform.localScale = Vector2.one + Vector2.one * (timer / max_time);
            yield return null;
        }
        // The last step can pass zero, so the button ends at normal size.
        continue_button.transform.localScale = Vector2.one;
    }

    public void SaveXP()
    {
        MainController.Instance.player.hp.CurrentValue = DefaultValues.DefaultHP;
        MainController.Instance.player.hunger.CurrentValue = DefaultValues.DefaultHunger;
        StaticData.XPOnStart = MainController.Instance.total_xp;
        StaticData.Save();
    }
    /// <summary>
    /// Does nothing unless the ad reports shown, and hides its own button so one screen grants the
    /// bonus once.
    /// </summary>
    public void DoubleXP()
    {
        if (!Ads.instance.ShowRewAds())
            return;
        MainController.Instance.AddXP(MainController.Instance.total_xp_this_try);
        level_label.text = MainController.Instance.player_frame.level_label.text;
        xp_label.text = MainController.Instance.total_xp_this_try.ToString();
        double_up_button.gameObject.SetActive(false);
    }
}
