// Stand-in for the ConsoliAds ad SDK, an ad service that isn't rebuilt: no ad is ever shown, and
// each call logs what was asked. RateUsURL gives back the store page address the SDK was set up
// with (rateUsURL); none is made up.
using UnityEngine;

namespace ConsoliDLL
{
    public static class ConsoliGSSUtills
    {
        public static void hideBanner()
        {
            Debug.Log("ConsoliAds: hide banner");
        }

        public static void showAd(int placement)
        {
            Debug.Log("ConsoliAds: no ad shown for placement " + placement);
        }
    }

    public class ConsoliAds
    {
        public static readonly ConsoliAds Instance = new ConsoliAds();
        public string rateUsURL;

        public string RateUsURL()
        {
            return rateUsURL;
        }
    }
}
