// Stand-in for the ad plug-in: no ad network is here, so showing an ad prints one line.
using UnityEngine;

public static class AdmobMIRETRA {
	public static void _showBanner() {
		Debug.Log("Banner ad shown");
	}
}

public static class AdmobMIRETRA_Interstitial {
	public static void _showInterstitial() {
		Debug.Log("Interstitial ad shown");
	}
}
