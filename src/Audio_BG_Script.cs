/*
 * Cycles a button through three background tracks and a muted state, swapping its sprite to match;
 * Music_Sp needs four sprites, with entry 0 for muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class Audio_BG_Script : MonoBehaviour {
    int index;
    public AudioClip[] Sound_bg;
    private AudioSource Audio_Source;
    public Sprite[] Music_Sp;
    private Button My_bt;
	// Use this for initialization
	void Start () {
        Audio_Source = GetComponent<AudioSource>();
        My_bt = GetComponent<Button>();
    }
	
    public void Play_M_BG()
    {
        index++;
        // Presses go 1, 2, 3, playing Sound_bg[0], [1], [2]; the fourth press wraps to 0 and
        // mutes.
        if (index > 3)
        {
            index = 0;
            Audio_Source.mute = true;
        }
        else
        {
            Audio_Source.mute = false;
            Audio_Source.clip = Sound_bg[index-1];
            Audio_Source.Play();
        }
        My_bt.image.sprite = Music_Sp[index];
    }
}
