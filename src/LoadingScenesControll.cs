/*
 * Waits 5 seconds of unscaled time, which keeps running while timeScale is 0, then loads
 * NextScenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScenesControll : MonoBehaviour
{
    public string NextScenes;

    float countTime = 5f;
    void OnEnable()
    {
        countTime = 5f;
    }

    void Update()
    {
        countTime -= Time.unscaledDeltaTime;

        if (countTime <= 0f)
        {
            // Pushed far out so Next isn't called again on the frames before the load.
            countTime = 150;
            Next();
        }
    }
    void Next()
    {
        // Game time runs again in the scene that opens.
        Time.timeScale = 1;
        Application.LoadLevel(NextScenes);
    }
}
