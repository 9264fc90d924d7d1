/*
 * Receives iTween's onstart and oncomplete messages on the object it is added to: MovingStarted
 * switches on every Renderer and Collider in it and its children, inactive ones included, and
 * MovingFinished switches them all off.
 */
using UnityEngine;


public class Model3DItweenGmoTarget : MonoBehaviour
{    
    public void MovingStarted()
	{
				Renderer[]  middle_parent1_renders =gameObject.GetComponentsInChildren<Renderer>(true);
		Collider[]  middle_parent1_colliders =gameObject.GetComponentsInChildren<Collider>(true);
		foreach (Renderer middle_parent1_render1 in middle_parent1_renders) {
			middle_parent1_render1.enabled = true;
		}
		foreach (Collider middle_parent1_collider1 in middle_parent1_colliders) {
			middle_parent1_collider1.enabled = true;
		}
	}

	
	/// <summary>
	/// May be called once per finished out-tween; repeated calls leave the same hidden state.
	/// </summary>
	public void MovingFinished()
	{
				Renderer[]  middle_parent1_renders =gameObject.GetComponentsInChildren<Renderer>(true);
		Collider[]  middle_parent1_colliders =gameObject.GetComponentsInChildren<Collider>(true);
		foreach (Renderer middle_parent1_render1 in middle_parent1_renders) {
			middle_parent1_render1.enabled = false;
		}
		foreach (Collider middle_parent1_collider1 in middle_parent1_colliders) {
			middle_parent1_collider1.enabled = false;
		}
	}
}
