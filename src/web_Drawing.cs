/*
 * Runs an on-screen demo: GUI buttons start a text or image download and build primitives under
 * Target, and the text button also animates pct_cube. Update polls each pending download and, once
 * it is done, logs the text or puts the image on Target's material. Each loading flag ties a WWW
 * to its poll.
 */
using UnityEngine;

public class web_Drawing : MonoBehaviour {
	
	public GameObject pct_cube;

	public GameObject Target;
	
	private WWW WEB_Image;
	private bool WEB_Image_Loading;
	
	private WWW WEB_Text;
	private bool WEB_Text_Loading;
	
	void start () {

		print ("sdfsdf");
	}

	GameObject df;
	Texture2D IMAGE;

	// Update is called once per frame
	void Update () {
		 
		// The flag is tested first, so WEB_Text, null until the button is pressed, is never read
		// before then.
		if (WEB_Text_Loading && WEB_Text.progress >= 1)
		{
			print (WEB_Text.text);
			WEB_Text_Loading = false;
			
		}

		if (WEB_Image_Loading && WEB_Image.progress >= 1)
		{
			print (WEB_Image.size);
			// One texture serves every download: LoadImageIntoTexture resizes it to the downloaded
			// image, so 1024x1024 is only the starting size.
			if (IMAGE == null) IMAGE = new Texture2D(1024, 1024, TextureFormat.DXT1, false);
			WEB_Image.LoadImageIntoTexture(IMAGE);
			// Each finished download is written into the same texture object, which is then
			// reassigned to Target.
			Target.renderer.material.mainTexture = IMAGE;
			
			WEB_Image_Loading = false;
			
		}

	
	}
	
	void OnGUI ()
	{
		if (GUI.Button (new Rect (0, 0, 200, 100), "START TEXT"))
		{
			WEB_Text = new WWW("http://content.example/files/url.txt");
			WEB_Text_Loading = true;




			// Scaling starts after 0.5 s, while moving, fading and rotating start after 1 s, and
			// each lasts 2 s.
			iTween.MoveTo(pct_cube, iTween.Hash("x", -30,  "y", -40,  "delay", 1.0f,    "time",2,"easetype", iTween.EaseType.easeInOutQuad));
			iTween.ScaleTo(pct_cube, iTween.Hash("x", 36, "y", 36,  "delay", 0.5f,    "time",2,"easetype", iTween.EaseType.easeInOutQuad ));
			Color colorOp = pct_cube.renderer.material.color;
			// Alpha is set to zero first so FadeTo animates pct_cube from invisible to alpha 1.
			pct_cube.renderer.material.color = new Color(colorOp.r,  colorOp.g,colorOp.b, 0.0f);
			iTween.FadeTo(pct_cube,  iTween.Hash ("alpha", 1,   "delay", 1.0f,    "time",2, "easetype", iTween.EaseType.easeInOutQuad));

			iTween.RotateTo(pct_cube, iTween.Hash("z", 120,  "delay", 1.0f,    "time",2 ,"easetype", iTween.EaseType.easeInOutQuad));

			
		}
		
		// A second press replaces WEB_Image, so the earlier request's result is never read.
		if (GUI.Button (new Rect (0, 100, 200, 100), "START IMAGE"))
		{   
			WEB_Image = new WWW("http://narenji.ir/sites/default/files/images/pw/2528/2013/10/500x243xiphone-6-concept-narenji-20131011.jpg.pagespeed.ic.P2FgT2C51N.jpg");
			WEB_Image_Loading = true;
		}
		
		if (GUI.Button (new Rect (0, 200, 200, 100), "Create GameObject"))
		{
			GameObject PlaneX1 =  GameObject.CreatePrimitive(PrimitiveType.Plane);
			// Plane and cube get world positions (origin, z 89) regardless of Target. The other
			// three are placed relative to Target. Each press adds five more.
			PlaneX1.transform.parent = Target.transform;
			PlaneX1.transform.position = new Vector3(0,0,0);
			
			GameObject CubeX1 =  GameObject.CreatePrimitive(PrimitiveType.Cube);
			CubeX1.transform.parent = Target.transform;
			CubeX1.transform.position = new Vector3(0,0,89);
			
			
			GameObject SphereX2 =  GameObject.CreatePrimitive(PrimitiveType.Sphere);
			SphereX2.transform.parent = Target.transform;
			SphereX2.transform.localPosition = new Vector3(0,1.5f,0);
			
			GameObject CapsuleX3 =  GameObject.CreatePrimitive(PrimitiveType.Capsule);
			CapsuleX3.transform.parent = Target.transform;
			CapsuleX3.transform.localPosition = new Vector3(2,1,0);
			
			GameObject CylinderX4 =  GameObject.CreatePrimitive(PrimitiveType.Cylinder);
			CylinderX4.transform.parent = Target.transform;
			CylinderX4.transform.localPosition = new Vector3(-2,1,0);
		}
	}
}
