// Stand-in for the Unity 4 engine (UnityEngine.dll): Camera, renderers, meshes, materials, shaders, textures,
// colliders and Physics.Raycast, text components and Animation, written from this project's callers. Nothing is
// drawn; the state is kept so that scripts and the host can read it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float depth { get; set; }
		public float fieldOfView { get; set; }
		public float nearClipPlane { get; set; }

		public Camera() { fieldOfView = 60; nearClipPlane = 0.3f; }

		public static Camera main
		{
			get
			{
				foreach (GameObject g in World.objects)
				{
					if (g.tag != "MainCamera" || !g.activeInHierarchy) continue;
					foreach (Component c in g.m_components)
						if (c is Camera && !c.m_destroyed && ((Camera)c).enabled) return (Camera)c;
				}
				return null;
			}
		}

		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

		// Direction (camera space, z = 1) through a screen point, origin bottom-left.
		Vector3 LocalDir(Vector3 p)
		{
			float t = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float nx = Screen.width > 0 ? 2f * p.x / Screen.width - 1f : 0f;
			float ny = Screen.height > 0 ? 2f * p.y / Screen.height - 1f : 0f;
			return new Vector3(nx * t * aspect, ny * t, 1f);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Transform tr = transform;
			Quaternion q = tr.rotation;
			Vector3 d = LocalDir(p);
			return new Ray(tr.position + q * (d * nearClipPlane), q * d);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Transform tr = transform;
			return tr.position + tr.rotation * (LocalDir(p) * p.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; }
		Material m_shared;

		public Renderer() { enabled = true; }

		public Material sharedMaterial { get { return m_shared; } set { m_shared = value; } }
		// As in Unity: reading `material` clones the assigned material unless this renderer made it (owns it).
		public Material material
		{
			get
			{
				if (m_shared == null) m_shared = new Material(Shader.Find("Diffuse")) { m_owner = this };
				else if (!ReferenceEquals(m_shared.m_owner, this))
					m_shared = new Material(m_shared) { name = m_shared.name + " (Instance)", m_owner = this };
				return m_shared;
			}
			set { m_shared = value; }
		}

		internal virtual Bounds LocalBounds()
		{
			MeshFilter f = GetComponent<MeshFilter>();
			return f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
		}

		public Bounds bounds { get { return World.WorldBounds(LocalBounds(), transform.localToWorldMatrix); } }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		internal Vector3[] m_positions = new Vector3[0];
		/// <summary>
		/// Empty body: both widths are ignored and nothing is stored, whereas Unity sets the line's
		/// start and end width.
		/// </summary>
		public void SetWidth(float start, float end) { }
		public void SetVertexCount(int count) { Array.Resize(ref m_positions, Math.Max(0, count)); }
		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			m_positions[index] = position;
		}
		/// <summary>
		/// The bounds treat the positions as local to the object's transform, while Unity's
		/// LineRenderer reads them in world space by default (useWorldSpace).
		/// </summary>
		internal override Bounds LocalBounds() { return Bounds.Around(m_positions); }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; }
		public Collider() { enabled = true; }
		/// <summary>
		/// Any collider other than BoxCollider is never hit in this stub, whereas Unity's sphere,
		/// capsule and mesh colliders can be hit.
		/// </summary>
		internal virtual bool Raycast(Ray ray, out float distance, out Vector3 point) { distance = 0; point = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }
		public BoxCollider() { size = Vector3.one; }

		internal override bool Raycast(Ray ray, out float distance, out Vector3 point)
		{
			distance = 0; point = Vector3.zero;
			Matrix4x4 l2w = transform.localToWorldMatrix;
			if (Math.Abs(l2w.Determinant3x3()) < 1e-12f) return false;
			Matrix4x4 w2l = l2w.inverse;
			Vector3 o = w2l.MultiplyPoint3x4(ray.origin), d = w2l.MultiplyVector(ray.direction);
			Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
			double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float lo = Math.Min(min[i], max[i]), hi = Math.Max(min[i], max[i]);
				if (Math.Abs(d[i]) < 1e-12f)
				{
					if (o[i] < lo - 1e-6f || o[i] > hi + 1e-6f) return false;
					continue;
				}
				double t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
				if (t1 > t2) { double t = t1; t1 = t2; t2 = t; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (tmin < 0) return false; // behind the ray, or the origin is inside the box (Unity reports no hit)
			Vector3 lp = o + d * (float)tmin;
			point = l2w.MultiplyPoint3x4(lp);
			distance = Vector3.Distance(ray.origin, point);
			return true;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>
		/// Every enabled collider on an active object is tested whatever its layer, unlike Unity's
		/// default raycast mask, which skips the Ignore Raycast layer.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject g in World.objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.m_components)
				{
					Collider col = c as Collider;
					if (col == null || col.m_destroyed || !col.enabled) continue;
					float d; Vector3 p;
					if (!col.Raycast(ray, out d, out p) || d > distance) continue;
					if (!found || d < hitInfo.distance)
					{
						found = true;
						hitInfo = new RaycastHit { point = p, distance = d, collider = col };
					}
				}
			}
			return found;
		}
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_vertices = new Vector3[0];
		Vector2[] m_uv = new Vector2[0];
		int[] m_triangles = new int[0];
		Bounds m_bounds;
		[NonSerialized] internal object m_owner;

		public Mesh() { }
		internal Mesh Copy() { Mesh m = (Mesh)ShallowCopy(); m.m_destroyed = false; return m; }

		public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); RecalculateBounds(); } }
		public Vector2[] uv { get { return (Vector2[])m_uv.Clone(); } set { m_uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = value == null ? new int[0] : (int[])value.Clone(); } }
		public Bounds bounds { get { return m_bounds; } set { m_bounds = value; } }

		public void Clear()
		{
			m_vertices = new Vector3[0]; m_uv = new Vector2[0]; m_triangles = new int[0]; m_bounds = new Bounds();
		}

		public void RecalculateBounds() { m_bounds = Bounds.Around(m_vertices); }

		/// <summary>
		/// Empty body: no normals are computed or kept, unlike Unity, which fills the mesh's
		/// normals.
		/// </summary>
		public void RecalculateNormals() { }

		/// <summary>
		/// Empty body, whereas Unity reorders the mesh data here.
		/// </summary>
		public void Optimize() { }

		// Primitive meshes: a real cube; the other primitives share a box-shaped mesh with their Unity bounds.
		internal static Mesh Primitive(PrimitiveType type)
		{
			Vector3 half = type == PrimitiveType.Plane ? new Vector3(5, 0, 5)
				: type == PrimitiveType.Capsule || type == PrimitiveType.Cylinder ? new Vector3(0.5f, 1, 0.5f) : new Vector3(0.5f, 0.5f, 0.5f);
			Mesh m = new Mesh();
			m.name = type.ToString();
			if (type == PrimitiveType.Plane)
			{
				m.vertices = new[] { new Vector3(-5, 0, -5), new Vector3(5, 0, -5), new Vector3(-5, 0, 5), new Vector3(5, 0, 5) };
				m.uv = new[] { new Vector2(1, 1), new Vector2(0, 1), new Vector2(1, 0), new Vector2(0, 0) };
				m.triangles = new[] { 0, 2, 1, 2, 3, 1 };
				return m;
			}
			List<Vector3> v = new List<Vector3>();
			List<Vector2> uv = new List<Vector2>();
			List<int> tri = new List<int>();
			Vector3[] dirs = { Vector3.forward, -Vector3.forward, Vector3.up, -Vector3.up, Vector3.right, -Vector3.right };
			foreach (Vector3 n in dirs)
			{
				Vector3 a = Math.Abs(n.y) > 0.5f ? Vector3.right : Vector3.up;
				Vector3 b = Vector3.Cross(n, a);
				int s = v.Count;
				Vector3[] corners = { n - a - b, n + a - b, n - a + b, n + a + b };
				foreach (Vector3 c in corners) { v.Add(Vector3.Scale(c, half)); }
				uv.Add(new Vector2(0, 0)); uv.Add(new Vector2(1, 0)); uv.Add(new Vector2(0, 1)); uv.Add(new Vector2(1, 1));
				tri.AddRange(new[] { s, s + 2, s + 1, s + 2, s + 3, s + 1 });
			}
			m.vertices = v.ToArray(); m.uv = uv.ToArray(); m.triangles = tri.ToArray();
			return m;
		}
	}

	public sealed class MeshFilter : Component
	{
		Mesh m_shared;
		public Mesh sharedMesh { get { return m_shared; } set { m_shared = value; } }
		// As in Unity: reading `mesh` clones the assigned mesh unless this filter made it (owns it); never null.
		public Mesh mesh
		{
			get
			{
				if (m_shared == null) m_shared = new Mesh { m_owner = this };
				else if (!ReferenceEquals(m_shared.m_owner, this))
				{
					Mesh c = m_shared.Copy();
					c.name = m_shared.name + " Instance";
					c.m_owner = this;
					m_shared = c;
				}
				return m_shared;
			}
			set { m_shared = value; }
		}
	}

	public class Shader : Object
	{
		static Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			if (name == null) return null;
			Shader s;
			// Any name gives a shader, made and cached on first use, whereas Unity returns null
			// for a shader it cannot find.
			if (!s_shaders.TryGetValue(name, out s)) s_shaders[name] = s = new Shader { name = name };
			return s;
		}
		/// <summary>
		/// The queue is guessed from the name (3000 if it contains Transparent, else 2000), while
		/// Unity takes it from the shader's Queue tag.
		/// </summary>
		public int renderQueue { get { return name != null && name.Contains("Transparent") ? 3000 : 2000; } }
	}

	public class Material : Object
	{
		Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		int m_renderQueue = -1;
		[NonSerialized] internal object m_owner;

		public Shader shader { get; set; }
		public Color color { get; set; }
		public Vector2 mainTextureScale { get; set; }

		public Material(Shader shader)
		{
			this.shader = shader;
			color = Color.white;
			mainTextureScale = new Vector2(1, 1);
			name = "";
		}
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTextureScale = source.mainTextureScale;
			m_textures = new Dictionary<string, Texture>(source.m_textures);
			m_renderQueue = source.m_renderQueue;
		}

		public Texture mainTexture { get { Texture t; return m_textures.TryGetValue("_MainTex", out t) ? t : null; } set { SetTexture("_MainTex", value); } }
		public int renderQueue
		{
			get { return m_renderQueue >= 0 ? m_renderQueue : shader != null ? shader.renderQueue : 2000; }
			set { m_renderQueue = value; }
		}
		public void SetTexture(string propertyName, Texture texture) { m_textures[propertyName] = texture; }
	}

	public enum TextureFormat { ARGB32 = 5, DXT1 = 10 }

	public class Texture : Object
	{
		internal int m_width, m_height;
		public int width { get { return m_width; } }
		public int height { get { return m_height; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		/// <summary>
		/// The format and mipmap arguments are ignored and only the size is kept, whereas Unity
		/// stores the format and builds mipmaps when asked.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { m_width = width; m_height = height; }

		// Reads the size from a PNG or JPEG header; anything else gives Unity's 8x8 "missing image" size.
		public bool LoadImage(byte[] data)
		{
			int w, h;
			bool ok = ImageHeader.TryRead(data, out w, out h);
			if (!ok) { w = 8; h = 8; }
			m_width = w; m_height = h;
			return ok;
		}
	}

	static class ImageHeader
	{
		public static bool TryRead(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null) return false;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return true;
			}
			if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length)
				{
					if (d[i] != 0xFF) { i++; continue; }
					byte m = d[i + 1];
					if (m == 0xFF) { i++; continue; }
					if (m == 0xD8 || m == 0x01 || (m >= 0xD0 && m <= 0xD7)) { i += 2; continue; }
					int len = (d[i + 2] << 8) | d[i + 3];
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
					{
						h = (d[i + 5] << 8) | d[i + 6];
						w = (d[i + 7] << 8) | d[i + 8];
						return true;
					}
					i += 2 + len;
				}
			}
			return false;
		}
	}

	public enum TextAnchor { MiddleCenter = 4 }

	public sealed class TextMesh : Component
	{
		public string text { get; set; }
		public TextAnchor anchor { get; set; }
		public TextMesh() { text = ""; }
	}

	public sealed class GUIText : Behaviour
	{
		public string text { get; set; }
		public GUIText() { text = ""; }
	}

	public enum WrapMode { Loop = 2 }

	public sealed class Animation : Behaviour
	{
		public WrapMode wrapMode { get; set; }
	}
}
