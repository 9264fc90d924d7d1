/*
 * Prints Unity's persistent data path once at start.
 */
using UnityEngine;

public class printapppersist : MonoBehaviour {

	void Start () {
		print(Application.persistentDataPath);
	}
	
	void Update () {
	
	}
}
