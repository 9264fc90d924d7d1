// Stand-in for the Unity 4 engine (UnityEngine.dll): Transform, a rigid transform with scale and a parent/child
// hierarchy (setting parent keeps the world pose, as Unity 4's `transform.parent = x` does), written from this
// project's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// lossyScale here multiplies the parent's lossyScale by localScale component by component and
	/// ignores rotation, unlike Unity, which takes it from the world matrix, so a rotated child
	/// under a non-uniformly scaled parent gets different values.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_lp;
		internal Quaternion m_lr = Quaternion.identity;
		internal Vector3 m_ls = Vector3.one;
		[NonSerialized] internal Transform m_parent;
		[NonSerialized] internal List<Transform> m_children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return m_lp; } set { m_lp = value; } }
		public Quaternion localRotation { get { return m_lr; } set { m_lr = value.Normalized(); } }
		public Vector3 localScale { get { return m_ls; } set { m_ls = value; } }
		public Vector3 localEulerAngles { get { return m_lr.eulerAngles; } set { m_lr = Quaternion.Euler(value); } }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(m_lp, m_lr, m_ls);
				return m_parent == null ? m : m_parent.localToWorldMatrix * m;
			}
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 position
		{
			get { return m_parent == null ? m_lp : m_parent.localToWorldMatrix.MultiplyPoint3x4(m_lp); }
			set { m_lp = m_parent == null ? value : m_parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? m_lr : (m_parent.rotation * m_lr).Normalized(); }
			set { m_lr = (m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value).Normalized(); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return m_parent == null ? m_ls : Vector3.Scale(m_parent.lossyScale, m_ls); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent
		{
			get { return m_parent; }
			set { SetParentKeepWorld(value); }
		}

		void SetParentKeepWorld(Transform p)
		{
			if (p == m_parent) return;
			for (Transform t = p; t != null; t = t.m_parent)
				if (t == this) { Debug.LogError("Can't make a transform a child of itself"); return; }
			bool wasActive = m_go.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = p;
			if (p != null) p.m_children.Add(this);
			position = pos;
			rotation = rot;
			if (p == null) m_ls = scale;
			else
			{
				Vector3 ps = p.lossyScale;
				m_ls = new Vector3(ps.x != 0 ? scale.x / ps.x : m_ls.x, ps.y != 0 ? scale.y / ps.y : m_ls.y, ps.z != 0 ? scale.z / ps.z : m_ls.z);
			}
			if (wasActive != m_go.activeInHierarchy) World.SyncTree(m_go);
		}

		public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		public Transform Find(string name)
		{
			string[] parts = name.Split('/');
			Transform cur = this;
			foreach (string part in parts)
			{
				Transform next = null;
				foreach (Transform c in cur.m_children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}
		public IEnumerator GetEnumerator() { return new List<Transform>(m_children).GetEnumerator(); }

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void Rotate(Vector3 eulerAngles) { localRotation = m_lr * Quaternion.Euler(eulerAngles); }

		public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint3x4(p); }
	}
}
