/*
 * Ad unit IDs read by AdNetwork_Admob when it builds or loads each ad; they are static fields, so
 * code can assign them before those calls.
 */
using UnityEngine;

public class AdsNetworkIDs : MonoBehaviour
{
	
	/* ADMOB */
	public static string ADMOB_BANNER_ID 				= "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public static string ADMOB_INTERSTITIAL_SS_ID 		= "YOUR_ADMOB_INTERSTITIAL_SS_AD_UNIT_ID";
	public static string ADMOB_INTERSTITIAL_GPE_ID 		= "YOUR_ADMOB_INTERSTITIAL_GPE_AD_UNIT_ID";
	public static string ADMOB_REWARDEDVIDEO_ID			= "YOUR_ADMOB_REWARDEDVIDEO_AD_UNIT_ID";
}
