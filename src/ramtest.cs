using UnityEngine;

public class ramtest : MonoBehaviour {
	
	GameObject new_object;
	
	void Start () {
		
		for (int i=0; i<10; i++) {
			// Each pass adds an empty GameObject to the scene. new_object holds only the last one, and
			// the other nine stay in the scene.
			new_object=new GameObject();
		}
	}
	
	void Update () {
		
	}
}
