using UnityEngine;

public class anhLam : MonoBehaviour {
	public GameObject _Start;

	public GameObject _End;

	public bool run;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves 2 units per second toward _End.
		transform.position =Vector3.MoveTowards(transform.position,_End.transform.position,2f*Time.deltaTime);
		
			// Only x is compared; on reaching _End it jumps back to _Start and repeats.
			if(Mathf.Approximately(transform.position.x,_End.transform.position.x))
			{
				transform.position = _Start.transform.position;
			}
		

	}
}
