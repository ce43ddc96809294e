using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu_Music_Script : MonoBehaviour
{
    public static string Key_funtion = "Key_funtion";
    public static string Key_timenode = "Key_timenode";
    public static string Key_node = "Key_node";
    // Each song: key indices 0-7 on the first line, the delay before each note on the second.
    public TextAsset[] Songs;

    public void Choose_Song(int id)
    {
        string[] lines = Songs[id].text.Split('\n');
        PlayerPrefs.SetString(Key_node, lines[0].Trim());
        PlayerPrefs.SetString(Key_timenode, lines[1].Trim());
        PlayerPrefs.SetInt(Key_funtion, 1);
        // Reloads so that Load_Song_Script and AutoPlay_script read the song in Awake.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
