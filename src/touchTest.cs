/*
 * Subscribes to EasyTouch touch starts while enabled and logs each one, plus a second line when
 * this object was touched.
 */
using UnityEngine;

public class touchTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnEnable(){
		EasyTouch.On_TouchStart += On_TouchStart;
	}

	void OnDisable(){
		UnsubscribeEvent ();
	}

	void OnDestroy(){
		UnsubscribeEvent ();	
	}

	void UnsubscribeEvent(){
		EasyTouch.On_TouchStart -= On_TouchStart;
	}

	public void On_TouchStart(Gesture gesture){

		print (" 77777777777777777777777 in touch start");
		// Only touches whose picked object is this exact GameObject log the second line.
		if (gesture.pickObject == gameObject) {
			print (" 5555555555555555555555rt");
		}	
	}


}
