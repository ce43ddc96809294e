/*
 * Stops this object's particle system Time_stop seconds after Stop_Effect is called.
 */
using UnityEngine;

public class Obj_script : MonoBehaviour
{
    public float Time_stop;

    public void Stop_Effect()
    {
        Invoke("Stop", Time_stop);
    }

    void Stop()
    {
        GetComponent<ParticleSystem>().Stop();
    }
}
