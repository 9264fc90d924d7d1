/*
 * Builds one sound widget under MAIN_PARENT from a packed float list. When f[39] rounds to 0, it
 * creates a bare AudioSource with no visuals. Otherwise it builds seven Sprite35 quads
 * (background, button, right divider, line, hand, progress and touch strip), sizes them from width
 * f[2] and height f[3], and puts the AudioSource on the background. It then wires
 * play_pause_button_touch and timebar_collider_touch to that source. The parts are moved under
 * middle_parent1 and rotated by f[10]. Widgets narrower than 1.5 heights keep only the background
 * and the button.
 */
using UnityEngine;
using System.Collections.Generic;

public class sound_box
{
	AudioSource	ad;

	float BG_L_X;
	
	public Texture2D play_texture;
	public Texture2D pause_texture;
	private GameObject sound_box_without_timebar;
	public GameObject middle_parent1;
	public GameObject MAIN_PARENT;
	
	public int num;
	public float X;
	public float Y;
	public float Z;
	public float W;
	public float H;
	
	private int z;
	
	/// <summary>
	/// str_name and Render_Queue run parallel to obj: index i gives each part's name suffix and its
	/// draw offset.
	/// </summary>
	string [] str_name		= new string[]{	"bg", 						"play_pause", 					"RDiv", 							"line", "hand", "progress", "touchListener"};
	int []	Render_Queue	= new int   []{	0,							3,								3,								1, 		4, 		2, 0};
	
	GameObject [] obj		= new GameObject[7];
	
	private List<string>	s = new List<string>();
	private List<float>		f = new List<float>();
	private List<int>		iii = new List<int>();

