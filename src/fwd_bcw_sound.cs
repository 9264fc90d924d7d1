/*
 * On a mouse click, it casts a ray from the main camera and converts the hit x into a fraction of
 * the bar, which starts at lft and is w wide. It seeks ad to that fraction of the clip and tweens
 * the object "sound_box_{num}_hand" to the hit x.
 */
using UnityEngine;

public class fwd_bcw_sound : MonoBehaviour {

	Ray ray;
	RaycastHit hit;
	float r;
	GameObject hand;
	public int num;
	public AudioSource		ad;
	
	public float lft;
	public float w;
	// Use this for initialization
	void Start () {
	  
	}
	void Update () {
	}
	
	
	void OnMouseDown () {
	
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit, 5000f)){
				// With lft = 2 and w = 4, a hit at x = 3 gives r = 0.25, so playback jumps to a
				// quarter of the clip.
				r = (hit.point.x - lft) / w;
				ad.time = ad.clip.length * r;
			}
			hand = GameObject.Find("sound_box_" + num.ToString() + "_hand");
			
			iTween.MoveTo(hand, iTween.Hash("x", hit.point.x, "time", 0.5, "easetype", iTween.EaseType.easeInOutQuad));

	}
}
