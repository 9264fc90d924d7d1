/*
 * Builds a slideshow from cube primitives: three image panels named by num, two masks and an
 * invisible touch panel, then attaches OnTouchScript1 with the gallery size, texture array and
 * num. Panels keep the shader they were created with and only get a texture and a flip.
 */
using UnityEngine;
using System.Collections.Generic;
using ProjNet.Geometries;
using ProjNet.Converters.WellKnownText;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

public class SlideShowTest1 : MonoBehaviour{
	private GameObject[] obj = new GameObject[3];
	private GameObject[] mask = new GameObject[2];
	private GameObject touch_listener_obj;
	
	public List<Texture2D> texTmp = new List<Texture2D>();
	private float[] f = new float[] {40, 20, 0, 0, 6}; // w, h, x, y, z_offset
	public int num;
	public float W = 800.0f; // SlideShow size
	public float H = 600.0f;
	public float X;
	public float Y;
	public float Z;
	public float z = 98;
	
	void Start () {
		obj[0] = GameObject.CreatePrimitive(PrimitiveType.Cube);
		obj[1] = GameObject.CreatePrimitive(PrimitiveType.Cube);
		obj[2] = GameObject.CreatePrimitive(PrimitiveType.Cube);
		mask[0] = GameObject.CreatePrimitive(PrimitiveType.Cube);
		mask[1] = GameObject.CreatePrimitive(PrimitiveType.Cube);
		touch_listener_obj = GameObject.CreatePrimitive(PrimitiveType.Cube);
		
		obj[0].name = "SlideShow_"+num+"_prev";
		obj[1].name = "SlideShow_"+num+"_current";
		obj[2].name = "SlideShow_"+num+"_next";
		mask[0].name = "SlideShow_"+num+"_Left_mask";
		mask[1].name = "SlideShow_"+num+"_Right_mask";
		touch_listener_obj.name = "SlideShow_"+num+"_Touch_Listener";
		
		// Alpha 0 on a transparent shader makes the touch panel invisible; its collider still
		// takes the touches.
		touch_listener_obj.renderer.material.shader = Shader.Find("Transparent/Diffuse");
		Color _color = touch_listener_obj.renderer.material.color;
		touch_listener_obj.renderer.material.color = new Color(_color.r, _color.g, _color.b, 0.0f);
		mask[0].renderer.material = Resources.Load("Material/back",typeof(Material)) as Material;
		mask[1].renderer.material = Resources.Load("Material/back",typeof(Material)) as Material;
		
		// The center panel shows texture 0, the left texture 1 and the right the last one; one
		// texture fills all three, and with two both sides show texture 1. The (-1,-1) scale flips
		// each image on both axes.
		if(texTmp.Count == 1){
			obj[0].renderer.material.mainTexture = texTmp[0];
			obj[0].renderer.material.mainTextureScale = new Vector2(-1, -1);
			obj[1].renderer.material.mainTexture = texTmp[0];
			obj[1].renderer.material.mainTextureScale = new Vector2(-1, -1);
			obj[2].renderer.material.mainTexture = texTmp[0];
			obj[2].renderer.material.mainTextureScale = new Vector2(-1, -1);
		}
		else if(texTmp.Count == 2){
			obj[0].renderer.material.mainTexture = texTmp[1];
			obj[0].renderer.material.mainTextureScale = new Vector2(-1, -1);
			obj[1].renderer.material.mainTexture = texTmp[0];
			obj[1].renderer.material.mainTextureScale = new Vector2(-1, -1);
			obj[2].renderer.material.mainTexture = texTmp[texTmp.Count-1];
			obj[2].renderer.material.mainTextureScale = new Vector2(-1, -1);
		}
		else{
			obj[0].renderer.material.mainTexture = texTmp[1];
			obj[0].renderer.material.mainTextureScale = new Vector2(-1, -1);
			obj[1].renderer.material.mainTexture = texTmp[0];
			obj[1].renderer.material.mainTextureScale = new Vector2(-1, -1);
			obj[2].renderer.material.mainTexture = texTmp[texTmp.Count-1];
			obj[2].renderer.material.mainTextureScale = new Vector2(-1, -1);
		}
		
		// With X 0 and f[0] 40 the panel centers are at -40, 0 and 40; the side panels sit 0.001
		// farther along z.
		obj[0].transform.position = new Vector3(X+f[2]-f[0],Y+f[3],Z+z+0.001f);
		obj[1].transform.position = new Vector3(X+f[2],Y+f[3],Z+z);
		obj[2].transform.position = new Vector3(X+f[2]+f[0],Y+f[3],Z+z+0.001f);
		// Masks are 2·f[0] wide at ±1.5·f[0], so each spans 20 to 100 units out and fully covers a
		// side panel's 20 to 60.
		mask[0].transform.position = new Vector3(X+f[2]-1.5f*f[0],Y+f[3],Z+z);
		mask[1].transform.position = new Vector3(X+f[2]+1.5f*f[0],Y+f[3],Z+z);
		touch_listener_obj.transform.position = new Vector3(X+f[2],Y+f[3],Z+z-0.001f);
		
		obj[0].transform.localScale = new Vector3(f[0],f[1],0.01f);
		obj[1].transform.localScale = new Vector3(f[0],f[1],0.01f);
		obj[2].transform.localScale = new Vector3(f[0],f[1],0.01f);
		mask[0].transform.localScale = new Vector3(2*f[0],f[1]+0.1f,0.01f);
		mask[1].transform.localScale = new Vector3(2*f[0],f[1]+0.1f,0.01f);
		// The touch panel is one unit wider than a panel.
		touch_listener_obj.transform.localScale = new Vector3(f[0]+1,f[1],0.01f);
		
		// Values set right after AddComponent are ready when the controller's Start runs later.
		touch_listener_obj.AddComponent("OnTouchScript1");
		(touch_listener_obj.GetComponent("OnTouchScript1") as OnTouchScript1).gallery_size = texTmp.Count;
		(touch_listener_obj.GetComponent("OnTouchScript1") as OnTouchScript1)._texture = texTmp.ToArray();
		(touch_listener_obj.GetComponent("OnTouchScript1") as OnTouchScript1).num = num;
	}
	
	void Update () {
	}
}
