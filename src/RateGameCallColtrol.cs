using UnityEngine;

public class RateGameCallColtrol : MonoBehaviour {
	public GameObject hc,vc;

	public static RateGameCallColtrol Instance;
	void Awake () {
		// Persists across scenes; Instance points at the last one to wake.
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
