/*
 * Seeks an AudioSource through touches on a time bar. A touch released on this object raycasts
 * from the mouse position, maps the hit to the bar's local x, sets ad.time to match, and tweens
 * the hand there. Otherwise Update moves the hand to follow playback while PPBT.play_flag is set.
 */
using UnityEngine;

public class timebar_collider_touch : MonoBehaviour {

	public AudioSource ad;
	public GameObject hand_gameObject;
	public GameObject timebar_collider_gameObject;
	public play_pause_button_touch PPBT;

	Ray ray;
	RaycastHit hit;
	Vector3 local_hit;
	float r;
	bool is_moving;
	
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
	
	public void On_TouchStart(Gesture gesture)
	{
		if(gesture.pickObject==gameObject)
		{
			// While is_moving is set, Update leaves the hand alone; a release clears it, unless it
			// starts a seek tween, and then MovingFinished clears it when the tween ends.
			is_moving=true;
		}
	}

	public void On_TouchDown(Gesture gesture)
	{
	}
	
	public void On_TouchUp(Gesture gesture)
	{
		is_moving=false;
		if(gesture.pickObject==gameObject)
		{
			ray=Camera.main.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(ray, out hit, 5000))
			{
				local_hit=timebar_collider_gameObject.transform.InverseTransformPoint(hit.point);
				// Shifts local x from -0.5..0.5 to 0..1, matching Update's mapping. A local x of
				// 0.25 gives r 0.75, which is 75% of the clip length.
				r=local_hit.x-(-0.5f);

				ad.time=ad.clip.length*r;

				is_moving=true;
				iTween.MoveTo(hand_gameObject, iTween.Hash("islocal",true,"x", local_hit.x, "time" ,0.5, 
				                                      "easetype", iTween.EaseType.easeInOutQuad, 					                                       
				                                      "oncomplete", "MovingFinished", 
				                                      "oncompletetarget" ,gameObject));
			}
		}
	}

	void MovingFinished()
	{
		is_moving=false;
	}

	void Start () {

	}
	
	void Update()
	{
		// Maps play time to local x: 30 s into a 120 s clip gives 0.25 - 0.5 = -0.25.
		if(PPBT.play_flag & !is_moving)
		{
			hand_gameObject.transform.localPosition=new Vector3((ad.time/ad.clip.length)-0.5f,
			                                                    hand_gameObject.transform.localPosition.y,
			                                                    hand_gameObject.transform.localPosition.z);
		}
	}
}
