/*
 * Runs a prize wheel. On enable it resets the wheel to 90 degrees, shows each reward icon and the
 * coin count, and enables the gold button only when coins remain. A spin costs either a watched ad
 * or one coin, then turns the wheel a random amount. When the tween completes, AfterSpin turns the
 * final angle into a reward segment, adds that many items to the backpack and shows a popup. The
 * spinning flag blocks overlapping spins.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class FortuneWindow : MonoBehaviour
{
    public FortuneReward[] rewards;
    public Image[] icons;
    public InteractableObject gold_bar;
    public Transform rotation_wheel;
    public float min_rotation=1000;
    public float max_rotation=3000;
    Vector3 default_rotation = new Vector3(0, 0, 90);
    public Text my_gold;
    public Button play_gold;
    public Button play_ads;
    public PopupWindow added;
    public Image won_icon;
    public Text count_label;
    public GameObject count_object;
    bool spinning;

    private void OnEnable()
    {
        rotation_wheel.localEulerAngles = default_rotation;
        // icons needs at least as many entries as rewards.
        for(int i = 0; i < rewards.Length; i++)
        {
            icons[i].sprite = IOCollection.GetInfo(rewards[i].ior).icon;
        }
        my_gold.text = StaticData.Coins.ToString();
        play_gold.interactable = StaticData.Coins > 0;
    }
    public void PlayAds()
    {
        // One spin at a time: a press while the wheel still turns does nothing.
        if (spinning)
            return;
        if (!Ads.instance.ShowRewAds())
            return;
        spinning = true;
        rotation_wheel.localEulerAngles = default_rotation;
        float amount = Random.Range(min_rotation, max_rotation);
        // LocalAxisAdd adds the random degrees on top of the reset angle, and SetUpdate(true) runs
        // the tween on unscaled time. Ad spins last 3 s and gold spins 5 s.
        rotation_wheel.DOLocalRotate(new Vector3(0, 0, amount), 3, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuart).SetUpdate(true).OnComplete(()=> AfterSpin());
    }
    public void PlayGold()
    {
        if (spinning)
            return;
        spinning = true;
        // The coin is spent before spinning, and the button turns off once coins reach zero.
        StaticData.Coins--;
        MainController.Instance.coins.text = StaticData.Coins.ToString() ;
        my_gold.text = StaticData.Coins.ToString();
        if (StaticData.Coins <= 0)
            play_gold.interactable = false;
        rotation_wheel.localEulerAngles = default_rotation;
        float amount = Random.Range(min_rotation, max_rotation);
        rotation_wheel.DOLocalRotate(new Vector3(0, 0, amount), 5, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuart).SetUpdate(true).OnComplete(()=> AfterSpin());
    }
    /// <summary>
    /// ContextMenu lets AfterSpin be run from the inspector.
    /// </summary>
    [ContextMenu("Print")]
    void AfterSpin()
    {
        spinning = false;
        // Shifts the angle by 90 and wraps it. Segment width uses integer division: with 8 rewards
        // it is 45, so z 100 gives 190, 190/45 gives 4, and the index is 8-4-1 = 3.
        float degree = rotation_wheel.localEulerAngles.z+90;
        if (degree < 0)
            degree += 360;
        if (degree > 360)
            degree -= 360;
        int reward_index = rewards.Length - (int)(degree / (360/rewards.Length)) - 1;
        won_icon.sprite = IOCollection.GetInfo(rewards[reward_index].ior).icon;
        // The count badge shows only for rewards above one copy.
        count_object.SetActive(rewards[reward_index].count > 1);
        count_label.text = rewards[reward_index].count.ToString();
        for(int i = 0; i < rewards[reward_index].count; i++)
        {
            MainController.Instance.player.backpack.Add(rewards[reward_index].ior);
        }
        added.Show();
    }

    /// <summary>
    /// Pairs an item reference with how many copies it grants. DailyBonusWindow uses the same type.
    /// </summary>
    [System.Serializable]
    public class FortuneReward
    {
        public IORef ior;
        public int count;

        public FortuneReward(IORef ior, int count)
        {
            this.ior = ior;
            this.count = count;
        }
    }
}
