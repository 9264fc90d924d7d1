/*
 * Adds a LineRenderer with an additive particle material and width 0.2 at start. It fills the
 * renderer with points on a 35-unit circle at z 90, one every 0.01 radians, sized for 6.28/0.01 =
 * 628 vertices.
 */
using UnityEngine;

public class line_rrender : MonoBehaviour {

	public Texture2D d;
	
	void Start () {
		
		float xp;
		float yp;
		float angle=0.01f;
		int vertexCount=(int)(6.28/angle);
		LineRenderer  lr=gameObject.AddComponent<LineRenderer>();
		lr.material=new Material(Shader.Find("Particles/Additive"));
		lr.SetWidth(0.2f,0.2f);
		lr.SetVertexCount(vertexCount);
		int count=0;
		float circleRadius=35f;
		for(float i=0;i<6.28f;i+=angle)
		{
			xp=circleRadius*Mathf.Cos(i);
			yp=circleRadius*Mathf.Sin(i);
			
			Vector3 pos=new Vector3(xp,yp,90);
			
			
			lr.SetPosition(count, pos);
			count++;
		}
		
	}
	
	void Update () {
	}
}
