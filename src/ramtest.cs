using UnityEngine;

public class ramtest : MonoBehaviour {
	
	GameObject ddf;
	
	void Start () {
		
		for (int i=0; i<10; i++) {
			// Each pass adds an empty GameObject to the scene. ddf holds only the last one, and
			// the other nine stay in the scene.
			ddf=new GameObject();
		}
	}
	
	void Update () {
		
	}
}
