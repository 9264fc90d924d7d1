/*
 * Calls Application.OpenURL once, when the scene starts.
 */
using UnityEngine;

public class oprnurl : MonoBehaviour {

	void Start () {
		Application.OpenURL(string.Empty);
	}
	
	void Update () {
	
	}
}
