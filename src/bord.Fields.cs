using UnityEngine;

// The other half of the partial class bord: the fields its Start reads.
public partial class bord
{
	private Camera cam;
	public int type;
}
