/*
 * Builds one slide show from numeric, string and texture parameter arrays. It creates a parent
 * object, three slide quads and a transparent touch quad that carries OnTouchScript. It then hands
 * that component the gallery textures, slide objects and their meshes, and starts auto-advance.
 * The parent can also move in or fade in on entry, and move out or fade out on exit, depending on
 * flags in the float array. Both entry and exit are scheduled right away, and their delays set
 * when each one runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlideShow {
	
	
	GameObject MAIN_PARENT;
	
	GameObject slide_show_parent;
	
	GameObject touch_listener_obj;
	
	GameObject[] obj = new GameObject[3];
	
	public int num;
	public float X;
	public float Y;
	public float Z;
	public float W;
	public float H;
	int z;
	/// <summary>
	/// Holds the gallery images, which are the entries of the texture array from index 6 onward.
	/// iii[1] gives their count.
	/// </summary>
	List<Texture2D> texTmp = new List<Texture2D>();
	
	List<int> iii = new List<int>();
	List<string> s = new List<string>();
	List< Texture2D> texture = new List<Texture2D>();
	
	List<float> f = new List<float>();

	
	/// <summary>
	/// The values are read by position. f[0] is the swipe width, f[2]/f[3] the scale, and f[4]/f[5]
	/// the offset. f[6..9] are the entry and exit move targets, and f[10] is the rotation.
	/// f[11..16] are flags read as true when between 0.5 and 1.5, and f[17..20] are delays and
	/// durations. s[1] and s[2] name the entry and exit eases.
	/// </summary>
	public SlideShow(int _num, float _X, float _Y, float _Z, float _W,float _H, int _z, Texture2D[] _texture,float[] _f, string[] _s, int[] _i, GameObject _parent) {
		num = _num;
		X = _X;
		Y = _Y;
		Z = _Z;
		W = _W;
		H = _H;
		// z is one above the given layer. It scales the parent's depth, the listener collider's
		// depth and the render queue.
		z = _z+1;

		s.AddRange( _s );
		texture.AddRange( _texture );
		
		f.AddRange( _f );


		iii.AddRange(_i);



		MAIN_PARENT = _parent;


		{
		string[] p1 = s[3].Split (',');
		string[] p2 = s[4].Split (',');
		float[] f_p1 = new float[p1.Length];
		float[] f_p2 = new float[p2.Length];
		
		for (int i = 0; i < p1.Length; i++) {
			float.TryParse(p1[i], out f_p1[i]);    
		}
		for (int i = 0; i < p2.Length; i++) {
			float.TryParse(p2[i], out f_p2[i]);    
		}
		
		string[] p3 = s[5].Split (',');
		string[] p4 = s[6].Split (',');
		}
		Texture2D[] _t = new Texture2D[6];
		for (int i = 0; i < _t.Length; i++) {
			_t[i] = texture[i];	
		}
		
		// The y offsets and y targets change sign, so a stored 120 becomes -120 in local space.
		f[5] = f[5]*-1;
		f[7] = f[7]*-1;
		f[9] = f[9]*-1;
		
		
	
		// The delays and durations are divided by 1000, so 1500 becomes 1.5, the unit that
		// iTween's delay and time take.
		f[17] = f[17]/1000f;
        f[18] = f[18]/1000f;
        f[19] = f[19]/1000f;
        f[20] = f[20]/1000f;

       // The exit delay is counted from the start and includes the whole entry. With 500, 1000 and
       // 2000 stored, the exit starts after 0.5 + 1.0 + 2.0 = 3.5 seconds.
       f[19] = f[19]+f[17]+f[18];
		
		// With no gallery images, nothing is created at all.
		if (iii[1]>0)
		{
	
				slide_show_parent = new GameObject("slide_show_parent_" + num.ToString());
				slide_show_parent.transform.parent = MAIN_PARENT.transform;
				slide_show_parent.transform.localPosition = new Vector3(X+f[4], Y+f[5], z*main1.deltaZ);
				
				obj[0] = new GameObject("SlideShow_" + num.ToString() + "_prev");
				obj[1] = new GameObject("SlideShow_" + num.ToString() + "_current");
				obj[2] = new GameObject("SlideShow_" + num.ToString() + "_next");
				touch_listener_obj = new GameObject("SlideShow_" + num.ToString() + "_Touch_Listener");
				Sprite35 t1 = obj[0].AddComponent<Sprite35>();
				Sprite35 t2 = obj[1].AddComponent<Sprite35>();
				Sprite35 t3 = obj[2].AddComponent<Sprite35>();
				Sprite35 t4 = touch_listener_obj.AddComponent<Sprite35>();
				
				t1.BuildSprite35();
				t2.BuildSprite35();
				t3.BuildSprite35();
				t4.BuildSprite35();
				
				
				// Only the touch listener keeps a collider, so raycasts and picks over the show
				// land on the object that carries OnTouchScript.
				Object.Destroy(obj[0].GetComponent<BoxCollider>());
				Object.Destroy(obj[1].GetComponent<BoxCollider>());
				Object.Destroy(obj[2].GetComponent<BoxCollider>());
				touch_listener_obj.GetComponent<BoxCollider>().size = new Vector3(1, 1, z*0.02f);
				
				
				// Each object is first placed under MAIN_PARENT so that its position is set in
				// that space. When it is later moved under slide_show_parent, Unity keeps its
				// world pose.
				obj[0].transform.parent = MAIN_PARENT.transform;
				obj[1].transform.parent = MAIN_PARENT.transform;
				obj[2].transform.parent = MAIN_PARENT.transform;
				touch_listener_obj.transform.parent = MAIN_PARENT.transform;
				
				
				
				// The listener is drawn fully transparent. It exists only to catch touches.
				touch_listener_obj.renderer.material.shader = Shader.Find("Custom/newTransparentDiffuse");
				Color meshColor4 = touch_listener_obj.renderer.material.color; 
				touch_listener_obj.renderer.material.color = new Color(meshColor4.r, meshColor4.g, meshColor4.b, 0);
				
				
				
				for (int i=0; i<iii[1]; i++){
					texTmp.Add(null);
					Debug.Log("w.Count: " + texture.Count);
					Debug.Log("i: " + i);
					texTmp[i] = texture[6 + i];
				}
				
				Shader shader1  = Shader.Find("Custom/newTransparentDiffuse");
				
				// obj[1] shows the first image, obj[0] the second (revealed by GoNext), and obj[2]
				// the last (revealed by GoPrev). This matches the index wrap in OnTouchScript.
				// With one image, all three use it, and with two images, obj[0] and obj[2] share
				// the second.
				if (texTmp.Count == 1){
					obj[0].renderer.material.mainTexture = texTmp[0];
					obj[0].renderer.material.shader = shader1;
					obj[1].renderer.material.mainTexture = texTmp[0];
					obj[1].renderer.material.shader = shader1;
					
					obj[2].renderer.material.mainTexture = texTmp[0];
					obj[2].renderer.material.shader = shader1;
				}
				else if (texTmp.Count == 2){
					obj[0].renderer.material.mainTexture = texTmp[1];
					obj[0].renderer.material.shader = shader1;
					obj[1].renderer.material.mainTexture = texTmp[0];
					obj[1].renderer.material.shader = shader1;
					
					
					obj[2].renderer.material.mainTexture = texTmp[texTmp.Count-1];
					obj[2].renderer.material.shader = shader1;
				}
				else{
					obj[0].renderer.material.mainTexture = texTmp[1];
					obj[0].renderer.material.shader = shader1;
					obj[1].renderer.material.mainTexture = texTmp[0];
					obj[1].renderer.material.shader = shader1;
					
					
					obj[2].renderer.material.mainTexture = texTmp[texTmp.Count-1];
					obj[2].renderer.material.shader = shader1;
				}
				
				// All three slides share one render queue value derived from the layer, z*5.
				obj[0].renderer.material.renderQueue = z*5;
				obj[1].renderer.material.renderQueue = z*5;
				obj[2].renderer.material.renderQueue = z*5;
				float deltaZ = Mathf.Abs(main1.deltaZ); 
				obj[0].transform.localPosition = new Vector3(X+f[4], Y+f[5], Z);
				obj[1].transform.localPosition = new Vector3(X+f[4], Y+f[5], Z);
				obj[2].transform.localPosition = new Vector3(X+f[4], Y+f[5], Z);
				// The listener sits in front of the slides by the size of main1.deltaZ, and it is
				// scaled one unit wider than them.
				touch_listener_obj.transform.localPosition = new Vector3(X+f[4], Y+f[5], Z + (-1*deltaZ));
				
				
				obj[0].transform.localScale = new Vector3(f[2], f[3], 1);
				obj[1].transform.localScale = new Vector3(f[2], f[3], 1);
				obj[2].transform.localScale = new Vector3(f[2], f[3], 1);
				touch_listener_obj.transform.localScale = new Vector3(f[2]+1, f[3], 1);
				
				
				// obj[0] starts collapsed to zero width at the left edge and obj[2] at the right
				// edge. These are the states from which the forward and backward wipes grow them.
				Vector3 p0 = new Vector3(-0.5f, -0.5f, 0);
				Vector3 p1 = new Vector3(-0.5f, 0.5f, 0);
				Vector3 p2 = new Vector3(-0.5f, 0.5f, 0f);
				Vector3 p3 = new Vector3(-0.5f, -0.5f, 0);
				
				obj[0].GetComponent<MeshFilter>().mesh.vertices = new[] { p0, p1, p2, p3 };
				
				p0 = new Vector3(0.5f, -0.5f, 0f);
				p1 = new Vector3(0.5f, 0.5f, 0f);
				p2 = new Vector3(0.5f, 0.5f, 0f);
				p3 = new Vector3(0.5f, -0.5f, 0f);
				
				obj[2].GetComponent<MeshFilter>().mesh.vertices = new[] { p0, p1, p2, p3 };
				
				
				// The component is found by type name. It gets the gallery and the slide objects,
				// plus the MeshFilter meshes that its tween callbacks rewrite in place.
				touch_listener_obj.AddComponent("OnTouchScript");
				
				
				((OnTouchScript)touch_listener_obj.GetComponent("OnTouchScript")).num = num;
				((OnTouchScript)touch_listener_obj.GetComponent("OnTouchScript")).gallery_size = texTmp.Count;
				((OnTouchScript)touch_listener_obj.GetComponent("OnTouchScript"))._texture = texTmp.ToArray();
				((OnTouchScript)touch_listener_obj.GetComponent("OnTouchScript")).tmp_obj = obj;
				((OnTouchScript)touch_listener_obj.GetComponent("OnTouchScript")).SlideShow_w = f[0];
				((OnTouchScript)touch_listener_obj.GetComponent("OnTouchScript"))._mesh[0] = obj[0].GetComponent<MeshFilter>().mesh;
				((OnTouchScript)touch_listener_obj.GetComponent("OnTouchScript"))._mesh[1] = obj[1].GetComponent<MeshFilter>().mesh;
				((OnTouchScript)touch_listener_obj.GetComponent("OnTouchScript"))._mesh[2] = obj[2].GetComponent<MeshFilter>().mesh;
				
				((OnTouchScript)touch_listener_obj.GetComponent("OnTouchScript")).startShow();
				
				
				obj[0].transform.parent = slide_show_parent.transform;
				obj[1].transform.parent = slide_show_parent.transform;
				obj[2].transform.parent = slide_show_parent.transform;
				touch_listener_obj.transform.parent = slide_show_parent.transform;
				
				
				// The stored angle is negated and applied about z to the whole group.
				slide_show_parent.transform.Rotate(0f,0f,-1f*f[10]);        
				
				Color meshColor2 = obj[0].renderer.material.color;
				obj[0].renderer.material.color = new Color(meshColor2.r, meshColor2.g, meshColor2.b, 1);
				
				meshColor2 = obj[2].renderer.material.color;
				obj[2].renderer.material.color = new Color(meshColor2.r, meshColor2.g, meshColor2.b, 1);
				
				meshColor2 = obj[1].renderer.material.color;
				obj[1].renderer.material.color = new Color(meshColor2.r, meshColor2.g, meshColor2.b, 1);
				
				// A value near 1 (between 0.5 and 1.5) acts as a flag. Here it makes the slides
				// start invisible so the entry fade (under f[11]) can bring them in.
				if (f[11] > 0.5 & f[11] < 1.5 & f[15] > 0.5 & f[15] < 1.5){
					obj[0].renderer.material.color = new Color(meshColor2.r, meshColor2.g, meshColor2.b, 0);
					obj[1].renderer.material.color = new Color(meshColor2.r, meshColor2.g, meshColor2.b, 0);
					obj[2].renderer.material.color = new Color(meshColor2.r, meshColor2.g, meshColor2.b, 0);
					
				}
				
				tween_1();
				tween_2();
			
			
		} // iii[1]>0
		
	}
	
	
	/// <summary>
	/// Entry animation, active when f[11] is set. It moves the parent to (f[6], f[7]) and/or fades
	/// all three slides to full alpha, after delay f[17] and over time f[18].
	/// </summary>
	public void tween_1() {
		if (f[11] > 0.5 & f[11] < 1.5){
			if (f[13] > 0.5 & f[13] < 1.5){
				
				iTween.MoveTo(slide_show_parent, iTween.Hash("islocal", true, "x", f[6], "y", f[7],
				                                             "delay", f[17], "time", f[18], "easetype", TranslateEase(s[1])
				)); 
				
			}
			
			if (f[15] > 0.5 & f[15] < 1.5){
				
				
				iTween.FadeTo(obj[0], iTween.Hash("alpha",1,
				                                  "delay", f[17], "time", f[18], "easetype", TranslateEase(s[1])
				));     
				
				iTween.FadeTo(obj[1], iTween.Hash("alpha",1,
				                                  "delay", f[17], "time", f[18], "easetype", TranslateEase(s[1])
				)); 
				iTween.FadeTo(obj[2], iTween.Hash("alpha",1,
				                                  "delay", f[17], "time", f[18], "easetype", TranslateEase(s[1])
				));
			}
		}
	}
	
	/// <summary>
	/// Exit animation, active when f[12] is set. It moves the parent to (f[8], f[9]) and/or fades
	/// the slides to zero, using the cumulative delay f[19]. A completion message named
	/// MovingFinished goes to slide_show_parent.
	/// </summary>
	public void tween_2() {
		if (f[12] > 0.5 & f[12] < 1.5){
			if (f[14] > 0.5 && f[14] < 1.5){
				
				iTween.MoveTo(slide_show_parent, iTween.Hash("islocal", true, "x", f[8], "y", f[9],
				                                             "delay", f[19], "time", f[20], "easetype", TranslateEase(s[2]),
				                                             "oncomplete", "MovingFinished", "oncompletetarget", slide_show_parent
				)); 
			}
			
			if (f[16] > 0.5 && f[16] < 1.5){
				iTween.FadeTo(obj[0], iTween.Hash("alpha",0,
				                                  "delay", f[19], "time", f[20], "easetype", TranslateEase(s[2]),
				                                  "oncomplete", "MovingFinished", "oncompletetarget", slide_show_parent
				));     
				
				iTween.FadeTo(obj[1], iTween.Hash("alpha",0,
				                                  "delay", f[19], "time", f[20], "easetype", TranslateEase(s[2]),
				                                  "oncomplete", "MovingFinished", "oncompletetarget", slide_show_parent
				)); 
				iTween.FadeTo(obj[2], iTween.Hash("alpha",0,
				                                  "delay", f[19], "time", f[20], "easetype", TranslateEase(s[2]),
				                                  "oncomplete", "MovingFinished", "oncompletetarget", slide_show_parent
				));
			}
		}
	}
	
	
	
	
	/// <summary>
	/// Maps an ease name to iTween's enum by exact, case-sensitive match. Any unknown or null name
	/// falls to the default, easeInOutQuad.
	/// </summary>
	private iTween.EaseType TranslateEase(string str_ease) {
		switch (str_ease) {
		case "easeInBack":
			return iTween.EaseType.easeInBack;
		case "easeInBounce":
			return iTween.EaseType.easeInBounce;
		case "easeInCirc":
			return iTween.EaseType.easeInCirc;
		case "easeInCubic":
			return iTween.EaseType.easeInCubic;
		case "easeInElastic":
			return iTween.EaseType.easeInElastic;
		case "easeInExpo":
			return iTween.EaseType.easeInExpo;
		case "easeInOutBack":
			return iTween.EaseType.easeInOutBack;
		case "easeInOutBounce":
			return iTween.EaseType.easeInOutBounce;
		case "easeInOutCirc":
			return iTween.EaseType.easeInOutCirc;
		case "easeInOutCubic":
			return iTween.EaseType.easeInOutCubic;
		case "easeInOutElastic":
			return iTween.EaseType.easeInOutElastic;
		case "easeInOutExpo":
			return iTween.EaseType.easeInOutExpo;
		case "easeInOutQuad":
			return iTween.EaseType.easeInOutQuad;
		case "easeInOutQuart":
			return iTween.EaseType.easeInOutQuart;
		case "easeInOutQuint":
			return iTween.EaseType.easeInOutQuint;
		case "easeInOutSine":
			return iTween.EaseType.easeInOutSine;
		case "easeInQuad":
			return iTween.EaseType.easeInQuad;
		case "easeInQuart":
			return iTween.EaseType.easeInQuart;
		case "easeInQuint":
			return iTween.EaseType.easeInQuint;
		case "easeInSine":
			return iTween.EaseType.easeInSine;
		case "easeOutBack":
			return iTween.EaseType.easeOutBack;
		case "easeOutBounce":
			return iTween.EaseType.easeOutBounce;
		case "easeOutCirc":
			return iTween.EaseType.easeOutCirc;
		case "easeOutCubic":
			return iTween.EaseType.easeOutCubic;
		case "easeOutElastic":
			return iTween.EaseType.easeOutElastic;
		case "easeOutExpo":
			return iTween.EaseType.easeOutExpo;
		case "easeOutQuad":
			return iTween.EaseType.easeOutQuad;
		case "easeOutQuart":
			return iTween.EaseType.easeOutQuart;
		case "easeOutQuint":
			return iTween.EaseType.easeOutQuint;
		case "easeOutSine":
			return iTween.EaseType.easeOutSine;
		case "linear":
			return iTween.EaseType.linear;
		case "punch":
			return iTween.EaseType.punch;
		case "spring":
			return iTween.EaseType.spring;
		default:
			return iTween.EaseType.easeInOutQuad;
		}
	}
}
