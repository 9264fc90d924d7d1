using UnityEngine;

public class mesh_normal_update : MonoBehaviour {

	
	void Start () {

		// Reading .mesh gives this object its own mesh copy, so writing vertices back leaves the
		// shared asset as it is.
		Mesh msc= GetComponent<MeshFilter>().mesh;
		
		Vector3[] vert=msc.vertices;
		for (int i=0; i<vert.Length; i++) {
			print(vert[i]);
		}
		
		msc.vertices=vert;
		
	}
	
	void Update () {
	}
}
