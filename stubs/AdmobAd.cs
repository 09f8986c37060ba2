// A stand-in for the AdMob plug-in's AdmobAd; it is not AdMob. No ad service is rebuilt: it keeps
// whether an interstitial is loaded and writes a line where a loaded one would show.
using System;

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();
    public bool loaded;

    public static AdmobAd Instance() => instance;

    public void LoadInterstitialAd(bool isHidden) => loaded = true;

    public void ShowInterstitialAd()
    {
        if (!loaded) return;
        loaded = false;
        Console.WriteLine("[admob] interstitial ad shown");
    }
}
