using UnityEngine;

public class Load_Song_Script : MonoBehaviour
{
    public static Load_Song_Script instance;
    public GameObject MenuSong;
    public string[] List_Node;
    public int Count_Node;

    void Awake()
    {
        instance = this;
        // List_Node stays as set in the inspector when no song is saved.
        if (PlayerPrefs.GetString(Menu_Music_Script.Key_node) != string.Empty)
        {
            List_Node = PlayerPrefs.GetString(Menu_Music_Script.Key_node).Split(' ');
            Count_Node = List_Node.Length;
        }
    }
}
