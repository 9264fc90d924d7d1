/*
 * Fills a six-face panorama material from textures held by the persistent object, draws a spinning
 * image while the static splash flag is set, and converts design-space rectangles into screen
 * rectangles anchored to an edge or the centre. Start needs an active object named
 * PersistentObject that carries a PersistentScript1 whose pano_img already holds six textures.
 */
using UnityEngine;

public class PanoramaSetData : MonoBehaviour
{
	
	public Material mat;
	GameObject persistobj;
	PersistentScript1 persistscr1;
	
	public Texture2D back_img;
	public Texture2D Spinner;
	public GUISkin _GUISkine_1;
	public static bool splash = false;

	void Start ()
	{

		persistobj = GameObject.Find("PersistentObject");
		persistscr1 = (PersistentScript1)persistobj.GetComponent("PersistentScript1");
		
		// Indices 2 and 3 cross over against the face names: pano_img[3] feeds _LeftTex and
		// pano_img[2] feeds _RightTex.
		mat.SetTexture("_FrontTex", persistscr1.pano_img[0]);
		mat.SetTexture("_BackTex", persistscr1.pano_img[1]);
		mat.SetTexture("_LeftTex", persistscr1.pano_img[3]);
		mat.SetTexture("_RightTex", persistscr1.pano_img[2]);
		mat.SetTexture("_UpTex", persistscr1.pano_img[4]);
		mat.SetTexture("_DownTex", persistscr1.pano_img[5]);
	}

	void Update ()
	{
	}
	void OnGUI ()
	{
		GUI.skin = _GUISkine_1;

		if(splash)
		{
			Matrix4x4 saved_matrix = GUI.matrix;
			// The angle grows by 4 degrees per rendered frame, so at frame 90 it reaches 360 and
			// one turn is done; spin speed therefore follows frame rate.
			float alpha = Time.frameCount*4;
			Rect spinner_rect = new Rect((Screen.width/2f)-(Spinner.width/2f), (Screen.height/2f)-(Spinner.height/2f), Spinner.width, Spinner.height);
			GUIUtility.RotateAroundPivot(alpha, spinner_rect.center);
			GUI.DrawTexture(spinner_rect, Spinner);
			// Restoring the saved matrix keeps the rotation from applying to GUI drawn after the
			// spinner.
			GUI.matrix = saved_matrix;
		}
	}
	
	public Rect ResizeGUI(Rect _rect, string _type)
	{
		Rect new_rect = new Rect (0, 0, 0, 0);
		float _x, _y, _w, _h;

		// Scales by the shorter side: portrait maps 2048 design units to the width, landscape maps
		// 1536 to the height. On a 1024x768 screen a 200-wide rect becomes 768*200/1536 = 100.
		if(Screen.width <= Screen.height)
		{
			_w = (Screen.width * _rect.width)/2048;
			_h = (Screen.width * _rect.height)/2048;
			_x = (Screen.width * _rect.x)/2048;
			_y = (Screen.width * _rect.y)/2048;
		}
		else
		{
			_w = (Screen.height * _rect.width)/1536;
			_h = (Screen.height * _rect.height)/1536;
			_x = (Screen.height * _rect.x)/1536;
			_y = (Screen.height * _rect.y)/1536;
		}


		
		if(_type == "lt" || _type == "tl")//left top
		{
			new_rect = new Rect(0 + _x, 0 + _y, _w, _h);
		}
		else if(_type == "lb" || _type == "bl")//left down
		{
			// Bottom and right anchors count the offset inward from that edge, so y =
			// Screen.height - _y - _h.
			new_rect = new Rect(0 + _x, Screen.height - _y - _h, _w, _h);
		}
		else if(_type == "rt" || _type == "tr")//right top
		{
			new_rect = new Rect(Screen.width - _x - _w, 0 + _y, _w, _h);
		}
		else if(_type == "rb" || _type == "br")//right down
		{
			new_rect = new Rect(Screen.width - _x - _w, Screen.height - _y - _h, _w, _h);
		}
		else if(_type == "cb" || _type == "bc")//center down
		{
			new_rect = new Rect((Screen.width/2)-((_x/2) + (_w/2)), Screen.height - _y - _h, _w, _h);
		}
		else if(_type == "cc")//center
		{
			new_rect = new Rect((Screen.width/2)-((_x/2) + (_w/2)), (Screen.height/2)-((_y/2) + (_h/2)), _w, _h);
		}
		else if(_type == "ct" || _type == "tc")//center top
		{
			new_rect = new Rect((Screen.width/2)-((_x/2) + (_w/2)), 0 + _y, _w, _h);
		}
		else if(_type == "lc" || _type == "cl")//left center
		{
			new_rect = new Rect(0 + _x, (Screen.height/2)-((_y/2) + (_h/2)), _w, _h);
		}
		else if(_type == "rc" || _type == "cr")//right center
		{
			new_rect = new Rect(Screen.width - _x - _w, (Screen.height/2)-((_y/2) + (_h/2)), _w, _h);
		}
		else if(_type == "free")//free
		{
			new_rect = new Rect(_x, _y, _w, _h);
		}
		// An unrecognised _type falls through every branch and returns the zero-size rect from the
		// start.
		return new_rect;
	}
}
