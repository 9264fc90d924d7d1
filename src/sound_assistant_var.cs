using UnityEngine;

public class sound_assistant_var : MonoBehaviour {

	/// <summary>
	/// Play state looked up on the "_bg" object by the play and pause buttons.
	/// </summary>
	public bool play_flag;
	// Use this for initialization
	void Start () {
	 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
