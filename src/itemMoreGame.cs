/*
 * Resets the animator to idle at start, then plays rung once after a random delay of 0.8 to 2
 * seconds.
 */
using UnityEngine;

public class itemMoreGame : MonoBehaviour
{
    public Animator _ani;
    void Start()
    {
        rung();
    }

    private void rung()
    {
        _ani.Play("idle", 0, 0f);
        Invoke("callrung", Random.Range(0.8f, 2f));
    }
    private void callrung()
    {
        _ani.Play("rung", 0, 0f);
    }
}
