using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DailyBonusWindow : MonoBehaviour
{
    public FortuneWindow.FortuneReward[] rewards;
    public DailyBonusSlot[] slots;
    public PopupWindow bonus_window;
    public Image bounus_item_icon;
    public Text bonus_item_count;
    bool reward_achieved;
    
    private void Start()
    {
        foreach(DailyBonusSlot slot in slots)
        {
            slot.OnOpen += OnOpen;
        }
    }

    /// <summary>
    /// The first chest opened is free; every later one only opens and pays out if a rewarded ad is
    /// shown.
    /// </summary>
    private void OnOpen(DailyBonusSlot sender)
    {
        if (!reward_achieved)
        {
            foreach (DailyBonusSlot slot in slots)
            {
                slot.SetADS();
            }
            reward_achieved = true;
        }
        else if (!Ads.instance.ShowRewAds())
        {
            // Without a watched ad the chest closes again.
            sender.Close();
            return;
        }
        bonus_window.Show();
        
        // The reward is picked uniformly at random and added one item at a time, count times.
        var my_reward = rewards[UnityEngine.Random.Range(0, rewards.Length)];
        bounus_item_icon.sprite = IOCollection.GetInfo(my_reward.ior.id).icon;
        bonus_item_count.text = my_reward.count.ToString();
        for(int i = 0; i < my_reward.count; i++)
        {
            MainController.Instance.player.backpack.Add(my_reward.ior);
        }

    }
}
