/*
 * Runs the main menu: every 5 seconds it refreshes six cross-promotion buttons, and it also
 * handles quit, rate and play. The buttons come in pairs, 1 with 4, 2 with 5 and 3 with 6, each
 * pair showing one app. When ConstantSdk.listMoreApp has entries, icons are downloaded from it and
 * clicks open that app's url; otherwise clicks open store links built from package1 to package3.
 * Play hides the banner and either loads NextScenes at once or hands it to the loading panel with
 * game time stopped.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using SDK.Net.Response;
using SDK.Api;

public class MenuDemoControl : MonoBehaviour
{
    public string NextScenes;
    public LoadingScenesControll _loading;
    BannerAdControl bannerAd;
    public GameObject MoreGameQuit;
    public GameObject Popupexit;

    public Image btn_mg1;
    public Image btn_mg2;
    public Image btn_mg3;


    public Image btn_mg4;
    public Image btn_mg5;
    public Image btn_mg6;

    public string package1;
    public string package2;
    public string package3;

    void Start()
    {
        // The first refresh runs after 5 seconds and then every 5 seconds, so the icons are
        // downloaded again on each refresh.
        InvokeRepeating("changeMoreGameOnline", 5, 5);
    }

    /// <summary>
    /// Downloads the image at url and sets it on img, and the same sprite on img1 when given; if
    /// img is null, the download still runs but nothing is shown.
    /// </summary>
    IEnumerator DisplayMoregame(string url, Image img, Image img1)
    {
        WWW www = new WWW(url);
        yield return www;
        if (img != null)
        {
            // The rect covers the whole texture and the pivot is the bottom-left corner.
            img.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);
            if (img1 != null)
            {
                img1.sprite = img.sprite;
            }
        }
        www.Dispose();
        Debug.Log("Lay dc data anh");
    }

    public void OnClickMoregame(string url)
    {

        Application.OpenURL(url);

    }


    // Update is called once per frame
    void Update()
    {

    }

    public void changeMoreGameOnline()
    {
        // Drops the listeners of the last refresh, so that one tap opens one page.
        foreach (Image img in new Image[] { btn_mg1, btn_mg2, btn_mg3, btn_mg4, btn_mg5, btn_mg6 })
        {
            if (img != null)
            {
                img.GetComponent<Button>().onClick.RemoveAllListeners();
            }
        }
        // This branch reads entries 0, 1 and 2 of the list.
        if (ConstantSdk.listMoreApp != null  && ConstantSdk.listMoreApp.Count>0)
        {
            

            StartCoroutine(DisplayMoregame(ConstantSdk.listMoreApp[0].icon, btn_mg1, btn_mg4));
            StartCoroutine(DisplayMoregame(ConstantSdk.listMoreApp[1].icon, btn_mg2, btn_mg5));
            StartCoroutine(DisplayMoregame(ConstantSdk.listMoreApp[2].icon, btn_mg3, btn_mg6));

            if (btn_mg1 != null)
            {
                // The delegate reads listMoreApp when tapped, not when wired, so a list replaced
                // in between changes the page that opens.
                btn_mg1.GetComponent<Button>().onClick.AddListener(
                    delegate { OnClickMoregame(ConstantSdk.listMoreApp[0].url); });
            }


            if (btn_mg4 != null)
            {
                btn_mg4.GetComponent<Button>().onClick.AddListener(
                    delegate { OnClickMoregame(ConstantSdk.listMoreApp[0].url); });
            }



            if (btn_mg2 != null)
            {
                btn_mg2.GetComponent<Button>().onClick.AddListener(
                    delegate { OnClickMoregame(ConstantSdk.listMoreApp[1].url); });
            }

            if (btn_mg5 != null)
            {
                btn_mg5.GetComponent<Button>().onClick.AddListener(
                    delegate { OnClickMoregame(ConstantSdk.listMoreApp[1].url); });
            }


            if (btn_mg3 != null)
            {
                btn_mg3.GetComponent<Button>().onClick.AddListener(
                    delegate { OnClickMoregame(ConstantSdk.listMoreApp[2].url); });
            }


            if (btn_mg6 != null)
            {
                btn_mg6.GetComponent<Button>().onClick.AddListener(
                    delegate { OnClickMoregame(ConstantSdk.listMoreApp[2].url); });
            }
        }
        else
        {
            // Fallback links use the market scheme with the package id, and the referrer part is
            // URL-encoded so it stays one query parameter.
            if (btn_mg1 != null)
            {
                btn_mg1.GetComponent<Button>().onClick.AddListener(
                    delegate { OnClickMoregame("market://details?id=" + package1 + "&referrer=utm_source%3DReal_Pink_Piano"); });
            }


            if (btn_mg4 != null)
            {
                btn_mg4.GetComponent<Button>().onClick.AddListener(
                    delegate { OnClickMoregame("market://details?id=" + package1 + "&referrer=utm_source%3DReal_Pink_Piano"); });
            }



            if (btn_mg2 != null)
            {
                btn_mg2.GetComponent<Button>().onClick.AddListener(
                    delegate { OnClickMoregame("market://details?id=" + package2 + "&referrer=utm_source%3DReal_Pink_Piano"); });
            }

            if (btn_mg5 != null)
            {
                btn_mg5.GetComponent<Button>().onClick.AddListener(
                    delegate { OnClickMoregame("market://details?id=" + package2 + "&referrer=utm_source%3DReal_Pink_Piano"); });
            }


            if (btn_mg3 != null)
            {
                btn_mg3.GetComponent<Button>().onClick.AddListener(
                    delegate { OnClickMoregame("market://details?id=" + package3 + "&referrer=utm_source%3DReal_Pink_Piano"); });
            }


            if (btn_mg6 != null)
            {
                btn_mg6.GetComponent<Button>().onClick.AddListener(
                    delegate { OnClickMoregame("market://details?id=" + package3 + "&referrer=utm_source%3DReal_Pink_Piano"); });
            }
        }
      


    }

    /// <summary>
    /// Application.Quit ends the player; the editor ignores it.
    /// </summary>
    public  void QQQQQ()
    {
        Application.Quit();
    }

    public void Rate()
    {
        ConstantSdk.sdkControl.RateGame();

    }

    public void Play()
    {

        if (bannerAd != null)
        {
            bannerAd.hideBanner();
        }

        if (_loading == null)
        {
            // Without a loading panel the scene loads at once, and timeScale is left unchanged.
            Application.LoadLevel(NextScenes);
        }
        else
        {
            // Enabling the panel runs its OnEnable, which restarts its 5 second countdown.
            _loading.NextScenes = NextScenes;
            _loading.gameObject.SetActive(true);
            // Freezes scaled-time game logic while the panel counts down in unscaled time; the panel's Next
            // restores it.
            Time.timeScale = 0;
        }

    }

   
}
