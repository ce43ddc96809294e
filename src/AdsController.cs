/*
 * Keeps one interstitial ad control alive across scenes in static fields and tracks in show
 * whether the latest ad request loaded (true) or failed (false). Start builds the control,
 * requests the game_over placement and subscribes onAdLoaded and onAdError; loadAdsGameOver and
 * loadAdsBackToMenu request a placement again and re-wire the same two handlers.
 */
using UnityEngine;
using SDK.Api;

public class AdsController : MonoBehaviour
{
    public static AdsController instance;
    public static InterstitialAdControl intersAd;

    public bool show;

    void Start()
    {
        // Survives scene loads so instance and intersAd stay set.
        DontDestroyOnLoad(this.gameObject);

        instance = this;

        intersAd = new InterstitialAdControl();

        intersAd.setAdListener();

        intersAd.loadAds("game_over");
        intersAd.AdLoaded += onAdLoaded;
        intersAd.AdError += onAdError;
    }



    void Update()
    {

    }

    public void loadAdsGameOver()
    {
        intersAd.loadAds("game_over");
        // Removing before adding leaves each handler attached once, so repeated calls don't make
        // one event run it twice.
        intersAd.AdLoaded -= onAdLoaded;
        intersAd.AdError -= onAdError;
        intersAd.AdLoaded += onAdLoaded;
        intersAd.AdError += onAdError;
    }

    public void loadAdsBackToMenu()
    {
        intersAd.loadAds("back_to_menu");
        intersAd.AdLoaded -= onAdLoaded;
        intersAd.AdError -= onAdError;
        intersAd.AdLoaded += onAdLoaded;
        intersAd.AdError += onAdError;
    }


    public void onAdLoaded(object sender, AdListenerEventAgr arg)
    {
        show = true;
        Debug.Log(show + "1111111111111111111111111111111111111111111111111111111111");
    }

    public void onAdError(object sender, AdListenerEventAgr arg)
    {
        show = false;
        Debug.Log(show + "222222222222222222222");
    }
}
