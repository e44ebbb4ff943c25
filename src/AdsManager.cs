/*
 * Static front that forwards each call to AdNetwork_Admob, so game code never touches the ad
 * plugin directly.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static void loadNetworks()
	{
		Debug.Log("i am there");
		// Only the banner starts loading here; the other three calls just build ad objects, so
		// interstitials and rewarded video still need a load or show call.
		AdNetwork_Admob.admobLoadBanner();
		AdNetwork_Admob.admobInitializationInterstitial();
		AdNetwork_Admob.admobInitializationInterstitialGP();
		AdNetwork_Admob.admobInitializationRewardedVideo();
		
	}
	
	/* Admob Advertising */
	public static void loadAdmobBanner(){
		AdNetwork_Admob.admobLoadBanner();
	}
	
	public static void showAdmobBanner(){
		AdNetwork_Admob.admobShowBanner();
	}
    public static void hideAdmobBanner()
    {
        AdNetwork_Admob.admobHideBanner();
    }
    public static void DestroyAdmobBanner()
    {
        AdNetwork_Admob.admobDestroyBanner();
    }

	public static void loadAdmobIntrestitial(){
		AdNetwork_Admob.admobLoadInterstitial();
	}
	
	public static void loadAdmobIntrestitialGP(){
		AdNetwork_Admob.admobLoadInterstitialGP();
	}

	public static void showAdmobIntrestitial(){
		AdNetwork_Admob.admobShowInterstitial();
	}

	public static void showAdmobIntrestitialGP(){
		AdNetwork_Admob.admobShowInterstitialGP();
	}

	/// <summary>
	/// Covers the first interstitial slot only.
	/// </summary>
	public static bool isAdmobInterstitialLoaded(){
		return AdNetwork_Admob.isInterstitialLoaded();
	}

	public static void loadAdmobRewardedVideo(){
		AdNetwork_Admob.admobLoadRewardedVideo();
	}
		
	public static void showAdmobRewardedVideo(){
		AdNetwork_Admob.admobShowRewardedVideo();
	}
	
}
