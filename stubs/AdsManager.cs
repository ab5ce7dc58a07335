// Stand-in for the ad service plug-in: it serves no ad and calls nothing, it only keeps whether the
// banner and the interstitial are on screen.
[System.Serializable]
public class AdsManager
{
	static readonly AdsManager shared = new AdsManager();
	public bool bannerShown;
	public bool interstitialShown;

	public static AdsManager SharedObject() { return shared; }

	public void ShowBanner() { bannerShown = true; }
	public void HideBanner() { bannerShown = false; }
	public void ShowAdmobInterstitial() { interstitialShown = true; }
	public void HideAdmobInterstitial() { interstitialShown = false; }
}
