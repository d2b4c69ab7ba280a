/*
 * Keeps one interstitial ad component alive across scene loads. Unless the paid flag disables it
 * before Start runs, it requests an ad at start. ShowInterstitial shows the ad only after it has
 * loaded.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdInterstitial : MonoBehaviour {

	public static AdInterstitial ins;
	public string unitId;
	InterstitialAd interstitialAd;

	void Awake() {
		if(Self08_GameInformation.Data.payVersion){
			this.enabled = false;
		}
		if (ins == null) {
			ins = this;
			DontDestroyOnLoad(gameObject);
		} else if (ins != this) {
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		RequestInterstitial();
	}

	public void RequestInterstitial() {
		if(!string.IsNullOrEmpty(unitId)) {
			// Destroys the previous ad before replacing it, so repeated requests don't leave it
			// alive.
			if(interstitialAd != null) {
				interstitialAd.Destroy();
				interstitialAd = null;
			}

			interstitialAd = new InterstitialAd(unitId);

			AdRequest.Builder builder = new AdRequest.Builder();
			if(Debug.isDebugBuild) {
				builder.AddTestDevice(AdCommon.DeviceIdForAdmob);
			}

			interstitialAd.LoadAd(builder.Build());
		}
	}

	public void ShowInterstitial() {
		if(interstitialAd != null && interstitialAd.IsLoaded()) {
			interstitialAd.Show();
		}
	}
}
