using UnityEngine;
using UnityEngine.UI;

public class Play_Music : MonoBehaviour
{
    public static Play_Music instance;
    public AudioSource Song;
    // A key's note in each sound set, or the songs of the song scene.
    public AudioClip[] ListSong;
    public Sprite Node_down, Node_up;

    void Awake()
    {
        // Instance points at the last one to wake.
        instance = this;
    }

    void Update()
    {
        // A looping song player starts again once a new clip has stopped the old one.
        if (Song.loop && !Song.isPlaying)
        {
            Song.Play();
        }
    }

    public void Load_sound()
    {
        Play_Node(ListSong[0]);
    }

    public void Load_Sound_1()
    {
        // The sound set chosen with Audio_Script.
        Play_Node(ListSong[PlayerPrefs.GetInt(Audio_Script.Key_Audio)]);
    }

    void Play_Node(AudioClip clip)
    {
        Song.clip = clip;
        Song.Play();
        GetComponent<Image>().sprite = Node_down;
    }

    public void Reset_Node()
    {
        GetComponent<Image>().sprite = Node_up;
    }
}
