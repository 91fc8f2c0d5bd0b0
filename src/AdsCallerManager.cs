using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows and hides the banner, and shows an interstitial each time a script sets "LoadAdCallDB"
/// (menu or level loaded) or "PauseAdCallDB" (pause, clear, fail, exit question) to 1. The flag is
/// put back to 0 first. "RewardAdCallDB" is left alone: the rewarded video is GameScript.ShowAd's.
/// </summary>
public class AdsCallerManager : MonoBehaviour
{
    void Update()
    {
        if (PlayerPrefs.GetInt("LoadAdCallDB") == 1)
        {
            PlayerPrefs.SetInt("LoadAdCallDB", 0);
            ShowInterstitial();
        }
        if (PlayerPrefs.GetInt("PauseAdCallDB") == 1)
        {
            PlayerPrefs.SetInt("PauseAdCallDB", 0);
            ShowInterstitial();
        }
    }

    void ShowInterstitial()
    {
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
    }

    public void RequestBanner()
    {
        Advertisement.Banner.Show("banner");
    }

    public void HideBanner()
    {
        Advertisement.Banner.Hide();
    }
}
