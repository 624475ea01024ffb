/*
 * Runs two ad networks side by side: AdMob for rewarded video, a bottom banner and interstitials,
 * and Unity Ads for a second rewarded video. Awake publishes the singleton, subscribes to the
 * AdMob rewarded events, requests the first AdMob rewarded ad and starts Unity Ads for the current
 * platform. A finished ad from either network reaches RewardedVideoReward, and the static
 * isRewardedGive flag lets it pay out at most once until a new rewarded ad is loaded or found
 * ready. RequestBanner must run before ShowBanner or HideBanner, and RequestInterstitial (or
 * InitAllAds) must run before ShowInterstitalAdmob, because those fields stay null until then.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so whichever AdManager wakes last is the one other classes reach.
    /// </summary>
    public static AdManager instance;
    //-----------------AdMob Ads----------------
    string adUnitId1;
    string rewardedAdUnitID = "YOUR_ADMOB_REWARDED_UNIT_ID";

    RewardBasedVideoAd rewardBasedVideo;
    public BannerView bannerView;

    InterstitialAd interstitial;

    public float heightPixels;
    bool isBannerLoaded;
    //-----------------Unity Ads----------------

    string gameIdAndroid = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
    string gameIdIOS = "YOUR_UNITY_ADS_IOS_GAME_ID";
    public bool isRewardedLoaded;
    /// <summary>
    /// Static and shared by both networks: it is set once a reward is paid and cleared when a
    /// rewarded ad is loaded or ready.
    /// </summary>
    public static bool isRewardedGive;


    void Awake()
    {
        instance = this;
        // Handlers are added with +=, so calling this again on the same rewarded instance would
        // run each handler once per subscription; only Awake calls it here.
        RequestRewardBasedVideo();
        // On any other platform, such as the editor, Unity Ads is never initialized.
        if (Application.platform == RuntimePlatform.Android)
        {
              Advertisement.Initialize(gameIdAndroid);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
              Advertisement.Initialize(gameIdIOS);
        }
         
    }
    // Use this for initialization
    void Start()
    {
        // The readiness check runs only here and on explicit calls, so a Unity ad that becomes
        // ready later leaves isRewardedLoaded unchanged.
        IsLoadedUnityAd();
    }
    //-----------------Unity Ads Functions----------------
    public void ShowRewardedVideoUnity()
    {
        // The show result is routed to HandleShowResult.
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo",options);
    }
    public void IsLoadedUnityAd()
    {
       if (Advertisement.IsReady("rewardedVideo"))
        {
            isRewardedLoaded=true;
            isRewardedGive=false;
            print("rewarded loaded");
        }
    }
    void HandleShowResult(ShowResult result)
    {
        // Only a fully watched ad pays out; skipped and failed views are just logged.
        if (result == ShowResult.Finished)
        {
            if(!isRewardedGive){
                RewardedVideoReward();
                isRewardedGive=true;
            }
        }
        else if (result == ShowResult.Skipped)
        {
            print("rewarded skipped");
        }
        else if (result == ShowResult.Failed)
        {
            print("rewarded failed");
        }

    }
    public void InitAllAds()
    {
       Debug.Log("All ads inited.");

        // A new AdMob rewarded request is made only when no ad is loaded, so an ad that is already
        // ready is kept.
        if (rewardBasedVideo == null || (rewardBasedVideo != null && !rewardBasedVideo.IsLoaded()))
        {
            simpleRequestRewarded();
        }
        // A new InterstitialAd replaces the old one on every call.
        RequestInterstitial();
    }
    public void RequestRewardBasedVideo()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
        simpleRequestRewarded();
    }


    /// <summary>
    /// Uses the rewardBasedVideo field, so RequestRewardBasedVideo must have run first.
    /// </summary>
    public void simpleRequestRewarded()
    {
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, rewardedAdUnitID);
    }
    public void ShowRewardedVideo()
    {

        if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }
    /// <summary>
    /// Runs the same check as ShowRewardedVideo, so callers can test before showing.
    /// </summary>
    public bool IsRewardedReady()
    {
        if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    void RewardedVideoReward()
    {

        GameManager.instance.RewardedGift();
        // The end panel is hidden once the gift is granted.
        GameManager.instance.gameEndPanel.gameObject.SetActive(false);
    }
    void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        isRewardedLoaded = true;
        // Clearing the flag lets the next completed view pay out again.
        isRewardedGive = false;
    }
    public void RequestBanner()
    {
        string adUnitIdBanner = "YOUR_ADMOB_BANNER_UNIT_ID";
        // Each call builds a new banner object.
        bannerView = new BannerView(adUnitIdBanner, AdSize.SmartBanner, AdPosition.Bottom);

        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleOnAdLoaded;

        // Requests from the listed test devices get test ads.
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")      // Simulator.
            .AddTestDevice("YOUR_TEST_DEVICE_ID")  // My test device.
            .Build();

        bannerView.LoadAd(request);

    }
    public void RequestInterstitial()
    {
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

        interstitial = new InterstitialAd(adUnitId);


        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }
    void HandleOnInterstitialLoaded(object sender, EventArgs args)
    {

    }
    public void ShowInterstitalAdmob()
    {
        // Nothing here reloads the interstitial after it is shown.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
    public void HideBanner()
    {
        bannerView.Hide();
    }
    public void ShowBanner()
    {
        bannerView.Show();
    }

    //Admob Functions
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        heightPixels = AdSize.Banner.Height;
        print("OnAdLoaded event received.");
        isBannerLoaded = true;
        // The banner is shown as soon as it loads, with no call to ShowBanner needed.
        bannerView.Show();
        print("success to load rewarded");
    }
    void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("failed to load rewarded");
    }
    void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }
    void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // The same guard as the Unity Ads path, so one loaded ad pays at most once.
        if(!isRewardedGive){

        RewardedVideoReward();
        isRewardedGive = true;
        }
    }
    void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {

        // Closing the video ends the game whether or not a reward was paid.
        GameManager.instance.finishGame();
    }
    void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
    }



}
