/*
 * Holds static ad-network, email and package settings for the Android build, and starts the Unity
 * Ads and StartApp SDKs when LoadAdNetworks is called.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using StartApp;

public class AdNetworkID_Android
{
	static bool loaded;
	public static string AD_MOB_ID = "YOUR_ADMOB_BANNER_UNIT_ID";
	public static string AD_MOB_INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	public static string HEYZAP_PUBLISHER_ID = string.Empty;
	public static string UnityAD_App_id = "YOUR_UNITY_ADS_GAME_ID";
	public static string EMAIL_SUBJECT=string.Empty;
	public static string EMAIL_VERSION="1.5";
	public static string EMAIL_ID=string.Empty;

	public static string PACKAGE_NAME= string.Empty;

	public static string leadboltApiKey=string.Empty;

	public static string MORE_APPS_URL = string.Empty;

	public static void LoadAdNetworks() {
		Debug.Log ("LoadAdNetworks called");
		// The second argument false turns Unity Ads test mode off.
		Advertisement.Initialize(UnityAD_App_id, false);
		// StartApp is initialized before loadAd asks it for an ad.
		StartAppWrapper.init();
		StartAppWrapper.loadAd();
	}
}
