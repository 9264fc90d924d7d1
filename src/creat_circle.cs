/*
 * Finds the object named Circle on wake. Each frame it scales that object's x and z by the
 * vertical axis and spins it about the up axis.
 */
using UnityEngine;

public class creat_circle : MonoBehaviour {
	
	Transform circle;
	public float scaleSpeed;
	public float rotSpeed;

	void Awake () {
		circle=GameObject.Find("Circle").transform;
	}
	
	void Update () {
		float scaleInput=Input.GetAxis("Vertical")*scaleSpeed*Time.deltaTime;
		circle.localScale+=new Vector3(scaleInput,0,scaleInput);
		circle.Rotate(Vector3.up*rotSpeed*Time.deltaTime);
	}

}
