/*
 * Switches the auto-play screen between three songs: chooseSong shows the matching background
 * object, sets Play_Music.instance.Song.clip from its ListSong, updates the title, and requests
 * and shows a game_over interstitial. isScene2nd, readable through the static instance, is true
 * only for song 1. Out shows the back_to_menu ad and then loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using SDK.Api;
using UnityEngine.SceneManagement;

public class AutoPlayController : MonoBehaviour
{
    public static AutoPlayController instance;

    public InterstitialAdControl Interstad;

    [SerializeField]
    private Text TitSong;

    [SerializeField]
    private GameObject[] BGSpine;
    
    public bool isScene2nd;
    // Start is called before the first frame update
    void Start()
    {
        Interstad = new InterstitialAdControl();
        Interstad.setAdListener();
        // Requests the back_to_menu ad at start so that Out has one ready to show when leaving.
        Interstad.loadAds("back_to_menu");

        TitSong.text = "Now playing: " + "Happy Birthday";
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Any idSong other than 0 or 1 takes the Little Star branch but still indexes ListSong by its
    /// own value, so 2 is the expected third id.
    /// </summary>
    public void chooseSong (int idSong)
    {
        if (idSong == 0)
        {
            BGSpine[0].SetActive(true);
            BGSpine[1].SetActive(false);
            BGSpine[2].SetActive(false);
            Play_Music.instance.Song.clip = Play_Music.instance.ListSong[idSong];
            TitSong.text = "Now playing: " + "Happy Birthday";
            isScene2nd = false;
            Interstad.loadAndShowAds("game_over");
        } else if (idSong == 1)
        {
            BGSpine[0].SetActive(false);
            BGSpine[1].SetActive(true);
            BGSpine[2].SetActive(false);
            Play_Music.instance.Song.clip = Play_Music.instance.ListSong[idSong];
            TitSong.text = "Now playing: " + "Jingle Bells";
            isScene2nd = true;
            Interstad.loadAndShowAds("game_over");
        } else
        {
            BGSpine[0].SetActive(false);
            BGSpine[1].SetActive(false);
            BGSpine[2].SetActive(true);
            Play_Music.instance.Song.clip = Play_Music.instance.ListSong[idSong];
            TitSong.text = "Now playing: " + "Little Star";
            isScene2nd = false;
            Interstad.loadAndShowAds("game_over");
        }
    }

    public void Out()
    {
        Interstad.showAds("back_to_menu");
        SceneManager.LoadScene(1);
    }
}
