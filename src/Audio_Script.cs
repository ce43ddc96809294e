using UnityEngine;

public class Audio_Script : MonoBehaviour
{
    public static string Key_Audio = "Key_Audio";
    public AudioClip Sound_beat;
    private AudioSource Ad_Source;
    public int index;
    // Use this for initialization
    void Start()
    {
        // Each start resets the stored choice to 0.
        PlayerPrefs.SetInt(Key_Audio,0);
        Ad_Source = GetComponent<AudioSource>();
    }

    public void Enter_Audio()
    {
         // Stores this button's index before playing its beat.
         PlayerPrefs.SetInt(Key_Audio,index);
        Ad_Source.clip = Sound_beat;
        Ad_Source.Play();
    }
}
