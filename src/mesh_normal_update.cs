/*
 * Prints each vertex of this object's mesh at start, then assigns the same vertex array back to
 * the mesh.
 */
using UnityEngine;

public class mesh_normal_update : MonoBehaviour {

	
	void Start () {

		Mesh mesh= GetComponent<MeshFilter>().mesh;
		
		Vector3[] vert=mesh.vertices;
		for (int i=0; i<vert.Length; i++) {
			print(vert[i]);
		}
		
		mesh.vertices=vert;
		
	}
	
	void Update () {
	}
}
