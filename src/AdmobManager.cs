/*
 * Keeps one ad controller alive across scenes. At startup it loads a rewarded video and an
 * interstitial, and it loads each one again after it closes. Other scripts reach it through the
 * static Instance, check whether an ad is ready, and call a show method; when nothing is ready,
 * that method starts a new load instead. A rewarded video that plays through adds 100 coins to the
 * game data. Both requests ask for non-personalized ads depending on consent flags stored in
 * PlayerPrefs.
 */
using UnityEngine;

using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour
{
    private RewardBasedVideoAd rewardBasedVideo;
    private InterstitialAd interstitial;
    private AdRequest rewardRequest;
    /// <summary>
    /// The first instance to wake sets this, and it stays null until then, so a script that reads
    /// Instance earlier gets null.
    /// </summary>
    private static AdmobManager _Instance = null;
    public static AdmobManager Instance {
        get {  return _Instance; }
    }

    void Awake()
    {
        if (_Instance == null)
        {
            _Instance = this;
            // Keeps the object through scene loads so the ad objects and their event handlers stay
            // alive.
            DontDestroyOnLoad(_Instance);

            OnInitialize();
        }
        else
        {
            // A later copy, for example from reloading a scene that holds this object, is removed
            // at once so the handlers are added only once.
            DestroyImmediate(this.gameObject);
        }
    }

    void HandledApplicationQuited()
    {
        interstitial.Destroy();
    }

    void OnInitialize()
    {
       

        string appId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appId);

        // The rewarded ad is a shared SDK instance, so the handlers below are added here once,
        // during the first instance's Awake.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;

        RequestRewardBasedVideo();

        RequestInterstitial();
        
        CLog.Log(this, "Initialized");
    }
  

    private void RequestRewardBasedVideo()
    {
        string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

        AdRequest request;

        // GetBool returns false for a key that was never stored, so without a saved denial a
        // personalized request is built.
        if (PlayerPrefs2.GetBool("eea_deny"))
        {
            request = new AdRequest.Builder()
                .AddExtra("npa", "1")
                .Build();
        }
        else
        {
            request = new AdRequest.Builder().Build();
        }



        // The load finishes later, and IsRewardLoaded stays false until then.
        rewardBasedVideo.LoadAd(request, adUnitId);
    }

  

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        
        // Loading again after every close keeps a video ready for the next ShowRewardVideo.
        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // The amount is a fixed 100 coins, and args.Amount below is only logged.
        GameData.Instate.Coin += 100;

        string type = args.Type;
        double amount = args.Amount;
        print("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
    }

    public bool IsRewardLoaded()
    {
        return rewardBasedVideo.IsLoaded();
    }

    public void ShowRewardVideo()
    {
        CLog.Log(this, "Try to show Reward");
        // When nothing is loaded, for example after a failed load, this asks for a new one instead.
        if (IsRewardLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            RequestRewardBasedVideo();
        }
      
    }

   
    
    public void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // Each call replaces the interstitial with a new object, so the old one is released first.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleOnAdClosed;

        AdRequest request;

        // Unlike the rewarded request, this needs both flags. For example, eea false and eea_deny
        // true give a personalized interstitial but a non-personalized rewarded video.
        if (PlayerPrefs2.GetBool("eea") && PlayerPrefs2.GetBool("eea_deny"))
        {
             request = new AdRequest.Builder()
                .AddExtra("npa", "1")
                .Build();
        }
        else
        {
             request = new AdRequest.Builder().Build();
        }

        interstitial.LoadAd(request);
    }

    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        print("HandleAdLoaded event received");
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        print("HandleAdClosed event received");

        RequestInterstitial();
    }

    public bool IsInterstitialLoaded()
    {
        return interstitial.IsLoaded();
    }

    public void ShowInterstitial()
    {
        CLog.Log(this, "Try to show Reward");
        if (IsInterstitialLoaded())
        {
            interstitial.Show();
        }
        else
        {
            RequestInterstitial();
        }
    }
}
