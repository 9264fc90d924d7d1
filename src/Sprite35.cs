using UnityEngine;

public class Sprite35 : MonoBehaviour {
 
	
	/// <summary>
	/// Builds a unit quad centred on the origin, with a box collider and the background text
	/// material.
	/// </summary>
	public void BuildSprite35()
    {
        //create the objects that we need
        MeshFilter filter = gameObject.AddComponent<MeshFilter>();
        BoxCollider collider = gameObject.AddComponent<BoxCollider>();
        MeshRenderer renderer = gameObject.AddComponent<MeshRenderer>();
       
        Mesh mesh = filter.mesh;
        if(mesh == null)
        {
             filter.mesh = new Mesh(); 
            mesh = filter.mesh;
        }
       
        mesh.Clear();
		renderer.material = (Material)Resources.Load("Material/back_ground_text");
       
		

		Vector3 br = new Vector3(0.5f, -0.5f, 0); //bottom right
		Vector3 tr = new Vector3(0.5f, 0.5f, 0); //top right
		Vector3 tl = new Vector3(-0.5f, 0.5f, 0); //top left
		Vector3 bl = new Vector3(-0.5f, -0.5f, 0); //bottom left
		
		
		mesh.vertices = new Vector3[] { br, tr, tl, bl }; //add the points to the mesh
		// Two triangles share vertices 1 and 3. The winding sets which side faces the camera.
		mesh.triangles = new int[] { 1, 0, 3, 3, 2, 1 }; //make the points into triangles
		
		// Each UV pairs with the vertex at the same index, so x=+0.5 maps to u=1.
		Vector2 br_uv = new Vector2(1, 0);
		Vector2 tr_uv = new Vector2(1, 1);
		Vector2 tl_uv = new Vector2(0, 1);
		Vector2 bl_uv = new Vector2(0, 0);
		mesh.uv = new Vector2[] { br_uv, tr_uv, tl_uv, bl_uv }; //add uvs to the mesh
		
		mesh.RecalculateNormals(); //recalculate the normals
		mesh.RecalculateBounds(); //reset the volume for the culling
        mesh.Optimize(); //optimize for we're all done
	
	}
	void Start () {
		
	}
	

	void Update () {
	
	}
}
