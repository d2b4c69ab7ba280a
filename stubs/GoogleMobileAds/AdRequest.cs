// Stand-in for the mobile ad service's request types (AdRequest, AdSize): plain data, no real ads.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public List<string> TestDevices { get; private set; }

        private AdRequest(List<string> testDevices)
        {
            TestDevices = testDevices;
        }

        public class Builder
        {
            private readonly List<string> testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(new List<string>(testDevices));
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize SmartBanner = new AdSize(0, 0);

        public int Width { get; private set; }
        public int Height { get; private set; }

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }
}
