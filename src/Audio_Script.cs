/*
 * Plays a beat on press and stores this object's index under the shared Key_Audio preference,
 * which Start resets to 0.
 */
using UnityEngine;

public class Audio_Script : MonoBehaviour
{
    public static string Key_Audio = "Key_Audio";
    public AudioClip Sound_beat;
    private AudioSource Audio_Source;
    public int index;
    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt(Key_Audio,0);
        Audio_Source = GetComponent<AudioSource>();
    }

    public void Enter_Audio()
    {
         // The index of the object pressed last is the one kept.
         PlayerPrefs.SetInt(Key_Audio,index);
        Audio_Source.clip = Sound_beat;
        Audio_Source.Play();
    }
}
