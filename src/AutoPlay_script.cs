/*
 * Auto-plays the loaded song by pressing piano nodes one after another, using the space-separated
 * delays saved under Menu_Music_Script.Key_timenode. Auto_play toggles the run when Key_funtion is
 * above zero; otherwise it opens a popup whose Ok opens the song menu. Start_play plays one node,
 * then schedules itself and a Reset_node for the next step, so the chain ends when Is_playing goes
 * false, play_id changes or the nodes run out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SceneManagement;

public class AutoPlay_script : MonoBehaviour
{
    private float Time_start;
    private float time_wait;
    [SerializeField]
    private string[] Time_play;
    public Play_Music[] Nodes;
    public int index;
    public static AutoPlay_script Instance;
    public bool Is_playing;
    public static string Key_sound = "Key_sound";
    public Sprite play, stop;
    public Image Play_bt;
    public GameObject Popup;
    // Counts the starts of auto play; a Start_play from an earlier start ends at its next step.
    private int play_id;
    void Awake()
    {
        Instance = this;
        if (PlayerPrefs.GetString(Menu_Music_Script.Key_timenode) != string.Empty)
        {
            Process_string(PlayerPrefs.GetString(Menu_Music_Script.Key_timenode));
        }
    }

    public void Auto_play()
    {
        if (PlayerPrefs.GetInt(Menu_Music_Script.Key_funtion) > 0)
        {
            if (!Is_playing)
            {
                play_id++;
                StartCoroutine(Start_play(0f));
                Is_playing = true;
                Play_bt.sprite = stop;
            }
            else
            {
                // Stopping leaves index where it is, so the next start resumes from that note.
                Is_playing = false;
                Play_bt.sprite = play;
            }
        }
        else
        {
            Popup.SetActive(true);
        }
    }


    IEnumerator Start_play(float time)
    {
        int id = play_id;
        yield return new WaitForSeconds(time);
        {
            if (Is_playing && id == play_id)
            {
                if (SceneManager.GetActiveScene().name== "Piano_Play")
                {
                    Nodes[int.Parse(Load_Song_Script.instance.List_Node[index])].Load_sound();
                } else
                {
                    Nodes[int.Parse(Load_Song_Script.instance.List_Node[index])].Load_Sound_1();
                }
                // Time_play[i] is the gap before note i, so Time_play[0] is never used as a delay;
                // with "0 0.5 0.25" the notes play at 0, 0.5 and 0.75 seconds.
                index++;
                if (index < Load_Song_Script.instance.Count_Node)
                {
                    // Parsing with the invariant culture reads a dot as the decimal point in any
                    // locale.
                    StartCoroutine(Reset_node(float.Parse(Time_play[index], CultureInfo.InvariantCulture)));
                    StartCoroutine(Start_play(float.Parse(Time_play[index], CultureInfo.InvariantCulture)));
                }
                else
                {
                    yield return new WaitForSeconds(0.4f);
                    Is_playing = false;
                    Play_bt.sprite = play;
                    Nodes[int.Parse(Load_Song_Script.instance.List_Node[index - 1])].Reset_Node();
                    index = 0;
                }
            }
        }

    }

    IEnumerator Reset_node(float time)
    {
        // Fires 0.1 s before the next note, while index still points one past the note just
        // played, so index - 1 releases that note.
        yield return new WaitForSeconds(time - 0.1f);
        Nodes[int.Parse(Load_Song_Script.instance.List_Node[index - 1])].Reset_Node();
    }

    public void Process_string(string str)
    {
        Time_play = str.Split(' ');
    }

    public void Ok()
    {
        Load_Song_Script.instance.MenuSong.SetActive(true);
        Popup.SetActive(false); 
    }

    public void Exit()
    {
        Popup.SetActive(false);
    }
}
