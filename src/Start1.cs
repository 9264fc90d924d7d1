/*
 * Shows the app's temporary cache folder path in a GUIText, framed by console markers.
 */
using UnityEngine;

public class Start1 : MonoBehaviour {
	public GUIText gui;
	void Start(){
		print("====");
		print("====");
		print("====");
		gui.text = Application.temporaryCachePath;
		print("====");
		print("====");
		print("====");
	}
	
	void Update(){
	}
}
