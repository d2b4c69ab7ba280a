using UnityEngine;
using GoogleMobileAds.Api;

public class AdBanner : MonoBehaviour {

	public string unitId;
	BannerView bannerView;

	// Use this for initialization
	void Start () {
		RequestBanner();
	}

	public void RequestBanner() {
		// An empty unitId requests nothing; a previous banner is destroyed before it is replaced.
		if(!string.IsNullOrEmpty(unitId)) {
			if(bannerView != null) {
				bannerView.Destroy();
			}

			bannerView = new BannerView(unitId, AdSize.SmartBanner, AdPosition.Bottom);

			AdRequest.Builder builder = new AdRequest.Builder();
			if(Debug.isDebugBuild) {
				builder.AddTestDevice(AdCommon.DeviceIdForAdmob);
			}

			bannerView.LoadAd(builder.Build());
		}
	}

	public void ShowBanner() {
		if(bannerView != null) {
			bannerView.Show();
		}
	}

	public void HideBanner() {
		if(bannerView != null) {
			bannerView.Hide();
		}
	}
}
