/*
 * Creates an object named after num with an AudioSource for clip ac and starts it after f[0]
 * seconds. An iTween ValueTo that lasts f[1] seconds acts only as a timer, and its completion
 * callback stops playback.
 */
using UnityEngine;

public class sound_test_bench : MonoBehaviour {

	public AudioSource			ad;
	public AudioClip			ac;
	
	public int					num;
	
	WWW www;
	
	GameObject obj;
	/// <summary>
	/// The delay of 0.1 s becomes 4410 samples at 44.1 kHz, and playback is stopped after 7 s.
	/// </summary>
	float [] f = new float[]{0.1f, 7};
	
	// Use this for initialization
	void Start () {
		
		obj = new GameObject();
		obj.name = "sound_" + num.ToString();
		ad	= obj.AddComponent("AudioSource") as AudioSource;
		
		ad.audio.clip	 	= ac;
		ad.volume			= 1;
		ad.rolloffMode		= AudioRolloffMode.Linear;
		ad.maxDistance		= 10000;
		ad.Play((ulong)(44100 * f[0]));
		
		// from and to are both 0, so the tween only measures time; its callbacks go to this
		// component's gameObject.
		iTween.ValueTo(obj, iTween.Hash("from", 0, "to", 0, "time", f[1], "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBack", "oncomplete", "MovingFinished", "oncompletetarget", gameObject));
	}
	void MovingFinished(){
		print("ttt");
		ad.Stop();
	}
	void tweenOnUpdateCallBack(int newValue){
		print("dsffsdfdsfdsfdsf");
	}
	// Update is called once per frame
	 void Update () {
	
	}
}
