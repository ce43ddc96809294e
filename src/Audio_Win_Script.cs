using UnityEngine;

public class Audio_Win_Script : MonoBehaviour
{

    private AudioSource Audio_Source;
    public AudioClip[] Sound_Ef;
    [SerializeField]
    private ParticleSystem[] My_Particle;
    int i;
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
        // i advances before use, so the first call plays Sound_Ef[1].
        i++;
        if (i >= Sound_Ef.Length)
        {
            i = 0;
        }
        Audio_Source.clip = Sound_Ef[i];
        Audio_Source.Play();
        // My_Particle needs at least as many entries as Sound_Ef.
        My_Particle[i].Play();
        switch (i)
        {
            // Effects 0, 1 and 3 are stopped through Obj_script.
            case 0 :
            case 1 :
            case 3 :
                My_Particle[i].GetComponent<Obj_script>().Stop_Effect();
                break;
        }
    }
}
