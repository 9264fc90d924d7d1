/*
 * An empty serializable Unity component whose overridable Main does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class J_EasyButtonTemplate : MonoBehaviour
{
	public virtual void Main ()
	{
	}
}
