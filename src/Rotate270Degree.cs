using UnityEngine;

public class Rotate270Degree : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		// Applied once, on top of the rotation already set in the scene.
		transform.Rotate(270, 0, 0);
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}
