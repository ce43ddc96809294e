/*
 * Steps through the win sound effects in order, not at random, playing the clip and the particle
 * system at the same index together.
 */
using UnityEngine;

public class Audio_Win_Script : MonoBehaviour
{

    private AudioSource Audio_Source;
    public AudioClip[] Sound_Ef;
    [SerializeField]
    private ParticleSystem[] My_Particle;
    int index;
    // Use this for initialization
    void Start()
    {
        Audio_Source = GetComponent<AudioSource>();
    }

    public void Play()
    {
        Audio_Source.Play();
    }

    public void Random_Sound()
    {
        // index advances before use, so the first call plays Sound_Ef[1].
        index++;
        // My_Particle must be at least as long as Sound_Ef; with four clips the order runs 1, 2,
        // 3, 0, 1.
        if (index >= Sound_Ef.Length)
        {
            index = 0;
        }
        Audio_Source.clip = Sound_Ef[index];
        Audio_Source.Play();
        My_Particle[index].Play();
        // Only effects 0, 1 and 3 get Stop_Effect on their Obj_script; the others run as started.
        switch (index)
        {
            case 0 :
            case 1 :
            case 3 :
                My_Particle[index].GetComponent<Obj_script>().Stop_Effect();
                break;
        }
    }
}
