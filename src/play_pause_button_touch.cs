/*
 * Play/pause button driven by EasyTouch, attached to a sound_box button. On touch up over its own
 * object it plays or pauses ad, flips play_flag, and swaps the texture of play_pause_gameObject to
 * show the other action. play_flag must start out matching whether the source is playing;
 * sound_box sets it from the autoplay flag and also gives this instance to timebar_collider_touch.
 */
using UnityEngine;

public class play_pause_button_touch : MonoBehaviour {
	
	public AudioSource		ad;
	public Texture2D play_texture;
	public Texture2D pause_texture;
	public GameObject play_pause_gameObject;
	public GameObject hand_gameObject;
	public bool play_flag;

	void OnEnable(){
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
		
	}
	
	void OnDisable(){
		UnsubscribeEvent();
	}
	
	void OnDestroy(){
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent(){
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
		
	}
	
	// Touch Start event
	public void On_TouchStart(Gesture gesture){
	}
	
	// Touch down event
	public void On_TouchDown(Gesture gesture){
	}
	
	// Touch up event
	public void On_TouchUp(Gesture gesture){
		// Every instance receives every touch, so only the one whose object was picked reacts.
		if(gesture.pickObject==gameObject){
			if(!play_flag){
				ad.Play();
				// While the source plays, the button shows the pause icon, and the reverse when
				// paused.
				play_pause_gameObject.renderer.material.mainTexture = pause_texture;
				
				play_flag = true;
			}else{
				ad.Pause();
				play_pause_gameObject.renderer.material.mainTexture = play_texture;
				
				play_flag = false;
			}
		}
	}
	// Use this for initialization
	void Start () {
	  
	}
	
	// Update is called once per frame
	void Update () {

	}
}
