/*
 * Runs a touch-driven slide show on the invisible listener object it is attached to, using three
 * meshes that share one quad area. EasyTouch callbacks turn a tap into a pause or resume of
 * auto-advance, and a sideways drag into a single step forward or back. GoNext and GoPrev run an
 * iTween value from -0.5 to 0.5 or back. Each update moves the shared edge between two meshes and
 * their UVs, so one slide wipes over the other. When the tween completes, the mesh and object
 * slots are rotated, the texture of the next hidden slide is loaded, and the wait coroutine
 * schedules the next automatic step while rotating is on.
 */
using UnityEngine;
using System.Collections;
public class OnTouchScript : MonoBehaviour
{
	Ray ray;
	RaycastHit hit;
	TextMesh textMesh;
	private float start_x;
	private float prev_x;
	private float prev_y;
	private float delta_x;
	private float delta_x_for_up;
	private float touch_width;
	/// <summary>
	/// _time is the length in seconds of one slide change. _wait_time is the pause in seconds
	/// before the wait coroutine starts the next automatic change.
	/// </summary>
	private float _time = 1;
	private float _wait_time = 3;
	private float t1;
	private float t2;
	Vector3 deltaPosition;
	Vector3 v;
	bool is_moving = false;
	bool touched_listener = false;
	bool move_finger = false;
	/// <summary>
	/// rotating means auto-advance is on. prev_rotating keeps its value from touch start, so
	/// holding a finger down pauses the show and release restores it.
	/// </summary>
	bool rotating = true;
	bool prev_rotating = true;

	iTween.EaseType _ease = iTween.EaseType.easeOutQuad;
	
	public int num;
	public int gallery_size;
	public int current_index;
	public float SlideShow_x;
	public float SlideShow_w;

	/// <summary>
	/// These arrays are parallel slots: slot 1 is the fully shown slide, slot 0 is the one GoNext
	/// wipes in, and slot 2 is the one GoPrev wipes in. SlideShow fills them, and the
	/// MovingFinished methods rotate both arrays together.
	/// </summary>
	public Mesh[] _mesh = new Mesh[3];
	public Texture2D[] _texture = new Texture2D[6];
	public GameObject[] tmp_obj = new GameObject[3];

	private Vector3 p0 = new Vector3 ();
	private Vector3 p1 = new Vector3 ();
    private Vector3 p2 = new Vector3 ();
	private Vector3 p3 = new Vector3 ();
	private Vector2 uv0 = new Vector2 ();
	private Vector2 uv1 = new Vector2 ();
	private Vector2 uv2 = new Vector2 ();
	private Vector2 uv3 = new Vector2 ();
	/// <summary>
	/// Remembers the last direction, so both auto-advance and resuming after a tap continue the
	/// same way.
	/// </summary>
	private string status = "next";
	void OnEnable ()
	{
		//Subscribe to events 
		EasyTouch.On_TouchStart += new EasyTouch.TouchStartHandler (On_TouchStart);
		EasyTouch.On_TouchDown += new EasyTouch.TouchDownHandler (On_TouchDown);
		EasyTouch.On_TouchUp += new EasyTouch.TouchUpHandler (On_TouchUp);
	}

	void OnDisable ()
	{
		UnsubscribeEvent ();
	}

	void OnDestroy ()
	{
		UnsubscribeEvent ();
	}

	/// <summary>
	/// Removing a delegate that is not subscribed does nothing in C#, so running this from both
	/// OnDisable and OnDestroy is harmless.
	/// </summary>
	void UnsubscribeEvent ()
	{
		EasyTouch.On_TouchStart -= new EasyTouch.TouchStartHandler (On_TouchStart);
		EasyTouch.On_TouchDown -= new EasyTouch.TouchDownHandler (On_TouchDown);
		EasyTouch.On_TouchUp -= new EasyTouch.TouchUpHandler (On_TouchUp);
	}

