// Stand-ins for the ad services the game calls: Unity Ads (UnityEngine.Advertisements), StartApp and
// AdMob (GoogleMobileAds.Api). They show nothing: each prints the ad it would show.
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement {
		static string gameId;
		public static void Initialize(string appId, bool testMode)
		{
			gameId = appId;
			Debug.Log("Unity Ads initialised for " + appId + ", test mode " + testMode);
		}
		public static void Show()
		{
			if (gameId != null)
				Debug.Log("Unity Ads: ad shown");
		}
	}
}

namespace StartApp
{
	public static class StartAppWrapper {
		static bool initialised, loaded;
		public static void init() { initialised = true; }
		public static void loadAd()
		{
			loaded = initialised;
			if (loaded)
				Debug.Log("StartApp: ad loaded");
		}
		public static void showAd()
		{
			if (loaded)
				Debug.Log("StartApp: interstitial shown");
			loaded = false;
		}
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd {
		string unitId;
		bool loaded;
		public InterstitialAd(string unitId) { this.unitId = unitId; }
		/// <summary>
		/// Loading finishes at once here, so IsLoaded is true right after LoadAd; the AdMob plugin
		/// loads in the background and reports it later.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Debug.Log("AdMob: interstitial " + unitId + " loaded");
		}
		public bool IsLoaded() { return loaded; }
		public void Show()
		{
			if (loaded)
				Debug.Log("AdMob: interstitial " + unitId + " shown");
			loaded = false;
		}
	}
}
