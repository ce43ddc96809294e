using UnityEngine;

public class RateGameCallColtrol : MonoBehaviour {
	public GameObject hc,vc;

	public static RateGameCallColtrol Instance;
	void Awake () {
		// Persists across scenes in one copy, the last one to wake, which Instance points at.
		if (Instance != null) Destroy(Instance.gameObject);
		DontDestroyOnLoad(gameObject);
		Instance = this;
	}
	
	public void CallRate(int index)
	{
		// 1 spawns hc; any other value spawns vc.
		if(index==1)
		{
			Instantiate(hc);
		}else
			Instantiate(vc);
	}
}
