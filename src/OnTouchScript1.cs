/*
 * Runs one three-panel slideshow, driven by EasyTouch events and iTween moves, with timed
 * autoplay, tap to pause or resume, and swipe to slide. Start finds the panels by name and starts
 * the wait coroutine, which calls GoNext or GoPrev in the current direction; each slide starts the
 * next wait while autoplay is on. The touch handlers drag the panels with the finger, then on
 * release either toggle autoplay or slide in the swipe direction. When a slide's tweens finish, a
 * MovingFinished handler reorders tmp_obj and loads the coming image onto a side panel.
 */
using UnityEngine;
using System.Collections;

public class OnTouchScript1 : MonoBehaviour {
	/// <summary>
	/// Slot 0 is the left panel, 1 the center and 2 the right; the MovingFinished handlers rotate
	/// the slots so this layout holds again after every slide.
	/// </summary>
	private GameObject[] tmp_obj = new GameObject[3];
	public int gallery_size = 6; 

    public int num;
	/// <summary>
	/// Tween duration of one slide; _wait_time is the autoplay pause between slides.
	/// </summary>
	private float _time = 0.5f;
    private float _wait_time = 3f;
    private bool rotating = true;
    /// <summary>
    /// Autoplay state saved at touch start and restored on release, so holding a finger down pauses
    /// autoplay only while it is down.
    /// </summary>
    private bool prev_rotating = true;
    iTween.EaseType _ease = iTween.EaseType.easeOutQuad;
    /// <summary>
    /// Direction of the last slide, "next" or "prev"; autoplay and resuming keep going this way.
    /// </summary>
    string status = "next";
    
    Ray ray;
    RaycastHit hit;
	TextMesh textMesh;
    float start_x;
	float prev_x;
	float prev_y;
	float delta_x;
	float delta_x_for_up;
	float touch_width;
	float t1 = 0.0f, t2 = 0.0f;
	Vector3 deltaPosition;
	Vector3 v;
    /// <summary>
    /// Set by GoNext/GoPrev and cleared by the tween callbacks; while set, drags and taps do
    /// nothing and the first callback of a slide skips reordering.
    /// </summary>
    bool is_moving = false;
    bool touched_listener = false;
    /// <summary>
    /// Set once the finger has moved the panels, so On_TouchUp can tell a swipe from a tap.
    /// </summary>
    bool move_finger = false;
	/// <summary>
	/// Index into _texture of the image on the center panel, wrapping between 0 and gallery_size-1.
	/// </summary>
	public int current_index;
	
	public Texture2D[] _texture = new Texture2D[6];
	
	/// <summary>
	/// Center x and panel width in world units: the drag zone is SlideShow_x ± SlideShow_w/2, and
	/// the side panels rest one width either side.
	/// </summary>
	public float SlideShow_x; // slideshow position
	public float SlideShow_w = 40;
    
    void OnEnable () {
        EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
        EasyTouch.On_Drag += On_Drag;
        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_DragEnd += On_DragEnd;
    }
	
