using UnityEngine;
using SDK.Api;

public class AdsController : MonoBehaviour
{
    public static AdsController instance;
    public static InterstitialAdControl interSAD;

    public bool show;

    void Start()
    {
        // Survives scene loads so instance and interSAD stay set.
        DontDestroyOnLoad(this.gameObject);

        instance = this;

        interSAD = new InterstitialAdControl();

        interSAD.setAdListener();

        interSAD.loadAds("game_over");
        interSAD.AdLoaded += onAdLoaded;
        interSAD.AdError += onAdError;
    }



    void Update()
    {

    }

    public void loadAdsGameOver()
    {
        interSAD.loadAds("game_over");
        interSAD.AdLoaded -= onAdLoaded;
        interSAD.AdError -= onAdError;
        interSAD.AdLoaded += onAdLoaded;
        interSAD.AdError += onAdError;
    }

    public void loadAdsBackToMenu()
    {
        interSAD.loadAds("back_to_menu");
        interSAD.AdLoaded -= onAdLoaded;
        interSAD.AdError -= onAdError;
        interSAD.AdLoaded += onAdLoaded;
        interSAD.AdError += onAdError;
    }


    public void onAdLoaded(object sender, AdListenerEventAgr arg)
    {
        // show reflects the latest result: true after a load, false after an error.
        show = true;
        Debug.Log(show + "1111111111111111111111111111111111111111111111111111111111");
    }

    public void onAdError(object sender, AdListenerEventAgr arg)
    {
        show = false;
        Debug.Log(show + "222222222222222222222");
    }
}
