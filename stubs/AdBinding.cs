// Stand-in for the phone's ad service binding: it only holds whether ads are shown.
public static class AdBinding {
	public static bool adsEnabled = true;

	public static void DisableAd() {
		adsEnabled = false;
	}
}
