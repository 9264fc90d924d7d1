/*
 * Creates one AudioSource on a new object named after num, set up from a clip and a packed float
 * list, and skips all of it if an object with that name already exists. Floats act as flags by
 * rounding: a value in (-0.5, 0.5) counts as 0, and one in (0.5, 1.5) counts as 1. If f[2] is 0,
 * the clip starts at once with no controls. Otherwise a GUITimebarController is attached and f[0]
 * chooses whether it starts playing. f[1] controls looping and f[3] is the start delay in seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Audio{
	
	private AudioSource ad;
	private GameObject audio_container;
	
	public GameObject MAIN_PARENT;
	
	public int num;
	public float X;
	public float Y;
	public float Z;
	public float W;
	public float H;
	
	private int z;
	

	private bool is_current;
	
	private List<string>	s = new List<string>();
	private List<float>	f = new List<float>();
	private List<int>	iii = new List<int>();

	public Audio(int _num, float _X, float _Y, float _Z, float _W, float _H, 
	             int _z, AudioClip _ac, float[] _f, string[] _s, int[] _i, GameObject _parent, bool _is_current)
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
		is_current = _is_current;
		// When the name is already taken, the constructor leaves ad and audio_container
		// unassigned.
		if(GameObject.Find("audio_container_" + num.ToString()) == null)//닫았다가 다시 여는 경우를 대비해서 없는지 확인
		{
			if(f[2] > -0.5f && f[2] < 0.5f)
			{
				audio_container = new GameObject("audio_container_" + num.ToString());	
				ad = audio_container.AddComponent("AudioSource") as AudioSource;
				ad.audio.clip		= _ac;
				ad.volume			= 1f;
				ad.rolloffMode		= AudioRolloffMode.Linear;
				ad.maxDistance		= 30000f;
				// Start delay is in samples at the 44.1 kHz reference, whatever the clip's rate:
				// f[3] = 2 seconds gives 88200.
				ad.Play((ulong)(44100 * f[3]));
				if(f[1] > 0.5f && f[1] < 1.5f)
				{
					ad.loop			= true;
				}
				else
				{
					ad.loop			= false;
				}
			}
			else
			{
				// The timebar branch first raises Interface_1's audio_gui_is_enable flag.
				Object.FindObjectOfType<Interface_1>().audio_gui_is_enable = true;
				audio_container = new GameObject("audio_container_" + num.ToString());	
				ad = audio_container.AddComponent("AudioSource") as AudioSource;
				ad.audio.clip		= _ac;
				ad.volume			= 1f;
				ad.rolloffMode		= AudioRolloffMode.Linear;
				ad.maxDistance		= 30000f;
				GUITimebarController GTC = audio_container.AddComponent<GUITimebarController>();
				// The timebar draws, pauses and seeks through this same source, so it must point
				// at it.
				GTC.ad = ad;
				
				if(f[0] > 0.5f && f[0] < 1.5f)
				{
					ad.Play((ulong)(44100 * f[3]));
					// play_flag has to match the real state of the source, so that the first tap
					// on the button toggles the right way.
					GTC.play_flag = true;
				}
				else
				{
					ad.Stop();
					GTC.play_flag = false;
				}
			
				if(f[1] > 0.5f && f[1] < 1.5f)
				{
					ad.loop			= true;
				}
				else
				{
					ad.loop			= false;
				}
			}
		}
	}
}
