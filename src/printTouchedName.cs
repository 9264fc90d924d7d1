/*
 * Prints the name of the object under each finished touch. It uses EasyTouch events, attached
 * while enabled and detached on disable and on destroy; its start and down handlers do nothing.
 */
using UnityEngine;

public class printTouchedName : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	
	void OnEnable ()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	
	void OnDisable ()
	{
		UnsubscribeEvent();
	}
	
	void OnDestroy()
	{
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}
	
	public void On_TouchStart(Gesture gesture){
	}

	public void On_TouchDown(Gesture gesture){
	}
	
	public void On_TouchUp(Gesture gesture){ 
		// pickObject is null when the touch hits no collider; such a touch prints nothing.
		if(gesture.pickObject != null)
			print("*******  "+gesture.pickObject.name);
	}
}
