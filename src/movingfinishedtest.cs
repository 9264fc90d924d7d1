/*
 * Tweens mmm to x 100 after a half-second delay, over two seconds with easeInBack. iTween is asked
 * to send MovingFinished to mmm, so this component logs only when it sits on mmm.
 */
using UnityEngine;

public class movingfinishedtest : MonoBehaviour {
	
	public GameObject mmm;
	
	void Start () {
		
		iTween.MoveTo(mmm , iTween.Hash(
				"x",100, 
				"delay" ,0.5f,
				"time" ,2 ,
				"easetype", iTween.EaseType.easeInBack, 					                                       
				"oncomplete", "MovingFinished", 
				"oncompletetarget" ,mmm )
			);
		
	}
	
	public void MovingFinished()
	{
		Debug.Log("MovingFinished");

	}
	
	void Update () {
	
	}
}
