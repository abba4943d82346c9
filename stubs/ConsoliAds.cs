// Stand-in for the ConsoliAds ad SDK: an ad service is not rebuilt here, so it only prints which ad
// would show.
using System;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public void ShowInterstitial(int index)
    {
        Console.WriteLine("ConsoliAds interstitial " + index);
    }

    public void ShowBanner(int index)
    {
        Console.WriteLine("ConsoliAds banner " + index);
    }
}
