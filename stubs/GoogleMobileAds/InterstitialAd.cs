// Stand-in for the mobile ad service's full-screen ad: keeps its state and prints what it does;
// no ad is fetched or shown.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public string AdUnitId { get; private set; }
        public AdRequest Request { get; private set; }
        public bool Shown { get; private set; }
        public bool Destroyed { get; private set; }

        public InterstitialAd(string adUnitId)
        {
            AdUnitId = adUnitId;
            Debug.Log("Ads: interstitial created for " + adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            Request = request;
            Debug.Log("Ads: interstitial loaded, test devices " + string.Join(",", request.TestDevices));
        }

        public bool IsLoaded()
        {
            return Request != null && !Destroyed;
        }

        public void Show()
        {
            Shown = true;
            Debug.Log("Ads: interstitial shown");
        }

        public void Destroy()
        {
            Destroyed = true;
            Debug.Log("Ads: interstitial destroyed");
        }
    }
}
