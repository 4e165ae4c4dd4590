using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Answers a request for an ad with a rewarded video where one is ready.
/// </summary>
public class AdsManager : MonoBehaviour
{
    private void Awake()
    {
        EventManager.AdvertisingRequested.Subscribe(ShowRewardedVideo);
    }

    void ShowRewardedVideo()
    {
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            EventManager.AdvertisingFailedToLoad.Publish();
            return;
        }
        EventManager.AdvertisingLoaded.Publish();
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = OnVideoShown });
    }

    void OnVideoShown(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            EventManager.AdvertisingViewed.Publish();
        }
    }
}
