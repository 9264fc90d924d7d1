/*
 * Starts a three-second iTween move of pct_cube to x 100, then destroys pct_cube within the same
 * Start call.
 */
using UnityEngine;

public class destroyANDitween : MonoBehaviour {
	
	public GameObject pct_cube;
	
	void Start () {
		iTween.MoveTo(pct_cube, iTween.Hash("x",100, "delay" ,0, "time" ,3));
		
		Destroy(pct_cube);
		
	}
	
	void MovingFinished()
	{
		
		Destroy(pct_cube);
		
	}
	
	void Update () {
	
	}
}
