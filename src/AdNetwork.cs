/*
 * Keeps one AdMob interstitial in a static field, so the preload must run before showing.
 */
using GoogleMobileAds.Api;

public class AdNetwork {
	static InterstitialAd interstitial;

	public static void PreLoad_AdMobInterstitial()
	{
		interstitial = new InterstitialAd(AdNetworkID_Android.AD_MOB_INTERSTITIAL_ID);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}
	public static void showAdMobInterstitial()
	{
		if(interstitial.IsLoaded())
			interstitial.Show();
	}
}
