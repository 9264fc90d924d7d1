using UnityEngine;
using System.Collections.Generic;

public class assign_array_to_array_and_array_to_list : MonoBehaviour {
	
	public int[] dd={1,2,3,4,5,6};
	public int[] rr={4,3,2,1,0};
	private List<int> list=new List<int>();
	
	void Start () {
		
		list.AddRange(dd);
		// AddRange already copied dd's values, so list keeps 1 to 6 and prints 1 after dd points at
		// rr.
		dd=rr;
		print(list[0]);
		
	}
	
	void Update () {

	}
}
