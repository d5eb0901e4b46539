using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Interstitial and rewarded ads. The first instance lives from the menu on; a menu loaded again
/// drops its own copy.
/// </summary>
public class Ads : MonoBehaviour
{
    public static Ads instance;

    public string game_id;
    public bool test_mode = true;

    const string video_placement = "video";
    const string rewarded_placement = "rewardedVideo";

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        Advertisement.Initialize(game_id, test_mode);
    }

    public void ShowAds()
    {
        if (Advertisement.IsReady(video_placement))
            Advertisement.Show(video_placement);
    }

    /// <summary>
    /// Shows an interstitial after that many seconds of real time, so a paused game still gets it.
    /// </summary>
    public void ShowAds(float time)
    {
        StartCoroutine(crt_ShowAds(time));
    }

    IEnumerator crt_ShowAds(float time)
    {
        while (time > 0)
        {
            time -= Time.unscaledDeltaTime;
            yield return null;
        }
        ShowAds();
    }

    /// <summary>
    /// True only when the ad was watched to the end.
    /// </summary>
    public bool ShowRewAds()
    {
        bool watched = false;
        if (Advertisement.IsReady(rewarded_placement))
        {
            Advertisement.Show(rewarded_placement, new ShowOptions
            {
                resultCallback = (result) => { watched = result == ShowResult.Finished; }
            });
        }
        return watched;
    }
}
