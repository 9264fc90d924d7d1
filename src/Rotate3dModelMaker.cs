/*
 * Clones the scene object named by PersistentScript1.org_model_3d_name, turns on every renderer
 * and collider in it, including those on inactive children, and puts the copy under parent at the
 * world origin.
 */
using UnityEngine;

public class Rotate3dModelMaker : MonoBehaviour
{
	GameObject persistobj;
	PersistentScript1 persistscr1;
	
	GameObject model_3d ;
	public GameObject parent;
	
	void Start ()
	{
		persistobj = GameObject.Find("PersistentObject");
		persistscr1 = (PersistentScript1)persistobj.GetComponent("PersistentScript1");
		// GameObject.Find returns only active objects, so the source model has to be active.
		model_3d = (GameObject)Instantiate (GameObject.Find(persistscr1.org_model_3d_name));
		Renderer[] rs = model_3d.GetComponentsInChildren<Renderer>(true);
		Collider[] cs = model_3d.GetComponentsInChildren<Collider>(true);
		foreach (Renderer r in rs)
		{
			r.enabled = true; 
		}
		foreach (Collider c in cs)
		{
			c.enabled = true;
		}
		
		
		    model_3d.transform.parent = parent.transform;
			// Set after parenting, so this is world zero, not local zero.
			model_3d.transform.position = new Vector3(0, 0, 0);
		
	}
	
	void Update()
	{
     
    }
	
}
