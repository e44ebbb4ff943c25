/*
 * Wraps the Google Mobile Ads Unity plugin in static methods for one banner, two independent
 * interstitial slots and a rewarded video, all kept in static fields so callers need no instance.
 * Each format has a request step that builds the ad object (or takes the rewarded singleton) and
 * subscribes listener methods, then load and show steps that act on that stored object. Show
 * methods display an ad only when one is already loaded; otherwise they start a load and return.
 * Listeners log events, reload an interstitial or video once it closes, and retry failed loads a
 * bounded number of times.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdNetwork_Admob : MonoBehaviour 
{
	/// <summary>
	/// Set by RequestBanner; admobShowBanner, admobHideBanner and admobDestroyBanner dereference
	/// it, so admobLoadBanner must run first.
	/// </summary>
	public static BannerView 			bannerView;
	public static InterstitialAd		interstitial;
	/// <summary>
	/// Second interstitial slot, built from its own ad unit ID with its own GP listeners and retry
	/// counter, independent of interstitial.
	/// </summary>
	public static InterstitialAd		interstitialGP;
	/// <summary>
	/// Holds RewardBasedVideoAd.Instance after RequestRewardBasedVideo; unlike the interstitials,
	/// the ad unit ID is passed on every LoadAd rather than at construction.
	/// </summary>
	private static RewardBasedVideoAd 	rewardBasedVideo;
	/// <summary>
	/// Failed loads in a row for each slot. A failed load is retried at most maxLoadRetries times,
	/// and a load that succeeds starts the count over.
	/// </summary>
	private static int interstitialRetries, interstitialGPRetries, rewardBasedVideoRetries;
	/// <summary>
	/// With 3, a slot makes at most four loads in a row that fail: the first load plus three
	/// retries.
	/// </summary>
	private const int maxLoadRetries = 3;

    //call admob methods
	public static void admobLoadBanner(){
		// Builds and loads a new banner on each call and replaces the stored reference, so show,
		// hide and destroy act on the latest banner only.
		RequestBanner();
	}

	public static void admobShowBanner(){
		bannerView.Show ();
	}

    public static void admobHideBanner()
    {
        bannerView.Hide();
    }

    public static void admobDestroyBanner()
    {
        bannerView.Destroy();
    }

    //call admob interstitial
    public static void admobInitializationInterstitial(){
		// Only builds the ad object and hooks listeners; no ad is requested until
		// admobLoadInterstitial or a show call runs.
		RequestInterstitial();
	}

	public static void admobLoadInterstitial(){
		// interstitial is null until admobInitializationInterstitial runs, so this call needs that
		// step first. The result arrives later through HandleInterstitialLoaded or
		// HandleInterstitialFailedToLoad.
		interstitial.LoadAd(createAdRequest());
		print ("FenvoLio Interstitial is loading...");
	}
	
	public static void admobShowInterstitial(){
		ShowInterstitial();
		print ("FenvoLio Interstitial is Showing...");
	}
	
	//call admob interstitialGP
    public static void admobInitializationInterstitialGP(){
		RequestInterstitialGP();
	}
	
	public static void admobLoadInterstitialGP(){
		// Needs admobInitializationInterstitialGP first, for the same reason as the first slot.
		interstitialGP.LoadAd(createAdRequest());
		print ("FenvoLio InterstitialGP is loading...");
	}
	
	public static void admobShowInterstitialGP(){
		ShowInterstitialGP();
		print ("FenvoLio InterstitialGP is Showing...");
	}

    //Admob Rewarded Video
    public static void admobInitializationRewardedVideo()
    {
        // Subscribes to the shared singleton without loading anything.
        RequestRewardBasedVideo();
    }

    public static void admobLoadRewardedVideo()
    {
        LoadRewardBasedVideo();
        print("FenvoLio RewardedBasedVideo is loading...");
    }

    public static void admobShowRewardedVideo()
    {
        ShowRewardBasedVideo();
        print("FenvoLio RewardedBasedVideo is showing...");
    }

    /* Banner Internal methods */
    private static void RequestBanner()
    {
        string adUnitID = AdsNetworkIDs.ADMOB_BANNER_ID;

        // SmartBanner sizes the banner to the screen width, anchored to the top edge.
        bannerView = new BannerView(adUnitID, AdSize.SmartBanner, AdPosition.Top);
        bannerView.OnAdLoaded += HandleAdLoaded;
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdOpening += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        // The banner is the only format whose request step also loads; the interstitials and the
        // rewarded video wait for an explicit load.
        bannerView.LoadAd(createAdRequest());
    }

    private static void RequestInterstitial()
    {

        string adUnitID = AdsNetworkIDs.ADMOB_INTERSTITIAL_SS_ID;

        interstitial = new InterstitialAd(adUnitID);
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
    }
	
	private static void RequestInterstitialGP()
    {
		string adUnitID = AdsNetworkIDs.ADMOB_INTERSTITIAL_GPE_ID;
        interstitialGP = new InterstitialAd(adUnitID);
        interstitialGP.OnAdLoaded += HandleInterstitialLoadedGP;
        interstitialGP.OnAdFailedToLoad += HandleInterstitialFailedToLoadGP;
        interstitialGP.OnAdOpening += HandleInterstitialOpenedGP;
        interstitialGP.OnAdClosed += HandleInterstitialClosedGP;
        interstitialGP.OnAdLeavingApplication += HandleInterstitialLeftApplicationGP;
    }
	
    private static AdRequest createAdRequest()
    {
        // A fresh request with no extra options is built for every load.
        return new AdRequest.Builder().Build();
    }

    //check if the ad is already loaded
    public static bool isInterstitialLoaded()
    {
        // Reports only the first interstitial slot; interstitialGP has no matching check here.
        if (interstitial.IsLoaded()) {
            return true;
        }
        else
        {
            return false;
        }
    }
    //if ad is loaded show it , else load it
    private static void ShowInterstitial()
    {
        // When nothing is loaded, the call starts a load and returns without showing, so the
        // caller has to ask again later.
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        }
        else {
            print("FenvoLio Interstitial is not ready yet.");
			admobLoadInterstitial() ;
        }
    }

    //if ad is loaded show it , else load it
    private static void ShowInterstitialGP() {
        if (interstitialGP.IsLoaded()) {
            interstitialGP.Show();
        } else
        {
            print("FenvoLio InterstitialGP is not ready yet.");
            admobLoadInterstitialGP();
        }
    }

    /* Rewarded Video Internal methods */

    private static void RequestRewardBasedVideo()
    {
        // Instance is one shared object in the plugin, so these listeners receive events for every
        // load made on it.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    private static void LoadRewardBasedVideo()
    {
        string adUnitID = AdsNetworkIDs.ADMOB_REWARDEDVIDEO_ID;
        // Because the ID goes with each request, the loads started by retries and by the close
        // handler also use ADMOB_REWARDEDVIDEO_ID.
        rewardBasedVideo.LoadAd(createAdRequest(), adUnitID);

    }

    private static void ShowRewardBasedVideo()
    {
        // Same pattern as the interstitials: show when loaded, else start a load through the
        // public wrapper, which also logs.
        if (rewardBasedVideo.IsLoaded())
        {
            print("I am in the Show.");
            rewardBasedVideo.Show();
        }
        else
        {
            admobLoadRewardedVideo();
            print("Reward based video ad is not ready yet");
        }
    }

    /* Banner Listeners */
    public static void HandleAdLoaded(object sender, System.EventArgs args)
    {
        print("FenvoLio Banner HandleAdLoaded event received.");
    }

    public static void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("FenvoLio Banner HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public static void HandleAdOpened(object sender, System.EventArgs args)
    {
        print("FenvoLio Banner HandleAdOpened event received");
    }
    public static void HandleAdClosing(object sender, System.EventArgs args)
    {
        print("FenvoLio Banner HandleAdClosing event received");
    }
    public static void HandleAdClosed(object sender, System.EventArgs args)
    {
        print("FenvoLio Banner HandleAdClosed event received");

    }
    public static void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        print("FenvoLio Banner HandleAdLeftApplication event received");

    }

    /* Interstitial Listeners */
    public static void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        // A successful load ends the run of failures, so the next failure gets all three retries
        // again.
        interstitialRetries = 0;
        print("FenvoLio HandleInterstitialLoaded event received.");
    }

    /// <summary>
    /// The counter is compared before it is incremented: values 0, 1 and 2 retry, the fourth
    /// failure in a row sees 3 and stops, and later failures keep raising it until
    /// HandleInterstitialLoaded sets it back to 0.
    /// </summary>
    public static void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Reloads right away on failure, up to maxLoadRetries times in a row, so a lasting error
        // such as no network stops retrying until the next show or close starts a load.
        if (interstitialRetries++ < maxLoadRetries) admobLoadInterstitial () ;
        print("FenvoLio HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public static void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        print("FenvoLio HandleInterstitialOpened event received");
    }
    public static void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
        print("FenvoLio HandleInterstitialClosing event received");
    }
    public static void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
		// Loading as soon as an ad closes lets the next show call find an ad ready instead of only
		// starting a load.
		admobLoadInterstitial () ;
        print("FenvoLio FenvoLio HandleInterstitialClosed event received");

    }
    public static void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        print("FenvoLio HandleInterstitialLeftApplication event received");

    }

    /* Interstitial GP Listeners */
    public static void HandleInterstitialLoadedGP(object sender, System.EventArgs args) {
        // Resets the GP failure run, so later failures can retry again.
        interstitialGPRetries = 0;
        print("FenvoLio HandleInterstitialLoadedGP event received.");
    }

    /// <summary>
    /// Values 0 to 2 retry; only HandleInterstitialLoadedGP brings the counter back to 0.
    /// </summary>
    public static void HandleInterstitialFailedToLoadGP(object sender, AdFailedToLoadEventArgs args) {
		// Same limited retry as the first slot, but for interstitialGP.
		if (interstitialGPRetries++ < maxLoadRetries) admobLoadInterstitialGP () ;
        print("FenvoLio HandleInterstitialFailedToLoadGP event received with message: " + args.Message);
    }

    public static void HandleInterstitialOpenedGP(object sender, System.EventArgs args) {
        print("FenvoLio HandleInterstitialOpenedGP event received");
    }

    public static void HandleInterstitialClosingGP(object sender, System.EventArgs args) {
        print("FenvoLio HandleInterstitialClosingGP event received");
    }

    public static void HandleInterstitialClosedGP(object sender, System.EventArgs args) {
		// Prepares the next GP ad so the following show finds it loaded.
		admobLoadInterstitialGP () ;
        print("FenvoLio FenvoLio HandleInterstitialClosedGP event received");

    }

    public static void HandleInterstitialLeftApplicationGP(object sender, System.EventArgs args) {
        print("FenvoLio HandleInterstitialLeftApplicationGP event received");
    }

    /* Rewared Video Listeners */
    public static void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        // Resets the rewarded failure run.
        rewardBasedVideoRetries = 0;
        print("FenvoLio HandleRewardBasedVideoLoaded event received");
    }

    /// <summary>
    /// Retries go through admobLoadRewardedVideo, which passes the ad unit ID again each time.
    /// </summary>
    public static void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
		// Same limited retry as the interstitials.
		if (rewardBasedVideoRetries++ < maxLoadRetries) admobLoadRewardedVideo() ;
        print("FenvoLio HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public static void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        print("FenvoLio HandleRewardBasedVideoOpened event received");
    }

    public static void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        print("FenvoLio HandleRewardBasedVideoStarted event received");
    }

    public static void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
		// Starts loading the next video as soon as this one closes.
		admobLoadRewardedVideo() ;
        print("FenvoLio HandleRewardBasedVideoClosed event received");
    }

    public static void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Reads the Reward passed in by the plugin; the handler only logs the amount and type and
        // grants nothing itself.
        string type = args.Type;
        double amount = args.Amount;
        print(
            "FenvoLio HandleRewardBasedVideoRewarded event received for "+ amount.ToString ()   +" " + type);
    }

    public static void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
        print("FenvoLio HandleRewardBasedVideoLeftApplication event received");
    }
}
