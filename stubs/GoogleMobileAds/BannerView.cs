// Stand-in for the mobile ad service's banner: the view hands each call to a client that keeps
// the banner's state and prints what it does; no ad is fetched or shown.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly BannerClient client = new BannerClient();

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public string State { get { return client.State; } }

        public void LoadAd(AdRequest request) { client.LoadAd(request); }

        public void Show() { client.ShowBannerView(); }

        public void Hide() { client.HideBannerView(); }

        public void Destroy() { client.DestroyBannerView(); }
    }
}

namespace GoogleMobileAds.Common
{
    internal class BannerClient : IGoogleMobileAdsBannerClient
    {
        public string State { get; private set; }

        private void Set(string state, string detail)
        {
            State = state;
            Debug.Log("Ads: banner " + state + detail);
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            Set("requested", " for " + adUnitId + " at " + position);
        }

        public void LoadAd(AdRequest request)
        {
            Set("loaded", ", test devices " + string.Join(",", request.TestDevices));
        }

        public void ShowBannerView() { Set("shown", ""); }

        public void HideBannerView() { Set("hidden", ""); }

        public void DestroyBannerView() { Set("destroyed", ""); }
    }
}
