/*
 * On a mouse click, it pauses ad and switches the widget to its play state. It finds the bg, play
 * and pause objects through the name pattern "sound_box_{num}_", clears the sound_assistant_var
 * flag on bg, and then hides and disables the pause object while showing and enabling the play
 * one.
 */
using UnityEngine;

public class sound_btn_pause : MonoBehaviour {

	public AudioSource		ad;
	public int num;
	
	// Use this for initialization
	void Start () {
	 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown(){
		ad.Pause();
		// These lookups need objects with exactly these names.
		GameObject bg = GameObject.Find("sound_box_" + num.ToString() + "_bg");
		GameObject play_obj = GameObject.Find("sound_box_" + num.ToString() + "_play");
		GameObject pause_obj = GameObject.Find("sound_box_" + num.ToString() + "_pause");
		((sound_assistant_var)bg.GetComponent("sound_assistant_var")).play_flag = false;
		print("pause");
		((MeshRenderer)pause_obj.GetComponent(typeof(MeshRenderer))).enabled = false;
		((MeshRenderer)play_obj.GetComponent(typeof(MeshRenderer))).enabled = true;
		((BoxCollider)pause_obj.GetComponent(typeof(BoxCollider))).enabled = false;
		((BoxCollider)play_obj.GetComponent(typeof(BoxCollider))).enabled = true;
	}
}