	void OnDisable()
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
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_DragEnd -= On_DragEnd;
    }
	
	public void On_TouchStart (Gesture gesture) {
        if( gesture.pickObject == gameObject ){
			prev_rotating = rotating;
			move_finger = false;
			touched_listener = true;
			// Casts from the camera through finger 0's screen point, up to 5000 units, to get a
			// world x that later drag steps are measured from.
			ray = Camera.main.ScreenPointToRay(new Vector3(EasyTouch.GetFingerPosition(0).x,EasyTouch.GetFingerPosition(0).y,0));	
			if (Physics.Raycast (ray, out hit, 5000)){
				start_x = hit.point.x;
        		prev_x = hit.point.x;
				prev_y = hit.point.y;
			}
		}
	}
	
	public void On_TouchDown (Gesture gesture) {
        if( gesture.pickObject == gameObject ){
			// Clearing rotating on every held frame makes a pending wait coroutine skip its slide.
			rotating = false;
			touched_listener = true;
        	ray = Camera.main.ScreenPointToRay(new Vector3(EasyTouch.GetFingerPosition(0).x,EasyTouch.GetFingerPosition(0).y,0));	
			if (Physics.Raycast (ray, out hit, 5000)){
				// delta_x_for_up updates only when x changed, so a final frame that is still does
				// not wipe out the swipe direction used on release.
				if(hit.point.x != prev_x){
					delta_x_for_up = hit.point.x - prev_x;
				}
				delta_x = hit.point.x - prev_x;
				prev_x = hit.point.x;
				prev_y = hit.point.y;
			}
			// This block and the next shift all three panels by the same x step, for either sign;
			// e.g. with SlideShow_x 0 and width 40, a hit moving from x 12 to 15 shifts each panel
			// by 3.
			if(delta_x > 0 && !is_moving){
				if(SlideShow_x - SlideShow_w/2 < hit.point.x){
					if(hit.point.x < SlideShow_x + SlideShow_w/2){	
						move_finger = true;
						v = tmp_obj[0].transform.position;
						tmp_obj[0].transform.position = new Vector3(v.x+delta_x,v.y,v.z);
						v = tmp_obj[1].transform.position;
						tmp_obj[1].transform.position = new Vector3(v.x+delta_x,v.y,v.z);
						v = tmp_obj[2].transform.position;
						tmp_obj[2].transform.position = new Vector3(v.x+delta_x,v.y,v.z);
					}
				}
			}
			if(delta_x < 0 && !is_moving){
				if(SlideShow_x - SlideShow_w/2 < hit.point.x){
					if(hit.point.x < SlideShow_x + SlideShow_w/2){	
						move_finger = true;
						v = tmp_obj[0].transform.position;
						tmp_obj[0].transform.position = new Vector3(v.x+delta_x,v.y,v.z);
						v = tmp_obj[1].transform.position;
						tmp_obj[1].transform.position = new Vector3(v.x+delta_x,v.y,v.z);
						v = tmp_obj[2].transform.position;
						tmp_obj[2].transform.position = new Vector3(v.x+delta_x,v.y,v.z);
					}
				}
			}
		}
    }
	
	public void On_TouchUp (Gesture gesture ) {
		// Only a touch released on this slideshow counts. A tap, with no drag and no animation
		// running, toggles play/pause; resuming moves on straight away in the last direction.
		if( gesture.pickObject != gameObject ) return;
		rotating = prev_rotating;
		if(!move_finger && !is_moving){
			rotating = !rotating;
	        if (rotating && status == "next"){
	            GoNext();
			}
			if (rotating && status == "prev"){
	           	GoPrev();
			}
		   	print(rotating);
		}
		// After a drag, the sign of the last nonzero step picks the slide: rightward calls GoNext,
		// which moves panels right; leftward calls GoPrev.
		if(move_finger && touched_listener && !is_moving){
			if(delta_x_for_up>0){
				GoNext();
			}
			if(delta_x_for_up<0){
				GoPrev();
			}
			touched_listener = false;
		}
	}
    
    /// <summary>
    /// Slides right: the left panel tweens to center and the center one to the right, each from
    /// wherever a drag left it, while the right panel jumps to the left slot.
    /// </summary>
    void GoNext(){
        StopAllCoroutines();
        status = "next";
        is_moving = true;
		
		
		iTween.MoveTo(tmp_obj[0],iTween.Hash("x", SlideShow_x, "time", _time, "easetype", _ease,"oncomplete","MovingFinished1","oncompletetarget",gameObject));
		iTween.MoveTo(tmp_obj[1],iTween.Hash("x", SlideShow_x + SlideShow_w , "time", _time, "easetype", _ease,"oncomplete","MovingFinished11","oncompletetarget",gameObject));	

		v = tmp_obj[2].transform.position;
		tmp_obj[2].transform.position = new Vector3(SlideShow_x - SlideShow_w,v.y,v.z);         
		// Clearing coroutines before restarting wait leaves at most one autoplay timer, and it
		// only starts while autoplay is on.
		StopAllCoroutines();
        if (rotating) StartCoroutine(wait());
    }
    /// <summary>
    /// Mirror of GoNext: center tweens left, right tweens to center, and the left panel jumps to
    /// the right slot.
    /// </summary>
    void GoPrev(){
        StopAllCoroutines();
        status = "prev";
        is_moving = true;
		
		
		iTween.MoveTo(tmp_obj[1],iTween.Hash("x", SlideShow_x - SlideShow_w, "time", _time, "easetype", _ease,"oncomplete","MovingFinished2","oncompletetarget",gameObject));
		iTween.MoveTo(tmp_obj[2],iTween.Hash("x", SlideShow_x , "time", _time, "easetype", _ease,"oncomplete","MovingFinished22","oncompletetarget",gameObject));
		
		v = tmp_obj[0].transform.position;
		tmp_obj[0].transform.position = new Vector3(SlideShow_x + SlideShow_w,v.y,v.z);         
		StopAllCoroutines();
        if (rotating) StartCoroutine(wait());
    }
	
	/// <summary>
	/// Both GoNext tweens have the same duration and call this or MovingFinished11. The first to
	/// finish sees is_moving still true and only clears it; the second reorders the slots once.
	/// </summary>
	void MovingFinished1(){
		if(!is_moving){
	        GameObject tmp = tmp_obj[1];
	        tmp_obj[1] = tmp_obj[0];
	        tmp_obj[0] = tmp_obj[2];
	        tmp_obj[2] = tmp;
			current_index++;
			// Loads the image after current_index onto the new left panel, wrapping: with
			// gallery_size 6, reaching 5 loads texture 0, and reaching 6 resets to 0 and loads
			// texture 1.
			if(current_index == gallery_size-1){
				tmp_obj[0].renderer.material.mainTexture = _texture[0];
			}
			else if(current_index == gallery_size){
				current_index = 0;
				tmp_obj[0].renderer.material.mainTexture = _texture[current_index+1];
			}
			else{
				tmp_obj[0].renderer.material.mainTexture = _texture[current_index+1];
			}
		}
		is_moving = false;
	}
	/// <summary>
	/// Callback of the second GoNext tween, with the same body; whichever of the pair runs last
	/// reorders.
	/// </summary>
	void MovingFinished11(){
		if(!is_moving){
	        GameObject tmp = tmp_obj[1];
	        tmp_obj[1] = tmp_obj[0];
	        tmp_obj[0] = tmp_obj[2];
	        tmp_obj[2] = tmp;
			current_index++;
			if(current_index == gallery_size-1){
				tmp_obj[0].renderer.material.mainTexture = _texture[0];
			}
			else if(current_index == gallery_size){
				current_index = 0;
				tmp_obj[0].renderer.material.mainTexture = _texture[current_index+1];
			}
			else{
				tmp_obj[0].renderer.material.mainTexture = _texture[current_index+1];
			}
		}
		is_moving = false;
	}
	/// <summary>
	/// Second-to-finish GoPrev callback: rotates the slots the other way and loads the image before
	/// current_index onto the new right panel; with gallery_size 6, reaching 0 loads texture 5, and
	/// reaching -1 becomes 5 and loads texture 4.
	/// </summary>
	void MovingFinished2(){
		if(!is_moving){
	        GameObject tmp = tmp_obj[1];
	        tmp_obj[1] = tmp_obj[2];
	        tmp_obj[2] = tmp_obj[0];
	        tmp_obj[0] = tmp;
			current_index--;
			if(current_index == 0){
				tmp_obj[2].renderer.material.mainTexture = _texture[gallery_size-1];
			}
			else if(current_index == -1){
				current_index = gallery_size-1;
				tmp_obj[2].renderer.material.mainTexture = _texture[current_index-1];
			}
			else{
				tmp_obj[2].renderer.material.mainTexture = _texture[current_index-1];
			}
		}
		is_moving = false;
	}
	
	/// <summary>
	/// Partner callback of MovingFinished2 for the other GoPrev tween.
	/// </summary>
	void MovingFinished22(){
		if(!is_moving){
	        GameObject tmp = tmp_obj[1];
	        tmp_obj[1] = tmp_obj[2];
	        tmp_obj[2] = tmp_obj[0];
	        tmp_obj[0] = tmp;
			current_index--;
			if(current_index == 0){
				tmp_obj[2].renderer.material.mainTexture = _texture[gallery_size-1];
			}
			else if(current_index == -1){
				current_index = gallery_size-1;
				tmp_obj[2].renderer.material.mainTexture = _texture[current_index-1];
			}
			else{
				tmp_obj[2].renderer.material.mainTexture = _texture[current_index-1];
			}
		}
		is_moving = false;
	}
	
	void On_DragStart (Gesture gesture) {
	}
	
	void On_Drag (Gesture gesture) {
	}
	
	void On_DragEnd (Gesture gesture) {
	}
    
    /// <summary>
    /// Autoplay timer: after _wait_time seconds it slides in the status direction unless paused or
    /// mid-slide, and that slide starts the next timer.
    /// </summary>
    IEnumerator wait(){
        yield return new WaitForSeconds(_wait_time);
        if(rotating){
            if (status == "next" && !is_moving ){
                GoNext();
			}
            if (status == "prev" && !is_moving){
               	GoPrev();
			}
        }
    }	
	
	/// <summary>
	/// num is assigned right after AddComponent, and Start runs later, so these name lookups see
	/// the builder's num.
	/// </summary>
	void Start () {
		tmp_obj[0] = GameObject.Find("SlideShow_"+num+"_prev");
		tmp_obj[1] = GameObject.Find("SlideShow_"+num+"_current");
		tmp_obj[2] = GameObject.Find("SlideShow_"+num+"_next");
		EasyTouch.SetStationnaryTolerance(0);
        EasyTouch.SetEnableAutoSelect (true);
		StartCoroutine(wait());
	}
	
	void Update () {
	}


}
