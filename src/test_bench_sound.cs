/*
 * Builds a sound-player widget from six cube primitives named "sound_box_<num>_<part>". Five of
 * them are positioned, scaled and textured from X/Y/Z and the f layout array. An AudioSource goes
 * on the background cube, and control components on the line and button cubes receive that source
 * and num.
 */
using UnityEngine;

public class test_bench_sound : MonoBehaviour
{
	public AudioSource a;
	public AudioClip ac;

	public int num;
	public float X;
	public float Y;
	public float Z;
	public float W;
	public float H;
	public float z;
		
    private string[] str_name = { "bg", "line", "play", "pause", "hand", "progress" };
    /// <summary>
    /// f[0] and f[1] offset the widget from X and Y. f[2]=50 and f[3]=3 are the background's width
    /// and height.
    /// </summary>
    private float[] f = { 0, 0, 50, 3 };
    private float BG_L_X;

    public Texture2D[] texTmp = new Texture2D[6];

	private GameObject[] obj = new GameObject[6];

	void Start ()
	{
		num=0;
		X = 0;
		Y = 0;
		Z = 0;
		W = 800;
		H = 600;
		z =98.2f ;

		// Left edge of the background: 0 + 0 - 50/2 = -25.
		BG_L_X = X + f[0] - f[2] / 2;

		for (int i = 0; i < obj.Length; i++)
		{
			obj[i] = GameObject.CreatePrimitive(PrimitiveType.Cube);
			obj[i].name = "sound_box_" + num.ToString() + "_" + str_name[i];
			
		}

		obj[0].transform.position = new Vector3(X + f[0], Y + f[1], Z + z);
		// Each later layer moves 0.02 to 0.04 further in z, so the parts do not share one plane.
		obj[1].transform.position = new Vector3(X + f[0], Y + f[1] - 0.25f, Z + z-0.02f);
		// Play and pause share one spot 3.75 in from the left edge. Pause starts with its renderer
		// and collider off, so only one of them shows and takes a click.
		obj[2].transform.position = new Vector3(BG_L_X + 3.75f, Y + f[1], Z + z-0.03f);
		obj[3].transform.position = new Vector3(BG_L_X + 3.75f, Y + f[1], Z + z-0.03f);
		// Places the hand at the line's left end: the line is 50-15 = 35 wide, so its left end is
		// 0 - 35/2 = -17.5.
		obj[4].transform.position = new Vector3(X + f[0]-(f[2] - 7.5f - 7.5f)/2, Y + f[1] - 0.1f, Z + z - 0.04f);

		obj[0].transform.localScale = new Vector3(f[2], f[3],0.01f );
		obj[1].transform.localScale = new Vector3(f[2]-7.5f - 7.5f, f[3]/8, 0.01f);
		obj[2].transform.localScale = new Vector3(3, 3, 0.01f);
		obj[3].transform.localScale = new Vector3(3, 3, 0.01f);
		obj[4].transform.localScale = new Vector3(1.5f, 1.5f, 0.01f);

		(obj[3].GetComponent(typeof(MeshRenderer)) as MeshRenderer).enabled = false;
		(obj[3].GetComponent(typeof(BoxCollider)) as BoxCollider).enabled = false;

		obj[0].renderer.material.mainTexture = texTmp[0];
		// A scale of (-1,-1) flips each texture in both axes.
		obj[0].renderer.material.mainTextureScale = new Vector2(-1, -1);

		obj[1].renderer.material.mainTexture = texTmp[1];
		obj[1].renderer.material.mainTextureScale = new Vector2(-1, -1);
		
		obj[2].renderer.material.mainTexture = texTmp[2];//play
		obj[2].renderer.material.mainTextureScale = new Vector2(-1, -1);
		
		obj[3].renderer.material.mainTexture = texTmp[3];//pause
		obj[3].renderer.material.mainTextureScale = new Vector2(-1, -1);
		
		obj[4].renderer.material.mainTexture = texTmp[4];//hand_bar
		obj[4].renderer.material.mainTextureScale = new Vector2(-1, -1);

		GameObject start_gameobject = obj[0];

		start_gameobject.AddComponent("sound_assistant_var");
		(start_gameobject.GetComponent("sound_assistant_var") as sound_assistant_var).play_flag = false;

		// The source uses linear rolloff over 10000 units and is stopped until a control starts
		// it.
		a = start_gameobject.AddComponent("AudioSource") as AudioSource;

		a.audio.clip = ac;
		
		a.volume = 1;
		a.rolloffMode = AudioRolloffMode.Linear;
		a.maxDistance = 10000;

		a.Stop();

		(obj[1].GetComponent(typeof(BoxCollider)) as BoxCollider).center = new Vector3(0,0.25f,0);
		(obj[1].GetComponent(typeof(BoxCollider)) as BoxCollider).size = new Vector3(1,8,1);
		// The line's component gets its left edge -17.5, its width 35, the audio source and num.
		obj[1].AddComponent("fwd_bcw_sound");
		(obj[1].GetComponent("fwd_bcw_sound") as fwd_bcw_sound).lft = X + f[0] - (f[2] - 7.5f - 7.5f) / 2;
		(obj[1].GetComponent("fwd_bcw_sound") as fwd_bcw_sound).w = f[2] - 7.5f - 7.5f;
		(obj[1].GetComponent("fwd_bcw_sound") as fwd_bcw_sound).ad = a;
		(obj[1].GetComponent("fwd_bcw_sound") as fwd_bcw_sound).num = num;
		obj[2].AddComponent("sound_btn_play");
		(obj[2].GetComponent("sound_btn_play") as sound_btn_play).ad = a;
		(obj[2].GetComponent("sound_btn_play") as sound_btn_play).num=num;
		obj[3].AddComponent("sound_btn_pause");
		(obj[3].GetComponent("sound_btn_pause") as sound_btn_pause).ad = a;
		(obj[3].GetComponent("sound_btn_pause") as sound_btn_pause).num = num;
	}

	void  Update ()
	{
	
	}
}
