// Stand-in for the ConsoliAds ad SDK: it shows no ad, and only logs what the game asked of it.
using UnityEngine;

public class ConsoliAds {
	public static readonly ConsoliAds Instance = new ConsoliAds();

	// The store page of this app, set in the SDK's settings.
	public string storePageURL = "market://details?id=com.example.game";

	public string RateUsURL() {
		return storePageURL;
	}
}

public static class ConsoliGSSUtills {

	public static void showAd(int placement) {
		Debug.Log("Ad placement " + placement + ": no ad shown");
	}

	public static void logScreen(string screen) {
		Debug.Log("Screen: " + screen);
	}
}
