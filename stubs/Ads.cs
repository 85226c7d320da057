// Stand-in for the ad service (AdsManager and Unity Ads), which is not rebuilt: no ad is shown,
// each one is printed, and a rewarded video counts as watched.
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public enum adLocation
{
    SplashAd,
    GameStart,
    Pause,
    Restart,
    NextLevel
}

public class AdsManager
{
    public static AdsManager instance = new AdsManager();

    public void showAd(adLocation location)
    {
        Advertisement.Show(location.ToString());
    }

    // The open screens hear that the video was watched
    public void showUnityRewarded()
    {
        Advertisement.Show("rewardedVideo");
        foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            if (go.activeSelf)
            {
                go.SendMessage("adReward", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId)
        {
            Debug.Log("ad: " + placementId);
        }
    }
}
