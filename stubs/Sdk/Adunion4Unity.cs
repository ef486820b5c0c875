// Stand-in for the ad SDK (not the SDK; no ad service): each call is only logged.
using UnityEngine;

public class Adunion4Unity
{
    static readonly Adunion4Unity instance = new Adunion4Unity();
    public static Adunion4Unity Instance { get { return instance; } }

    public void showInterstitialAd(string placement) { Debug.Log("Adunion4Unity.showInterstitialAd " + placement); }
    public void showBannerAd(int position) { Debug.Log("Adunion4Unity.showBannerAd " + position); }
    public void closeBannerAd() { Debug.Log("Adunion4Unity.closeBannerAd"); }
    public void linkTo(string name) { Debug.Log("Adunion4Unity.linkTo " + name); }
}
