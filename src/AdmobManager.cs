/*
 * Keeps one rewarded-video loader that survives scene loads. Start picks the ad unit for the
 * platform, initializes the SDK, loads an ad and subscribes the handlers. ShowRewardVideo stores a
 * callback that HandleReward runs once when the user earns the reward. A close, a load failure or
 * leaving the app requests the next ad.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Events;

public class AdmobManager : MonoBehaviour
{
    public string androidRewardId;
    public string iosRewardId;
    public string appId;
    private string rewardId;

    public bool isDebug;

    public static AdmobManager instance;
    private RewardBasedVideoAd rewardBasedVideo;

    public UnityAction rewardFunction;
    
    private void RequestRewardBasedVideo()
    {
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, rewardId);
    }

    void Start()
    {
        // The first instance wins and persists, and later copies destroy themselves so the shared
        // ad object does not get a second set of handlers.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            //setting
            if (Application.platform == RuntimePlatform.Android)
            {
                // On any other platform rewardId stays unset unless isDebug is on.
                rewardId = androidRewardId;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                rewardId = iosRewardId;
            }

            if (isDebug)
            {
                rewardId = "ca-app-pub-3940256099942544/5224354917";
            }

            MobileAds.Initialize(appId);

            rewardBasedVideo = RewardBasedVideoAd.Instance;

            RequestRewardBasedVideo();

            rewardBasedVideo.OnAdRewarded += HandleReward;
            rewardBasedVideo.OnAdClosed += HandleClosed;
            rewardBasedVideo.OnAdFailedToLoad += HandleClosed;
            rewardBasedVideo.OnAdLeavingApplication += HandleClosed;

        } else
        {
            Destroy(gameObject);
        }

    }

    void HandleReward(object sender, Reward args)
    {
        if (rewardFunction != null)
        {
            rewardFunction();
            // Cleared after one use so a later reward event cannot run a stale callback again.
            rewardFunction = null;
        }

    }

    public void ShowRewardVideo(UnityAction _rewardFunction)
    {
        this.rewardFunction = _rewardFunction;

        // If no ad is loaded, nothing is shown, but the callback stays stored and can still fire
        // on a later reward.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    void HandleClosed(object sender, System.EventArgs args)
    {
        RequestRewardBasedVideo();
    }
}
