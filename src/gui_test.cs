/*
 * Draws a fixed loading screen with Unity's immediate GUI every frame: background, logo, loading
 * text, and a bar made of a full box, a mask and an empty box. Each piece is placed through
 * ResizeGUI from 1280×800 design units.
 */
using UnityEngine;

public class gui_test : MonoBehaviour {
	
	public Texture2D bg;
	public Texture2D logo;
	public Texture2D downloading_text;
	public Texture2D loading_text;
	public Texture2D empty_box1;
	public Texture2D full_box;
	public Texture2D left_mask;
	
	
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnGUI () {
		GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 2048, 1536),"cc"), bg);
		// With "cc", half of each offset is subtracted from the screen centre. A y of 239 puts the
		// logo's centre 119.5 design units above the middle.
		GUI.DrawTexture(ResizeGUI(new Rect(0, 239, 616, 218),"cc"), logo);
		GUI.DrawTexture(ResizeGUI(new Rect(0, -114, 443, 35),"cc"), loading_text);

		// These offsets put the full box's centre 701 units and the mask's centre 843.5 units left
		// of centre. Both are drawn before empty_box1, so the empty box lies on top.
		GUI.DrawTexture(ResizeGUI(new Rect(1402, -239, 700, 76),"cc"), full_box);
		GUI.DrawTexture(ResizeGUI(new Rect(1687, -239, 985, 96),"cc"), left_mask);
		
		GUI.DrawTexture(ResizeGUI(new Rect(0, -239, 702, 78),"cc"), empty_box1);
		
		
	}
	
	
	
	
	//Generic Resizer for GUI
	static public Rect  ResizeGUI (Rect _rect, string _type)
	{
		
		float _rect_W ;
		float _rect_H ;
		float _rect_X ;
		float _rect_Y;		
		
		Rect _newRect= new Rect(0,0,0,0);
		
		
		//get gui pos and size
		if(Screen.width <=Screen.height)
		{
			// Gives one scale factor for both axes, width/1280 or height/800. A 1600×1000
			// landscape screen uses 1000/800 = 1.25.
			_rect_W=(Screen.width*_rect.width)/1280;
			_rect_H=(Screen.width*_rect.height)/1280;
			_rect_X=(Screen.width*_rect.x)/1280;
			_rect_Y=(Screen.width*_rect.y)/1280;
		}
		else
		{
			_rect_W=(Screen.height*_rect.width)/800;
			_rect_H=(Screen.height*_rect.height)/800;
			_rect_X=(Screen.height*_rect.x)/800;
			_rect_Y=(Screen.height*_rect.y)/800;
			
		}
		
		if(_type=="lt" || _type=="tl")  //=== TOP LEFT ===
		{
			_newRect= new Rect( 0 + _rect_X , 0 + _rect_Y  , _rect_W, _rect_H );
		}
		else if(_type=="lb" || _type=="bl")  //=== BOTTOM LEFT ===
		{	
			_newRect= new Rect( 0  + _rect_X, (Screen.height) - _rect_Y - _rect_H  , _rect_W, _rect_H );
		}       
		else if(_type=="rt" || _type=="tr") //=== Top Right ===
		{
			_newRect= new Rect( (Screen.width) - _rect_X - _rect_W, 0 + _rect_Y  , _rect_W, _rect_H );
		}
		else if(_type=="rb" || _type=="br") //=== BOTTOM Right ===
		{
			_newRect= new Rect( (Screen.width) - _rect_X - _rect_W, (Screen.height) - _rect_Y - _rect_H  , _rect_W, _rect_H );
		}
		else if(_type=="cb" || _type=="bc") //=== Center Bottom ===
		{	
			_newRect= new Rect( (Screen.width/2) - (_rect_X/2) - (_rect_W/2) , (Screen.height) - _rect_Y - _rect_H  , _rect_W, _rect_H );
		}
		else if(_type=="cc") //=== Center Center ===
		{
			// Example at 1.25: the logo rect (0,239,616,218) becomes x 800-0-385=415, y
			// 500-149.375-136.25=214.375, size 770×272.5.
			_newRect= new Rect( (Screen.width/2) - (_rect_X/2) - (_rect_W/2), (Screen.height/2) - (_rect_Y/2) - (_rect_H/2) , _rect_W, _rect_H );
		}        
		else if(_type=="ct" || _type=="tc") //=== Center Top ===
		{
			_newRect= new Rect( (Screen.width/2) - (_rect_X/2)  - (_rect_W/2)   , 0 + _rect_Y  , _rect_W, _rect_H );
		}
		else if(_type=="lc" || _type=="cl") //=== Left Center ===
		{
			_newRect= new Rect( 0 + _rect_X , (Screen.height/2) - (_rect_Y/2) - (_rect_H/2)     , _rect_W, _rect_H );
		}
		else if(_type=="rc" || _type=="cr") //=== Right Center ===
		{
			_newRect= new Rect( (Screen.width) - _rect_X - _rect_W, (Screen.height/2) - (_rect_Y/2) - (_rect_H/2) , _rect_W, _rect_H );
		}
		else if(_type=="free") //=== as is ===
		{
			_newRect= new Rect( _rect_X  , _rect_Y  , _rect_W, _rect_H );
		}
		
		// Unlisted anchor strings fall through to a zero-size rect.
		return _newRect;
	}
}
