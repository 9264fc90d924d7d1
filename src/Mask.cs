using UnityEngine;
using System.Collections.Generic;

public class Mask
{
	public GameObject MAIN_PARENT;
	private GameObject mask_parent;
	private float number_of_elements;

	public int num;
	public float X;
	public float Y;
	public float Z;
	public float W;
	public float H;
	
	private int z;

	private float delta_z;

	private GameObject []  mask_cube = new GameObject[4];
	private List<string>	s = new List<string>();
	private List<WWW>		w = new List<WWW>();
	private List<float>	f = new List<float>();
	
	
	public Mask(int _num, float _X, float _Y, float _Z, float _W, float _H, 
	            int _z, float[] _f, string[] _s, GameObject _parent, float _number_of_elements, float _delta_z)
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
		MAIN_PARENT = _parent;
		number_of_elements = _number_of_elements;
		delta_z = _delta_z;
		
		
		// Four cubes frame the centre (f[2], f[3]): left, top, right, bottom, offset by two
		// half-widths f[0] or half-heights f[1].
		float[] 	delta_mask_center_position_x = new float[]	{f[2] - 2 * f[0],  f[2], f[2] + 2 * f[0],   f[2]};
		float[] 	delta_mask_center_position_y = new float[]	{f[3], f[3] + 2 * f[1],  f[3], f[3] -2 * f[1]};
		// Side cubes are two half-widths wide and six half-heights tall, top and bottom the
		// reverse, so each ends at the opening's edge and their corners overlap; e.g. f[0]=1
		// gives widths 2 and 6.
		float[] 	delta_scale_x = new float[]		{f[0] * 2,	f[0] * 6,	f[0] * 2,	f[0] * 6};
		float[] 	delta_scale_y = new float[]		{f[1] * 6,	f[1] * 2,	f[1] * 6,	f[1] * 2};
		float		scale_z = delta_z * 2;
		float		local_position_z = Z + delta_z;
		
		// Flips y into Unity's upward axis; the offsets above were built from the unflipped f[3],
		// so they are negated separately.
		f[3] *= -1; //y
		delta_mask_center_position_y[0] *= -1;
		delta_mask_center_position_y[1] *= -1;
		delta_mask_center_position_y[2] *= -1;
		delta_mask_center_position_y[3] *= -1;
		
		
		
		mask_parent = new GameObject("mask_parent_" + num.ToString());
		mask_parent.transform.parent = MAIN_PARENT.transform;
		mask_parent.transform.localPosition = new Vector3(
			X + f[2],
			Y + f[3],
			local_position_z
			);
		for(int j = 0; j < mask_cube.Length; j++)
		{
			mask_cube[j] = GameObject.CreatePrimitive(PrimitiveType.Cube);
			mask_cube[j].name = "mask_" + j.ToString() + "_" + num.ToString();
			// Cubes are placed under MAIN_PARENT first, with the same X, Y offset as mask_parent, so
			// their local positions match the parent's frame before being moved under mask_parent.
			mask_cube[j].transform.parent = MAIN_PARENT.transform; 
			
			mask_cube[j].transform.localPosition = new Vector3(
				X + delta_mask_center_position_x[j],
				Y + delta_mask_center_position_y[j],
				local_position_z
				);
			mask_cube[j].transform.localScale = new Vector3
				(
					delta_scale_x[j],
					delta_scale_y[j],
					scale_z
					);
			mask_cube[j].renderer.material = Resources.Load("Material/back", typeof(Material)) as Material;
			// Render queue 0 draws the masks before everything else.
			mask_cube[j].renderer.material.renderQueue = 0;
			
		}

		for(int j = 0; j < mask_cube.Length; j++)
		{
			
			// Reparenting keeps world placement, so rotating mask_parent below turns all four
			// cubes about its pivot together.
			mask_cube[j].transform.parent = mask_parent.transform; 
			
		}

		// f[4] is negated for the z rotation, like the sound box angle.
		mask_parent.transform.Rotate(0.0f, 0.0f, (-1) * f[4]);
	}
}
