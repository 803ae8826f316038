/*
 * Wraps Google Mobile Ads in one persistent singleton. The first Awake keeps its object across
 * scene loads, initializes the SDK with the app id, creates up to two banners chosen by the
 * inspector enums, requests an interstitial and a rewarded video, and subscribes to the rewarded
 * video's events. Other scripts reach it through Instance and call the Show, Hide and Destroy
 * methods, which act on whatever view the matching Init created. When a rewarded video pays out,
 * the handler starts a "Reward" coroutine on the current scene's UI object and requests the next
 * video.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;


public class AdsManager : MonoBehaviour
{

    /// <summary>
    /// Ad unit ids are set in the inspector and read by Awake and the Init and Request methods.
    /// </summary>
    [SerializeField]
    private string AdmobAppId;

    [SerializeField]
    private string BannerAdId;
    [SerializeField]
    private string BannerAdId2;
    [SerializeField]
    private string InterstitialAdId;
    [SerializeField]
    private string RewardedVideoId;





    /// <summary>
    /// The size and position pair picks which of the four Init methods Awake runs for the first
    /// banner; None in either enum creates no banner.
    /// </summary>
    public enum BannerAt { Top, Bottom, None };

    public enum BannerSize { Smart, Simple, None };

    public BannerSize Banner_Size;

    public BannerAt Banner_Position;

    BannerView AdmobBanner; 



    /// <summary>
    /// A second banner with its own settings, id and view, configured independently of the first;
    /// both can be shown at once.
    /// </summary>
    public enum BannerAt2 { Top, Bottom, None };

    public enum BannerSize2 { Smart, Simple, None };

    public BannerSize2 Banner_Size2;

    public BannerAt2 Banner_Position2;

    BannerView AdmobBanner2;

    InterstitialAd AdmobInterstitial;

    RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Holds the one live manager; Awake sets it and rejects later copies.
    /// </summary>
    static AdsManager instance = null;
    public static AdsManager Instance
    {
        // If there is no instance, AddComponent runs Awake at once, so the new object registers
        // itself and initializes ads before the getter returns.
        get
        {
            //If the instance variable references to an object, will just use the object
            //If the instance variable references to nothing, will create a new game object, put script into the game object, making it into instance ad pass it back as instance
            if (instance == null)
                instance = new GameObject("AdsManager").AddComponent<AdsManager>();
            return instance;
        }
    }
    void Awake()
    {
        //If instance already exists and it's not this:
        if (instance) 
        {
            // A second manager, for example one placed in a reloaded scene, removes its whole
            // object so the SDK is initialized and the rewarded handlers are subscribed only once.
            DestroyImmediate(gameObject);
        }


        //Otherwise (instance does not exist), set instance to this, and make sure this won't get destroyed when we load a new scene
        else 
        {
            instance = this;
            // Keeps the banner views and event subscriptions alive when scenes change.
            DontDestroyOnLoad(gameObject);

            // Initialization comes before any ad is created or requested below.
            MobileAds.Initialize(AdmobAppId);

            //banner
            if (Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Top)
            {
                Debug.Log("Simple top");
                InitBannerAtTop();
            }
            else if (Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Bottom)
            {
                Debug.Log("Simple Bottom");
                InitBannerAtBottom();
            }
            else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Top)
            {
                Debug.Log("smart top");
                InitSmartBannerAtTop();
            }
            else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Bottom)
            {
                Debug.Log("smart Bottom");
                InitSmartBannerAtBottom();
            }



            //banner
            if (Banner_Size2 == BannerSize2.Simple && Banner_Position2 == BannerAt2.Top)
            {
                Debug.Log("Simple top");
                InitBannerAtTop2();
            }
            else if (Banner_Size2 == BannerSize2.Simple && Banner_Position2== BannerAt2.Bottom)
            {
                Debug.Log("Simple Bottom");
                InitBannerAtBottom2();
            }
            else if (Banner_Size2 == BannerSize2.Smart && Banner_Position2 == BannerAt2.Top)
            {
                Debug.Log("smart top");
                InitSmartBannerAtTop2();
            }
            else if (Banner_Size2 == BannerSize2.Smart && Banner_Position2 == BannerAt2.Bottom)
            {
                Debug.Log("smart Bottom");
                InitSmartBannerAtBottom2();
            }

            // Requesting the interstitial here gives it time to load before the first
            // ShowInterstitial.
            InitInterstitial();


            // Get singleton reward based video ad reference.    
            this.rewardBasedVideo = RewardBasedVideoAd.Instance;
            // RewardBasedVideoAd is a singleton, so handlers should only be registered once.    
            this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
            this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
            this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
            this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
            this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
            this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
            this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

           

            // The first request follows the subscriptions so the load result reaches the handlers.
            RequestRewardBasedVideo();

        }
    }



    #region Banner callback handlers
    //This part handled all banner call backs

    public void InitSmartBannerAtTop()
    {
        // The four Init methods differ only in AdSize and AdPosition; each builds a new view in
        // AdmobBanner and starts loading it with a default request.
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Top);
        AdRequest adRequest = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(adRequest);
    }
    public void InitSmartBannerAtBottom()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest adRequest = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(adRequest);
    }

    public void InitBannerAtTop()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.Top);
        AdRequest adRequest = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(adRequest);
    }
    public void InitBannerAtBottom()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.Bottom);
        AdRequest adRequest = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(adRequest);
    }


    /// <summary>
    /// All four Show methods call Show on the view currently in AdmobBanner; size and position come
    /// from the Init that created it, not from the method name. An Init call must have run first.
    /// </summary>
    public void ShowSmartBannerAtTop()
    {
        AdmobBanner.Show();
    }


    public void ShowSmartBannerAtBottom()
    {
        AdmobBanner.Show();
    }

    public void ShowBannerAtTop()
    {
        AdmobBanner.Show();
    }


    public void ShowBannerAtBottom()
    {
        AdmobBanner.Show();
    }

 

    /// <summary>
    /// Hide leaves the view in place for a later Show, whereas Destroy releases it and an Init call
    /// creates a new one.
    /// </summary>
    public void HideBanner()
    {
        AdmobBanner.Hide();
    }

    public void DestroyBanner()
    {
        AdmobBanner.Destroy();
    }
    #endregion



    #region second

    /// <summary>
    /// These mirror the first banner's methods but use BannerAdId2 and AdmobBanner2, so the two
    /// banners never affect each other.
    /// </summary>
    public void InitSmartBannerAtTop2()
    {
        AdmobBanner2 = new BannerView(BannerAdId2, AdSize.SmartBanner, AdPosition.Top);
        AdRequest adRequest = new AdRequest.Builder().Build();
        AdmobBanner2.LoadAd(adRequest);
    }
    public void InitSmartBannerAtBottom2()
    {
        AdmobBanner2 = new BannerView(BannerAdId2, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest adRequest = new AdRequest.Builder().Build();
        AdmobBanner2.LoadAd(adRequest);
    }

    public void InitBannerAtTop2()
    {
        AdmobBanner2 = new BannerView(BannerAdId2, AdSize.Banner, AdPosition.Top);
        AdRequest adRequest = new AdRequest.Builder().Build();
        AdmobBanner2.LoadAd(adRequest);
    }
    public void InitBannerAtBottom2()
    {
        AdmobBanner2 = new BannerView(BannerAdId2, AdSize.Banner, AdPosition.Bottom);
        AdRequest adRequest = new AdRequest.Builder().Build();
        AdmobBanner2.LoadAd(adRequest);
    }


    public void ShowSmartBannerAtTop2()
    {
        AdmobBanner2.Show();
    }


    public void ShowSmartBannerAtBottom2()
    {
        AdmobBanner2.Show();
    }

    public void ShowBannerAtTop2()
    {
        AdmobBanner2.Show();
    }


    public void ShowBannerAtBottom2()
    {
        AdmobBanner2.Show();
    }



    public void HideBanner2()
    {
        AdmobBanner2.Hide();
    }

    public void DestroyBanner2()
    {
        AdmobBanner2.Destroy();
    }
    #endregion


    #region Interstitial callback handlers
    //This part handles all inter call back

    public void InitInterstitial()
    {
        // The interstitial being replaced is released first.
        if (AdmobInterstitial != null)
            AdmobInterstitial.Destroy();
        // A fresh InterstitialAd and request are built on each call.
        AdmobInterstitial = new InterstitialAd(InterstitialAdId);
        AdRequest Admobrequest = new AdRequest.Builder().Build();
        AdmobInterstitial.LoadAd(Admobrequest);
    }

    public void ShowInterstitial()
    {
        // When the ad is not loaded yet, nothing is shown: the pending ad is destroyed and
        // requested again, so the caller has to call again later.
        if (AdmobInterstitial.IsLoaded())
            AdmobInterstitial.Show();
        else
            InitInterstitial();
    }
    #endregion







    #region rewarded video

    /// <summary>
    /// Public events with the same signatures as the rewarded video's own events.
    /// </summary>
    public event EventHandler<EventArgs> OnAdLoaded;
    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    public event EventHandler<EventArgs> OnAdOpening;
    public event EventHandler<EventArgs> OnAdStarted;
    public event EventHandler<EventArgs> OnAdClosed;
    public event EventHandler<Reward> OnAdRewarded;
    public event EventHandler<EventArgs> OnAdLeavingApplication;

    /// <summary>
    /// The rewarded video object is a shared singleton, so the unit id goes with each LoadAd call
    /// rather than into a constructor.
    /// </summary>
    private void RequestRewardBasedVideo()
    {
        AdRequest request = new AdRequest.Builder().Build();
        this.rewardBasedVideo.LoadAd(request, RewardedVideoId);
    }





    #region Reaward based video ad event handlers



    /// <summary>
    /// These handlers are subscribed in Awake and do nothing; only the rewarded handler acts.
    /// </summary>
    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }
    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {

    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    /// <summary>
    /// Routes the reward by active scene name: "Frenzy" starts FrenzyUI's "Reward" coroutine,
    /// "Stage" starts StageUI's, any other scene only logs. The coroutine is started by name, so
    /// the target class must have a coroutine named Reward.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print("User rewarded with: " + amount.ToString() + " " + type);

        // Use SceneManager
        if (SceneManager.GetActiveScene().name.Equals("Frenzy"))
        {
            // FindObjectOfType returns the first active FrenzyUI, so one must be in the scene.
            FrenzyUI obj = (FrenzyUI)FindObjectOfType(typeof(FrenzyUI));
            obj.StartCoroutine("Reward");
        }
        else if (SceneManager.GetActiveScene().name.Equals("Stage"))
        {
            StageUI obj = (StageUI)FindObjectOfType(typeof(StageUI));
            obj.StartCoroutine("Reward");
        }
        else
        {
            Debug.Log("Noooooooooooo");
        }
        // Requesting again right after the payout keeps a video loading for the next
        // ShowRewardedVideoAd.
        this.RequestRewardBasedVideo();//start a new ad request
    }
    public void ShowRewardedVideoAd()
    {
        // When no video is loaded, this call shows nothing and only requests one; the caller must
        // try again once it has loaded.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            this.RequestRewardBasedVideo();
        }
    }
    #endregion



    #endregion
}
