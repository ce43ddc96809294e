/*
 * Runs one round of a sound-recognition quiz. It picks and plays a random instrument clip, then
 * fills nine answer buttons with that clip's sprite plus eight other sprites, in shuffled order.
 * The correct sprite is the one at the clip's index in MIImageToRandom, so the two lists must be
 * aligned. Restarting reloads the scene and shows an interstitial ad every fourth time, while
 * going home shows one on each call.
 */
using System.Collections.Generic;
using SDK.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class QuizController : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static QuizController instance;
    public InterstitialAdControl intersAd;
    public bool selectPolicy;
    public bool canNext;

    private int idSound;
    public List<Image> AnswerBtn;
    public List<Sprite> MIImage;
    public List<string> MIName;
    public AudioSource SoundQues;
    public List<AudioClip> soundTOrF;
    public AudioSource AudioTOrF;
    public Animator BtnNext;
    public List<AudioClip> musicalInstrumentSound;

    [Header("**********    IMAGE    **********")]
    public List<Sprite> MIImageToRandom;

    public List<Sprite> listImageAnswer;

    public List<Sprite> relistImageAnswer;

    private void Awake () {
		
	}

	private void Start () {
        intersAd = new InterstitialAdControl();
        selectPolicy = true;
        instance = this;

        // randomAudioClip must run first, because randomAnswer reads idSound to pick the correct
        // sprite.
        randomAudioClip();
        randomAnswer();
    }

	private void Update () {
		
	}

    public void restartQuiz()
    {
        // The counter lives in PlayerPrefs, so it survives scene reloads. On values 1 to 3 the
        // scene just reloads, and on 4 the ad plays and the counter resets to 0.
        PlayerPrefs.SetInt("NextTurn", PlayerPrefs.GetInt("NextTurn") + 1);
        if (PlayerPrefs.GetInt("NextTurn") == 4)
        {
            intersAd.loadAndShowAds("game_over");
            PlayerPrefs.SetInt("NextTurn", 0);
            Debug.Log(PlayerPrefs.GetInt("NextTurn") + "    That is NextTurned");
        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void backHome()
    {
        intersAd.loadAndShowAds("back_to_menu");
        SceneManager.LoadScene("MainMenu");
    }

    public void replaySoundQues()
    {
        SoundQues.Play();
    }

    public void randomAudioClip()
    {
        idSound = Random.Range(0, musicalInstrumentSound.Count);
        SoundQues.clip = musicalInstrumentSound[idSound];
        SoundQues.Play();
        Debug.Log(idSound);
    }

    public void randomAnswer()
    {
        for (int i = 0; i < 9; i++)
        {
            if (i == 0)
            {
                listImageAnswer.Add(MIImageToRandom[idSound]);
                // Removing the correct sprite from the pool keeps it from being drawn again as a
                // distractor. The pool needs at least nine sprites.
                MIImageToRandom.Remove(MIImageToRandom[idSound]);
                AnswerBtn[i].sprite = listImageAnswer[i];
            }
            else
            {
                int id = Random.Range(0, MIImageToRandom.Count);
                listImageAnswer.Add(MIImageToRandom[id]);
                MIImageToRandom.Remove(MIImageToRandom[id]);
            }
        }
        for (int i = 0; i < 9; i++)
        {
            relistImageAnswer.Add(listImageAnswer[i]);
        }
        // This is a Fisher–Yates shuffle in which each slot swaps with a random slot from i to the
        // end. The correct answer can therefore land on any of the nine buttons.
        for (int i = 0; i < 9; i++)
        {
            Sprite temp = relistImageAnswer[i];
            int randomIndex = Random.Range(i, relistImageAnswer.Count);
            relistImageAnswer[i] = relistImageAnswer[randomIndex];
            relistImageAnswer[randomIndex] = temp;
            AnswerBtn[i].sprite = relistImageAnswer[i];
        }
    }
}
