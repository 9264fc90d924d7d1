using System;
using UnityEngine;

/// <summary>
/// Every method is empty, so attaching this changes nothing.
/// </summary>
[Serializable]
public class NewBehaviourScript : MonoBehaviour
{
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}
	
	public virtual void Main ()
	{
	}
}
