using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Holds the banner at the bottom of the screen; Manager shows it on the menus and hides it in play.
/// </summary>
public class AdMobManager : MonoBehaviour {
	public static AdMobManager instance;

	public string adUnitId = "YOUR-ADMOB-BANNER-AD-UNIT-ID";

	BannerView bannerView;

	void Awake () {
		instance = this;
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}

	public void show() {
		bannerView.Show();
	}

	public void hide() {
		bannerView.Hide();
	}
}
