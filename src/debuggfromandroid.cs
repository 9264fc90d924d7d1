/*
 * Logs one fixed message to the Unity console when the scene starts.
 */
using UnityEngine;

public class debuggfromandroid : MonoBehaviour {

	void Start () {
		Debug.Log("here on android");
	}
	
	void Update () {
	
	}
}
