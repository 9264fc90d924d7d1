/*
 * Draws a timebar for one AudioSource along the bottom of the screen with OnGUI. It shows a
 * background strip, a track line, a hand at the current playback position, and a play or pause
 * icon in the square at the left. A touch that starts on that square toggles playback. A touch
 * released over the track seeks the clip and moves the hand there with an iTween tween. While that
 * tween runs, is_moving stops OnGUI from overwriting hand_x. EasyTouch handlers are added in
 * OnEnable and removed on disable or destroy.
 */
using UnityEngine;

public class GUITimebarController : MonoBehaviour {

	
	
	Texture2D play_texture;
	Texture2D pause_texture;
	Texture2D bg_texture;
	
	Texture2D hand_texture;
	Texture2D line_texture;

	public AudioSource ad;
	public bool play_flag;
	
	bool is_moving;

	int hand_x;	
	/// <summary>
	/// bg_height is both the strip height and the side of the button square, so touch x below it
	/// belongs to the button.
	/// </summary>
	int bg_height = 80;
	int line_height = 7;
	int hand_height = 35;
	
	/// <summary>
	/// rDive_Width is the right margin that the track and the hand stay out of.
	/// </summary>
	int rDive_Width = 30;
	// Use this for initialization
	void Start () {
	
		play_texture = Resources.Load("Images/play") as Texture2D;
		pause_texture = Resources.Load("Images/pause") as Texture2D;
		bg_texture = Resources.Load("Images/bg_sound") as Texture2D;
		
		hand_texture = Resources.Load("Images/hand_sound") as Texture2D;
		line_texture = Resources.Load("Images/line_sound") as Texture2D;

	}
	
	void OnGUI(){
	
		
		GUI.DrawTexture(new Rect(0, Screen.height - bg_height, Screen.width, bg_height), bg_texture);
		GUI.DrawTexture(new Rect(0, Screen.height - bg_height / 2 - line_height / 2, Screen.width - rDive_Width, line_height), line_texture);
		
		if(ad!=null){
			if(!is_moving)
				hand_x = (int)(((ad.time) / ad.clip.length) * (Screen.width - bg_height - rDive_Width - hand_height) + bg_height);
			GUI.DrawTexture(new Rect(hand_x, Screen.height - bg_height / 2 - hand_height / 2, hand_height, hand_height), hand_texture);
		}
		if(!play_flag){
			GUI.DrawTexture(new Rect(0, Screen.height - bg_height, bg_height, bg_height), play_texture);
		} else{  
			GUI.DrawTexture(new Rect(0, Screen.height - bg_height, bg_height, bg_height), pause_texture);
		}


	}
	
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
		
		
		// Touch y is tested against bg_height, so here it counts up from the bottom, matching the
		// strip that GUI draws at Screen.height - bg_height.
		if(gesture.touchCount==1 && gesture.position.x<bg_height && gesture.position.y < bg_height){
			if(play_flag){
				play_flag = false;
				// Pause keeps the playback position, so the Play below resumes from the same
				// point.
				ad.Pause();
			}else{
				play_flag = true;
				ad.Play();
			}
		}
		
	}
	
	// Touch down event
	public void On_TouchDown(Gesture gesture){
  
	}
	
	// Touch up event
	public void On_TouchUp(Gesture gesture){
		
		// A new seek is ignored while the hand is still tweening, and touches on the button or the
		// right margin are excluded.
		if(!is_moving && gesture.touchCount==1 && gesture.position.y<bg_height && gesture.position.x > bg_height && gesture.position.x < Screen.width - rDive_Width - hand_height){
			is_moving = true;
			// This reverses the hand mapping. With a width of 1000, a touch at x = 507 gives 427 /
			// 855, about half the clip length.
			ad.time = (ad.clip.length) * ((gesture.position.x - bg_height) / (Screen.width - rDive_Width - hand_height - bg_height));
			// The tween runs over 0.5 s from the current hand_x to the touch x. It calls
			// tweenOnUpdateCallBack on every step and MovingFinished at the end, both on this
			// object.
			iTween.ValueTo(gameObject, iTween.Hash("from", hand_x, "to", gesture.position.x, "time", 0.5, "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "MovingFinished", "oncompletetarget", gameObject));
		
		}
		
	}

	void tweenOnUpdateCallBack(int newValue){
		// OnGUI draws this tweened value as long as is_moving is set.
		hand_x = newValue;
	}
	void MovingFinished(){
		// Clearing the flag hands the hand back to playback time and allows the next seek.
		is_moving = false;
	}
	
}