	void Start ()
	{
		EasyTouch.SetStationnaryTolerance (0);
		// Every handler below acts only when gesture.pickObject is this object, so picking has to
		// stay enabled.
		EasyTouch.SetEnableAutoSelect (true);
	}

	public void On_TouchStart (Gesture gesture)
	{
		if (gesture.pickObject == gameObject) {
			prev_rotating = rotating;
			move_finger = false;
			touched_listener = true;
			// Casts from finger 0's screen position and stores the world hit x, which the drag
			// handler compares against to measure sideways motion.
			v = new Vector3 (EasyTouch.GetFingerPosition (0).x, EasyTouch.GetFingerPosition (0).y, 0f);
			ray = Camera.main.ScreenPointToRay (v);
			if (Physics.Raycast (ray, out hit, 5000f)) {
				start_x = hit.point.x; 
				prev_x = hit.point.x;
				prev_y = hit.point.y;
			}
		}
	}

	public void On_TouchDown (Gesture gesture)
	{
		if (gesture.pickObject == gameObject) {
			
			// Holding the finger down pauses auto-advance. On_TouchUp restores the value saved at
			// touch start.
			rotating = false;
			
			touched_listener = true;
			v = new Vector3 (EasyTouch.GetFingerPosition (0).x, EasyTouch.GetFingerPosition (0).y, 0f);
			ray = Camera.main.ScreenPointToRay (v);

			// If the ray misses, delta_x and hit keep the values from the last hit.
			if (Physics.Raycast (ray, out hit, 5000f)) {
				// delta_x_for_up is updated only when x changed. This keeps the last real
				// sideways motion when the finger stops before release.
				if (hit.point.x != prev_x) {
					delta_x_for_up = hit.point.x - prev_x;
				}
				
				delta_x = hit.point.x - prev_x;
				prev_x = hit.point.x;
				prev_y = hit.point.y;
			}
			
			// Motion in either direction marks the touch as a swipe, but only if no change is
			// running and the hit x lies inside SlideShow_x ± SlideShow_w/2. For example, with x 0
			// and w 2, the hit must fall strictly between -1 and 1.
			if (delta_x > 0) {
				if (!is_moving) {
					if (SlideShow_x - SlideShow_w / 2f < hit.point.x) {
						if (hit.point.x < SlideShow_x + SlideShow_w / 2f) {
							move_finger = true;
						}
					}
				}
			}
			if (delta_x < 0) {
				if (!is_moving) {
					if (SlideShow_x - SlideShow_w / 2f < hit.point.x) {
						if (hit.point.x < SlideShow_x + SlideShow_w / 2f) {
							move_finger = true;
						}
					}
				}
			}
		}
	}

	public void On_TouchUp (Gesture gesture)
	{
		if (gesture.pickObject == gameObject) {
			rotating = prev_rotating;
			print ("SlidShow On_TouchUp");
			

			// A tap with no swipe toggles auto-advance. If that turns it back on, the show moves
			// at once in the remembered direction.
			if (!move_finger && !is_moving) {
				rotating = !rotating;
				if (rotating && status == "next")
					GoNext ();
				if (rotating && status == "prev")
					GoPrev ();
				print (rotating);
			}
			
			// A swipe steps by the sign of the last real sideways movement: positive goes forward,
			// negative goes back, and zero does nothing.
			if (move_finger && touched_listener && !is_moving) {
				if (delta_x_for_up > 0)
					GoNext ();
				if (delta_x_for_up < 0)
					GoPrev ();
            
				touched_listener = false;
			}
		}
	}

