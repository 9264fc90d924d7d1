/*
 * Runs a two-slide carousel drawn with Unity's immediate GUI. goNext and goPrev pick the incoming
 * and outgoing slide indices and start a one-second iTween value tween. The tween's updates set
 * x_new, and OnGUI draws both slides offset by it each frame. Completion clears is_moving, which
 * both move methods check, so only one move runs at a time. Moves come from the side buttons, from
 * one-finger EasyTouch drags, and, while rotating is on, from a wait coroutine that repeats the
 * last direction. ResizeGUI maps rectangles in 1280×800 design units to the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CFX_Touch : MonoBehaviour {
	
	public Texture2D main_bg;
	public Texture2D slideshow_bg;
	public Texture2D play_btn;
	public Texture2D Home;
	/// <summary>
	/// Slide indices wrap over this array's length in both directions. OnGUI indexes it directly,
	/// and after Start next_slide is 1, so it needs at least two entries.
	/// </summary>
	public Texture2D[] SlideArray;
	
	int current_slide;//id of current slide
	int next_slide;//next gallery
	int prev_side;//the last gallery
	int my_slide;//close gallery

	string Moving_status;//movement
	bool is_moving;
	/// <summary>
	/// x_new runs from 0 to 1600 or -1600 during a move. OnGUI draws the incoming slide at x_old -
	/// x_new, so it ends at 1600-1600=0 going forward and at -1601+1600=-1 going back.
	/// </summary>
	int x_new;//new x to set for gallery
	int x_old;//the last x

	/// <summary>
	/// Starts on, so the move made by Start already schedules the first automatic advance.
	/// </summary>
	bool rotating=true;//rotation
	int player_time = 2;
	
	/// <summary>
	/// iTween runs the value tweens on this object, but sends their update and completion calls to
	/// this component's gameObject.
	/// </summary>
	public GameObject MyGui;
	bool is_first_time=true;//first time
	int stayTime=2;
	
	int i;
	int z;
	private bool newPivot;
	private Vector3 deltaPosition;
	


	// Use this for initialization
	void Start ()
	{
		// The first goNext keeps these two indices because is_first_time skips the increment, so
		// slide 1 slides in over slide 0.
		current_slide=0;
		next_slide=1;
		Moving_status="next";
		goNext();
	}

	// Called when the script is enabled
	void OnEnable()
	{
		// Handlers stay attached only while enabled. OnDisable and OnDestroy both remove them, and
		// removing a handler that is not attached does nothing.
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_Cancel += On_Cancel;
		EasyTouch.On_Cancel2Fingers += On_Cancel2Fingers;
		
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	
	void OnDisable()
	{
		UnsubscribeEvent();
	}
	
	void OnDestroy()
	{
		UnsubscribeEvent();
	}
	
	// Unsubscribe function
	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_Cancel -= On_Cancel;
		EasyTouch.On_Cancel2Fingers -= On_Cancel2Fingers;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}
	
	// On cancel 2 fingers
	private void On_Cancel2Fingers(Gesture gesture)
	{
		// A cancel with fingers still down makes the next one-finger touch down pick a new pivot.
		if (gesture.touchCount > 0) {
			newPivot = true;
		}
	}
	
	// On cancel 
	private void On_Cancel(Gesture gesture)
	{
		if (gesture.touchCount > 0) {
			newPivot = true;
		}
	}
	
	// On touch start
	private void On_TouchStart(Gesture gesture)
	{
	}
	
	// On touch is up
	private void On_TouchUp(Gesture gesture)
	{
	}
	
	// On touch down
	private void On_TouchDown(Gesture gesture)
	{
		if (gesture.touchCount == 1) {
			var pos = gesture.GetTouchToWordlPoint(1);
			// The first touch down after a cancel stores the offset from this object to the touch
			// point and clears the flag.
			if (this.newPivot) {
				this.deltaPosition = pos - transform.position;
				this.newPivot = false;
			}
			// deltaPosition is replaced by this frame's finger movement times deltaTime times 8.
			// Only the sign of its x picks the direction: a rightward drag is positive and calls
			// goNext.
			deltaPosition = Time.deltaTime * gesture.deltaPosition*8;
			
			if(deltaPosition.x > 0 && !is_moving )
			{
					goNext();
			}
			if(deltaPosition.x < 0 && !is_moving )
			{
					goPrev();
			}
		}
	}

	void OnGUI ()
	{
		
		// Rects inside the group are relative to the 1000×600 centred group, so "tl" here means
		// the group's corner.
		GUI.BeginGroup(ResizeGUI(new Rect(0,0,1000,600), "cc"));
		// The !is_moving test runs after GUI.Button, so the strip is always drawn. The left 100
		// units step back and the right strip at 900 steps forward.
		if( GUI.Button(ResizeGUI( new Rect(0, 0, 100, 600 ), "tl" ), "perv") && !is_moving)
		{
			goPrev();
		}
		if( GUI.Button(ResizeGUI( new Rect(900, 0, 100, 600 ), "tl" ), "next") && !is_moving)
		{
			goNext();
		}
		GUI.EndGroup();
		
		// Play toggles auto-rotation. StopAllCoroutines cancels any pending wait, so turning
		// rotation off stops the next advance, and turning it on starts one right away (or a new
		// wait, while a slide is still moving).
		if( GUI.Button(ResizeGUI( new Rect(0, -670, 140, 100 ), "cc" ), "play" ))
		{
			rotating=!rotating;
			StopAllCoroutines();
			if(rotating==true  && !is_moving)
			{
				goNext();
			}
			else if(rotating)
			{
				StartCoroutine(wait());
			}
		}
		
		// GUI draws in call order, so the backgrounds lie beneath the slides and slideshow_bg lies
		// over them as a frame.
		GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 1024, 1024),"lc"), main_bg);
		GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 1024, 1024),"rc"), main_bg);
		
		
		
		if(Moving_status=="next")
		{
			// With "cc" anchoring, half the x offset is subtracted. At x_new 0 the incoming slide
			// is 800 design units off centre and the outgoing one sits at 1; at 1600 they are at 0
			// and -1599.
			GUI.DrawTexture(ResizeGUI(new Rect(x_old-x_new, 0, 800, 600),"cc"), SlideArray[next_slide]);
			GUI.DrawTexture(ResizeGUI(new Rect(1-x_new, 0, 800, 600),"cc"), SlideArray[current_slide]);
		}
		
		if(Moving_status=="prev")
		{
			// Mirrors the "next" layout: the incoming next_slide goes from -1601 to -1 and the
			// outgoing my_slide goes from -1 to 1599.
			GUI.DrawTexture(ResizeGUI(new Rect(x_old-x_new, 0, 800, 600),"cc"), SlideArray[next_slide]);
			GUI.DrawTexture(ResizeGUI(new Rect(-1-x_new, 0, 800, 600),"cc"), SlideArray[my_slide]);
		}
		
		GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 899, 800),"cc"), slideshow_bg);
		
		if(!rotating)
		{
			GUI.DrawTexture(ResizeGUI(new Rect(-5, -675, 30, 30),"cc"), play_btn);
		}
		
		
		if( GUI.Button(ResizeGUI( new Rect(0, 0, 100, 65 ), "rt" ), "Home" ))
		{
			// Loads the scene with build index 2.
			Application.LoadLevel(2);
		}
		GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 111, 83),"tr"), Home);
		
	}
			
	void goPrev()
	{
		if(!is_moving)
		{
			StopAllCoroutines();
			Moving_status="prev" ;
			is_moving=true;
			x_old=-1601;
			x_new=0;
			
			if(!is_first_time)
			{
				// The slide on screen becomes the outgoing my_slide, and both indices step back
				// with wrap. With 5 slides, current 0 and next 1 become my 1, current 4, next 0.
				// Outside the branch below, next_slide stays one ahead of current_slide.
				my_slide=next_slide;
				
				
				current_slide=current_slide-1;
				if(current_slide < 0)
				{
					current_slide=(SlideArray.Length-1);
				}
				
				next_slide=next_slide-1;
				if(next_slide < 0)
				{
					next_slide=(SlideArray.Length-1);
				}
			}
			else
			{
				
				// Slide 0 goes out and next_slide drops by two. From 1 it becomes -1, which wraps
				// to the last index.
				my_slide=0;
				next_slide=next_slide-2;
				if(next_slide < 0)
				{
					next_slide=(SlideArray.Length-1);
				}
				is_first_time=false;
			}
			
			iTween.ValueTo( MyGui, iTween.Hash("from", 0 ,"to",-1600, "time", 1,
			                                   "onupdatetarget", gameObject, 
			                                   "onupdate", "tweenOnUpdateCallBack", 
			                                   "oncomplete", "MovingFinished", 
			                                   "oncompletetarget" ,gameObject,
				                               "easetype", iTween.EaseType.easeInOutQuint)
			               );
			
			// The wait starts together with the one-second tween, so the next automatic move comes
			// three seconds after this one starts.
			StopAllCoroutines();
			if(rotating)
			{
				StartCoroutine(wait());
			}
		}
	}

	void goNext()
	{
		if(!is_moving)
		{
			StopAllCoroutines();
			Moving_status="next";
			is_moving=true;
			x_old=1600;
			x_new=0;
			// Both indices step forward with wrap. With 5 slides, current 4 and next 0 become 0
			// and 1.
			if(!is_first_time)
			{
				current_slide=current_slide+1;
				if(current_slide > (SlideArray.Length-1))
				{
					current_slide=0;
				}
				
				next_slide=next_slide+1;
				if(next_slide > (SlideArray.Length-1))
				{
					next_slide=0;
				}
			}
			else
			{
				is_first_time=false;
			}
			
			iTween.ValueTo( MyGui, iTween.Hash("from", 0 ,"to",1600, "time", 1,
			                                   "onupdatetarget", gameObject, 
			                                   "onupdate", "tweenOnUpdateCallBack", 
			                                   "oncomplete", "MovingFinished", 
			                                   "oncompletetarget" ,gameObject,
				                               "easetype", iTween.EaseType.easeOutQuad)
			               );
			
			StopAllCoroutines();
			if(rotating)
			{
				StartCoroutine(wait());
			}
		}
	}
	
	/// <summary>
	/// Repeats the last direction. If a move is still running when the three seconds end, it does
	/// nothing and schedules no further wait.
	/// </summary>
	IEnumerator wait() 
	{
		yield return new WaitForSeconds(3);
		if(Moving_status=="next"  && !is_moving)
		{
			goNext();
		}
		
		if(Moving_status=="prev"  && !is_moving)
		{
			goPrev();
		}
	}
	
	
	
	/// <summary>
	/// x_new feeds the slide offsets that OnGUI draws on the next frame.
	/// </summary>
	void tweenOnUpdateCallBack(int newValue) 
	{
		is_moving=true;
		x_new=newValue;
		
		
	}
	
	
	/// <summary>
	/// From here the buttons, drags and wait can start a move again.
	/// </summary>
	void MovingFinished()
	{
		is_moving=false;
	}
	
	
	
	
	
	
	//Generic Resizer for GUI
	static public Rect ResizeGUI(Rect _rect, string _type)
	{
		
		float _rect_W ;
		float _rect_H ;
		float _rect_X ;
		float _rect_Y;		

		// Portrait or square screens scale by width/1280, landscape screens by height/800. A
		// 1600×1000 screen gives 1.25.
		int GUI_W= 1280;
		int GUI_H= 800;
		
		Rect _newRect= new Rect(0,0,0,0);
		
		
		//get gui pos and size
		if(Screen.width <=Screen.height)
		{
			_rect_W=(Screen.width*_rect.width)/GUI_W;
			_rect_H=(Screen.width*_rect.height)/GUI_W;
			_rect_X=(Screen.width*_rect.x)/GUI_W;
			_rect_Y=(Screen.width*_rect.y)/GUI_W;

		}
		else
		{
			_rect_W=(Screen.height*_rect.width)/GUI_H;
			_rect_H=(Screen.height*_rect.height)/GUI_H;
			_rect_X=(Screen.height*_rect.x)/GUI_H;
			_rect_Y=(Screen.height*_rect.y)/GUI_H;

		}
		
		if(_type=="lt" || _type=="tl")  //=== TOP LEFT ===
		{
			_newRect= new Rect( 0 + _rect_X , 0 + _rect_Y  , _rect_W, _rect_H );
		}
		else if(_type=="lb" || _type=="bl")  //=== BOTTOM LEFT ===
		{	
			_newRect= new Rect( 0  + _rect_X, (Screen.height) - _rect_Y - _rect_H  , _rect_W, _rect_H );
		}       
		else if(_type=="rt" || _type=="tr") //=== Top Right ===
		{
			_newRect= new Rect( (Screen.width) - _rect_X - _rect_W, 0 + _rect_Y  , _rect_W, _rect_H );
		}
		else if(_type=="rb" || _type=="br") //=== BOTTOM Right ===
		{
			_newRect= new Rect( (Screen.width) - _rect_X - _rect_W, (Screen.height) - _rect_Y - _rect_H  , _rect_W, _rect_H );
		}
		else if(_type=="cb" || _type=="bc") //=== Center Bottom ===
		{	
			_newRect= new Rect( (Screen.width/2) - (_rect_X/2) - (_rect_W/2) , (Screen.height) - _rect_Y - _rect_H  , _rect_W, _rect_H );
		}
		else if(_type=="cc") //=== Center Center ===
		{
			_newRect= new Rect( (Screen.width/2) - (_rect_X/2) - (_rect_W/2), (Screen.height/2) - (_rect_Y/2) - (_rect_H/2) , _rect_W, _rect_H );
		}        
		else if(_type=="ct" || _type=="tc") //=== Center Top ===
		{
			_newRect= new Rect( (Screen.width/2) - (_rect_X/2)  - (_rect_W/2)   , 0 + _rect_Y  , _rect_W, _rect_H );
		}
		else if(_type=="lc" || _type=="cl") //=== Left Center ===
		{
			_newRect= new Rect( 0 + _rect_X , (Screen.height/2) - (_rect_Y/2) - (_rect_H/2)     , _rect_W, _rect_H );
		}
		else if(_type=="rc" || _type=="cr") //=== Right Center ===
		{
			_newRect= new Rect( (Screen.width) - _rect_X - _rect_W, (Screen.height/2) - (_rect_Y/2) - (_rect_H/2) , _rect_W, _rect_H );
		}
		else if(_type=="free") //=== as is ===
		{
			_newRect= new Rect( _rect_X  , _rect_Y  , _rect_W, _rect_H );
		}
		
		// An anchor string not listed above returns a zero-size rect at the origin.
		return _newRect;
	}
	
}
