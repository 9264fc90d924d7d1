/*
 * On Start, clears DataSetIsCloud and caches the PersistentScript1 found on the object named
 * PersistentObject.
 */
using UnityEngine;

public class SDMAInitilizing : MonoBehaviour
{
    
    private PersistentScript1 ps1;

    private bool DataSetIsCloud;
    private WWW www_ARCloudData;
	void Start ()
	{
		DataSetIsCloud = false;
        ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();

	}
}