	private void GoNext ()
	{
		// Cancels any pending wait so that two automatic steps can't overlap. A new timer starts
		// only if auto-advance is on.
		StopAllCoroutines ();
		
		status = "next";
		is_moving = true;
		// iTween calls the update and completion methods by name on this object. The value runs
		// from -0.5 to 0.5, the quad's left and right edges in local units.
		iTween.ValueTo (gameObject, iTween.Hash ("from", -0.5f, 
												"to", 0.5f, 
												"time", _time,   
												"onupdatetarget", gameObject,                          
												"onupdate", "tweenOnUpdateCallBackForNext",
												"oncomplete", "MovingFinished1",
											 	"oncompletetarget", gameObject, 
											    "easetype", _ease
		));
		
		StopAllCoroutines ();	
		if (rotating)
			StartCoroutine (wait ());
	}

	private void GoPrev ()
	{
		print ("GoPrev");
		StopAllCoroutines ();
		
		status = "prev";
		is_moving = true;
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0.5f, 
												"to", -0.5f, 
												"time", _time,   
												"onupdatetarget", gameObject,                          
												"onupdate", "tweenOnUpdateCallBackForPrev",
												"oncomplete", "MovingFinished2",
											 	"oncompletetarget", gameObject, 
											    "easetype", _ease
		));
		
		StopAllCoroutines ();
		if (rotating)
			StartCoroutine (wait ());
	}

	private void tweenOnUpdateCallBackForNext (float newValue)
	{
		// Slot 0 spans from its left edge to newValue and grows, while slot 1 spans from newValue
		// to the right edge and shrinks. At newValue 0, slot 0 covers x -0.5..0 and slot 1 covers
		// 0..0.5.
		p0 = new Vector3 (newValue, -0.5f, 0);
		p1  = new Vector3 (newValue, 0.5f, 0);
		p2 = new Vector3 (-0.5f, 0.5f, 0f);
		p3 = new Vector3 (-0.5f, -0.5f, 0);
		
		
		_mesh [0].vertices = new Vector3[] { p0, p1, p2, p3 };
		
		p0 = new Vector3 (0.5f, -0.5f, 0f);
		p1  = new Vector3 (0.5f, 0.5f, 0f);
		p2 = new Vector3 (newValue, 0.5f, 0f);
		p3 = new Vector3 (newValue, -0.5f, 0);
		

		
		_mesh [1].vertices = new Vector3[] { p0, p1, p2, p3 };
		
		// Each mesh's UVs follow its width, so the textures are cropped rather than squeezed. At
		// newValue 0, slot 0 shows u 0..0.5 of its image and slot 1 shows u 0.5..1.
		uv0 = new Vector2 (0.5f + newValue, 0);
		uv1 = new Vector2 (0.5f + newValue, 1);
		uv2 = new Vector2 (0, 1);
		uv3 = new Vector2 (0, 0);		
		_mesh [0].uv = new Vector2[] { uv0, uv1, uv2, uv3 };
		uv0 = new Vector2 (1, 0);
		uv1 = new Vector2 (1, 1);
		uv2 = new Vector2 (0.5f + newValue, 1);
		uv3 = new Vector2 (0.5f + newValue, 0);
		_mesh [1].uv = new Vector2[] { uv0, uv1, uv2, uv3 };

		
	}

	private void tweenOnUpdateCallBackForPrev (float newValue)
	{
		// This mirrors the forward wipe: slot 2 grows from the right edge leftward as newValue
		// falls to -0.5, while slot 1 shrinks toward the left edge.
		p0 = new Vector3 (0.5f, -0.5f, 0f);
		p1  = new Vector3 (0.5f, 0.5f, 0f);
		p2 = new Vector3 (newValue, 0.5f, 0f);
		p3 = new Vector3 (newValue, -0.5f, 0);
		
		_mesh [2].vertices = new Vector3[] { p0, p1, p2, p3 };

		p0 = new Vector3 (newValue, -0.5f, 0);
		p1  = new Vector3 (newValue, 0.5f, 0);
		p2 = new Vector3 (-0.5f, 0.5f, 0f);
		p3 = new Vector3 (-0.5f, -0.5f, 0);
		
		_mesh [1].vertices = new Vector3[] { p0, p1, p2, p3 };
		
		
		uv0 = new Vector2 (1, 0);
		uv1 = new Vector2 (1, 1);
		uv2 = new Vector2 (0.5f + newValue, 1);
		uv3 = new Vector2 (0.5f + newValue, 0);
		_mesh [2].uv = new Vector2[] { uv0, uv1, uv2, uv3 };
		
		uv0 = new Vector2 (0.5f + newValue, 0);
		uv1 = new Vector2 (0.5f + newValue, 1);
		uv2 = new Vector2 (0, 1);
		uv3 = new Vector2 (0, 0);		
		_mesh [1].uv = new Vector2[] { uv0, uv1, uv2, uv3 };

		
		
	}

	/// <summary>
	/// After a forward wipe, the revealed slot 0 becomes slot 1 and the old slot 2 becomes the new
	/// slot 0. The old current slide, now collapsed at the right edge, becomes slot 2.
	/// </summary>
	private void MovingFinished1 ()
	{
		is_moving = false;		
		GameObject temp_obj = tmp_obj [1];
		tmp_obj [1] = tmp_obj [0];
		tmp_obj [0] = tmp_obj [2];
		tmp_obj [2] = temp_obj;
		var temp = _mesh [1];
		_mesh [1] = _mesh [0];
		_mesh [0] = _mesh [2];
		_mesh [2] = temp;
		
		// The index wraps and the new slot 0 gets the image after the current one. With
		// gallery_size 4: index 2→3 loads _texture[0], and index 3→4 resets to 0 and loads
		// _texture[1].
		current_index++;
		if (current_index == gallery_size - 1) {
			print ("if 1");
			tmp_obj [0].renderer.material.mainTexture = _texture [0];
		} else if (current_index == gallery_size) {
			print ("if 2");
			current_index = 0;
			tmp_obj [0].renderer.material.mainTexture = _texture [current_index + 1];
		} else {
			print ("if 3");
			tmp_obj [0].renderer.material.mainTexture = _texture [current_index + 1];
		}
	}

	/// <summary>
	/// After a backward wipe, slot 2 becomes current, slot 0 moves to slot 2, and the old current
	/// slide, collapsed at the left edge, becomes slot 0.
	/// </summary>
	private void MovingFinished2 ()
	{
		is_moving = false;
		GameObject temp_obj = tmp_obj [1];
		tmp_obj [1] = tmp_obj [2];
		tmp_obj [2] = tmp_obj [0];
		tmp_obj [0] = temp_obj;
		Mesh temp = _mesh [1];
		_mesh [1] = _mesh [2];
		_mesh [2] = _mesh [0];
		_mesh [0] = temp;

		// The new slot 2 gets the image before the current one. With gallery_size 4: index 1→0
		// loads _texture[3], and index 0→-1 wraps to 3 and loads _texture[2].
		current_index--;
		if (current_index == 0) {
			tmp_obj [2].renderer.material.mainTexture = _texture [gallery_size - 1];
		} else if (current_index == -1) {
			current_index = gallery_size - 1;
			tmp_obj [2].renderer.material.mainTexture = _texture [current_index - 1];
		} else {
			tmp_obj [2].renderer.material.mainTexture = _texture [current_index - 1];
		}
		
	
	}

	public void startShow ()
	{
		StartCoroutine (wait ());
	}

	/// <summary>
	/// Schedules one automatic step after _wait_time. It checks rotating and is_moving again,
	/// because a touch may have paused the show or started a change during the wait.
	/// </summary>
	IEnumerator wait ()
	{
		yield return new WaitForSeconds (_wait_time);
		
		if (rotating) {
			if (status == "next") {
				if (!is_moving) {
					GoNext ();
				}
			}
			
			if (status == "prev") {
				if (!is_moving) {
					GoPrev ();
				}
			}
		}
	}
}