	public sound_box(int _num, float _X, float _Y, float _Z, float _W, float _H, 
	                          int _z, AudioClip _ac, float[] _f, string[] _s, int[] _i, GameObject _parent)
	{

		num = _num;
		X = _X;
		Y = _Y;
		Z = _Z;
		W = _W;
		H = _H;
		z = _z + 1; //lev;
		
		
		
		
		s.AddRange(_s);
		f.AddRange(_f);
		iii.AddRange(_i);
		MAIN_PARENT = _parent;

		f[5] *= -1; //y
		f[7] *= -1; //y
		f[9] *= -1; // y
		// These values become thousandths, and f[19] then adds the other two. For example, 500,
		// 250 and 1000 become 0.5, 0.25 and 1.75.
		f[17] = f[17] / 1000;
		f[18] = f[18] / 1000;
		f[19] = f[19] / 1000;
		f[20] = f[20] / 1000;
		f[19] = f[19] + f[17] + f[18];
		middle_parent1 = new GameObject("middle_parent_sound_box_" + num.ToString());
		middle_parent1.transform.parent = MAIN_PARENT.transform;
		// middle_parent1 sits at the widget centre, so once the parts are reparented under it, the
		// rotation turns them around this point.
		middle_parent1.transform.localPosition = new Vector3(X + f[4], Y + f[5], Z);

		// Same rounding rule as the other flags: a value in (-0.5, 0.5) means no timebar.
		if(f[39] > -0.5f && f[39] < 0.5f)
		{
			sound_box_without_timebar = new GameObject("sound_box_without_timebar_" + num.ToString());
			sound_box_without_timebar.transform.parent = MAIN_PARENT.transform;
			ad	= sound_box_without_timebar.AddComponent("AudioSource") as AudioSource;
			ad.audio.clip	 	= _ac;
			ad.volume			= 1;
			ad.rolloffMode		= AudioRolloffMode.Linear;
			ad.maxDistance		= 30000;
			if(f[37] > 0.5f && f[37] < 1.5f){
				// f[40] is the start delay in seconds, turned into samples at the 44.1 kHz reference.
				ad.Play((ulong)(44100 * f[40]));
			}
			else{
				ad.Stop();
			}
			if(f[38] > 0.5f && f[38] < 1.5f)
			{
				ad.loop = true;
			}
			else
			{
				ad.loop = false;
			}
		}
		else
		{
			for(int i = 0; i < obj.Length; i ++)
			{
				obj[i] = new GameObject("sound_box_" + num.ToString() + "_" + str_name[i]);
				
				Sprite35 sprite2 = obj[i].AddComponent<Sprite35>();
				sprite2.BuildSprite35();
				obj[i].renderer.material.shader	= Shader.Find("Custom/newTransparentDiffuse");
				// Each box gets its own band of five queue slots per level, one for each per-part
				// offset (0 to 4), so parts draw in a set order.
				obj[i].renderer.material.renderQueue	= (z * 5 + Render_Queue[i]);
				
				// Only the button (1) and the touch strip (6) keep colliders, so touch picking can
				// find them.
				if(i == 1 || i == 6)
					obj[i].GetComponent<BoxCollider>().size = new Vector3(1f, 1f, (z * (0.02f))); //collider must be set to be the same as the actual quad size I work with colider size
				else
					Object.Destroy(obj[i].GetComponent<BoxCollider>());
				obj[i].transform.parent = MAIN_PARENT.transform;
			}

			// With f[2] = 10, f[3] = 2 and a centre of 0, the button's centre is -4, so its left
			// edge meets the background's left edge. The divider's centre is 4.875, and the touch
			// strip at 0.875 with width 7.75 spans -3 to 4.75, exactly the gap between button and
			// divider.
			obj[0].transform.localPosition	= new Vector3(X + f[4], Y + f[5], Z);
			obj[1].transform.localPosition	= new Vector3(X + f[4] - f[2] / 2 + f[3] / 2, Y + f[5], Z);
			obj[2].transform.localPosition 	= new Vector3(X + f[4] + f[2] / 2 - f[3] / 16, Y + f[5], Z);
			obj[3].transform.localPosition 	= new Vector3(X + f[4], Y + f[5], Z);
			obj[4].transform.localPosition	= new Vector3(X + f[4] - f[2] / 2 + f[3] + f[3] / 10, Y + f[5], Z);
			obj[6].transform.localPosition	= new Vector3(X + f[4] + f[3] / 2 - f[3] / 16, Y + f[5], Z);
			
			
			obj[0].transform.localScale	= new Vector3(f[2], f[3], 1);
			obj[1].transform.localScale	= new Vector3(f[3], f[3], 1);
			obj[2].transform.localScale	= new Vector3(f[3] / 8, f[3], 1);
			// The line's height is a fixed 4 and does not scale with f[3].
			obj[3].transform.localScale	= new Vector3(f[2], 4, 1);
			obj[4].transform.localScale	= new Vector3(f[3] / 5, f[3] / 5, 1);
			// A zero scale hides the progress part.
			obj[5].transform.localScale	= new Vector3(0, 0, 0);
			obj[6].transform.localScale	= new Vector3(f[2] - f[3] - f[3] / 8, f[3], 1);
			// The hand hangs under the touch strip and is left out of the reparenting loop below
			// so that it stays there.
			obj[4].transform.parent = obj[6].transform;
			
			
			
			
			
			play_texture = (Texture2D)Resources.Load("Images/play");
			pause_texture = (Texture2D)Resources.Load("Images/pause");
			
			obj[0].renderer.material.color = new Color(241/255f, 241/255f, 241/255f, 1);
			if(f[37] > 0.5f && f[37] < 1.5f){
				obj[1].renderer.material.mainTexture = pause_texture;
			}
			else{
				obj[1].renderer.material.mainTexture = play_texture;
			}
			obj[2].renderer.material.color = new Color(241/255f, 241/255f, 241/255f, 1);
			obj[3].renderer.material.color = new Color(252/255f, 252/255f, 252/255f, 1);
			obj[4].renderer.material.color = new Color(99/255f, 99/255f, 99/255f, 1);
			// The touch strip is fully transparent and serves only as a target for touches.
			obj[6].renderer.material.color = new Color(0, 0, 0, 0);
			
			// The source lives on the background, which exists in both layouts, so it survives the
			// narrow-widget cleanup.
			ad = obj[0].AddComponent<AudioSource>();
			
			ad.audio.clip	 	= _ac;
			ad.volume			= 1;
			ad.rolloffMode		= AudioRolloffMode.Linear;
			ad.maxDistance		= 30000;
			if(f[37] > 0.5f && f[37] < 1.5f){
				ad.Play((ulong)(44100 * f[40]));
			}
			else{
				ad.Stop();
			}
			
			if(f[38] > 0.5f && f[38] < 1.5f)
			{
				ad.loop = true;
			}
			else
			{
				ad.loop = false;
			}
			
			play_pause_button_touch ppbt = obj[1].AddComponent<play_pause_button_touch>();
			ppbt.ad = ad;
			ppbt.play_texture = play_texture;
			ppbt.pause_texture = pause_texture;
			ppbt.play_pause_gameObject = obj[1];
			// The button's state follows the same autoplay flag, so the first tap pauses a source
			// that is already playing.
			if(f[37] > 0.5f && f[37] < 1.5f){
				ppbt.play_flag = true;
			}
			else{
				ppbt.play_flag = false;
			}
			
			timebar_collider_touch tct = obj[6].AddComponent<timebar_collider_touch>();
			tct.ad = ad;
			tct.hand_gameObject = obj[4];
			tct.timebar_collider_gameObject = obj[6];
			tct.PPBT = ppbt;
			
			for(int i = 0; i < obj.Length; i ++)
			{
				if(i != 4)
					obj[i].transform.parent = middle_parent1.transform;
			}

			// The whole widget turns by -f[10] degrees about z around its centre.
			middle_parent1.transform.Rotate(0.0f, 0.0f, (-1) * f[10]);

			// With f[2] = 2.5 and f[3] = 2, the ratio is 1.25, so every part except the background
			// and the button is destroyed.
			if(f[2] / f[3] < 1.5f){
				Object.Destroy(obj[2]);
				Object.Destroy(obj[3]);
				Object.Destroy(obj[4]);
				Object.Destroy(obj[5]);
				Object.Destroy(obj[6]);
			}
		}
	}
}
