using StartApp;

public class StartAppManager {
	/// <summary>Shows StartApp's interstitial and loads the next one.</summary>
	public static void ShowStartApp_Interstitial()
	{
		StartAppWrapper.showAd();
		StartAppWrapper.loadAd();
	}
}
