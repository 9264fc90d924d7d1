// Stand-in for the iTween tweening library: Hash, ValueTo, MoveTo, ScaleTo, RotateTo and FadeTo with
// delay, time, easetype, islocal, x/y/z, alpha, from/to and the onstart/onupdate/oncomplete
// messages. Written from this project's callers (CFX_Touch, ProgressBar, Pct, Model3D, SlideShow,
// OnTouchScript(1), ContentManager, GUITimebarController, timebar_collider_touch, fwd_bcw_sound,
// web_Drawing, sound_test_bench, movingfinishedtest, destroyANDitween) and the easing maths.
// Each tween is an iTween component added to the tweened GameObject, so it ends with its object
// and several tweens on one object run side by side. Its Update counts Time.deltaTime: after
// "delay" seconds (default 0) it takes the start values from the object, sends onstart, and for
// "time" seconds (default 1) applies start + (end - start) * ease(elapsed / time); at the end it
// applies the end values exactly, sends oncomplete and removes itself. A time within 0.1 ms of the
// end counts as the end (so 50 frames of 0.02 s make one second). Messages go by SendMessage
// (DontRequireReceiver) to "onstarttarget", "onupdatetarget", "oncompletetarget" (default: the
// tweened object); the onupdate value is a float, which SendMessage converts to the receiver's
// parameter type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeInCubic,
		easeOutCubic,
		easeInOutCubic,
		easeInQuart,
		easeOutQuart,
		easeInOutQuart,
		easeInQuint,
		easeOutQuint,
		easeInOutQuint,
		easeInSine,
		easeOutSine,
		easeInOutSine,
		easeInExpo,
		easeOutExpo,
		easeInOutExpo,
		easeInCirc,
		easeOutCirc,
		easeInOutCirc,
		linear,
		spring,
		easeInBounce,
		easeOutBounce,
		easeInOutBounce,
		easeInBack,
		easeOutBack,
		easeInOutBack,
		easeInElastic,
		easeOutElastic,
		easeInOutElastic,
		punch
	}

	private enum Kind { Value, Move, Scale, Rotate, Fade }

	private const float EndTolerance = 0.0001f;

	private Kind kind;
	private Hashtable args;
	private float delay;
	private float time;
	private EaseType easeType;
	private bool isLocal;
	private float elapsed;
	private bool running;
	private bool done;

	private float fromValue, toValue;
	private Vector3 fromVector, toVector;
	private List<Material> materials = new List<Material>();
	private List<float> fromAlpha = new List<float>();

	// ---- the library's API ---------------------------------------------------------------

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
			throw new ArgumentException("iTween.Hash needs name, value pairs");
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	// "from" to "to" (numbers); each frame the value goes to "onupdate".
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Value);
	}

	// "x", "y", "z": position (world, or local with "islocal" true); axes not given keep theirs.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move);
	}

	// "x", "y", "z": localScale.
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale);
	}

	// "x", "y", "z": euler angles in degrees (world, or local with "islocal" true), each axis the
	// short way round.
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Rotate);
	}

	// "alpha": the alpha of the material colour of the object's and its children's renderers.
	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Fade);
	}

	private static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (args == null)
			args = new Hashtable();
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Number(args, "delay", 0f);
		tween.time = Number(args, "time", 1f);
		tween.easeType = Ease(args["easetype"]);
		tween.isLocal = args["islocal"] is bool && (bool)args["islocal"];
	}

	// ---- the tween -----------------------------------------------------------------------

	void Update()
	{
		if (args == null)
		{
			// A copy made by Instantiate: its settings are not serialised, so it has nothing to do.
			Destroy(this);
			return;
		}
		if (done)
			return;
		elapsed += Time.deltaTime;
		if (!running)
		{
			if (elapsed < delay - EndTolerance)
				return;
			running = true;
			Begin();
			Send("onstart", "onstarttarget", null);
			if (done)
				return;
		}
		float t = elapsed - delay;
		if (t >= time - EndTolerance)
		{
			Finish();
			return;
		}
		Apply(Evaluate(easeType, t / time), false);
	}

	private void Begin()
	{
		switch (kind)
		{
		case Kind.Value:
			fromValue = Number(args, "from", 0f);
			toValue = Number(args, "to", 0f);
			break;
		case Kind.Move:
			fromVector = isLocal ? transform.localPosition : transform.position;
			toVector = Axes(fromVector);
			break;
		case Kind.Scale:
			fromVector = transform.localScale;
			toVector = Axes(fromVector);
			break;
		case Kind.Rotate:
			fromVector = isLocal ? transform.localEulerAngles : transform.eulerAngles;
			toVector = Axes(fromVector);
			break;
		case Kind.Fade:
			toValue = Number(args, "alpha", 0f);
			foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
			{
				Material m = r.material;
				if (m == null)
					continue;
				materials.Add(m);
				fromAlpha.Add(m.color.a);
			}
			break;
		}
	}

	private void Finish()
	{
		done = true;
		Apply(1f, true);
		Destroy(this);
		Send("oncomplete", "oncompletetarget", null);
	}

	// p is the eased fraction: 0 at the start values, 1 at the end values (may overshoot).
	private void Apply(float p, bool end)
	{
		switch (kind)
		{
		case Kind.Value:
			Send("onupdate", "onupdatetarget", end ? toValue : fromValue + (toValue - fromValue) * p);
			break;
		case Kind.Move:
			if (isLocal)
				transform.localPosition = end ? toVector : Lerp(fromVector, toVector, p);
			else
				transform.position = end ? toVector : Lerp(fromVector, toVector, p);
			break;
		case Kind.Scale:
			transform.localScale = end ? toVector : Lerp(fromVector, toVector, p);
			break;
		case Kind.Rotate:
			Vector3 angles = toVector;
			if (!end)
			{
				angles = new Vector3(fromVector.x + DeltaAngle(fromVector.x, toVector.x) * p,
					fromVector.y + DeltaAngle(fromVector.y, toVector.y) * p,
					fromVector.z + DeltaAngle(fromVector.z, toVector.z) * p);
			}
			if (isLocal)
				transform.localEulerAngles = angles;
			else
				transform.eulerAngles = angles;
			break;
		case Kind.Fade:
			for (int i = 0; i < materials.Count; i++)
			{
				if (materials[i] == null)
					continue;
				Color c = materials[i].color;
				c.a = end ? toValue : fromAlpha[i] + (toValue - fromAlpha[i]) * p;
				materials[i].color = c;
			}
			break;
		}
	}

	private void Send(string message, string targetKey, object value)
	{
		string name = args[message] as string;
		if (string.IsNullOrEmpty(name))
			return;
		GameObject target = args[targetKey] as GameObject;
		if (args[targetKey] == null)
			target = gameObject;
		if (target == null)
			return;
		if (value == null)
			target.SendMessage(name, SendMessageOptions.DontRequireReceiver);
		else
			target.SendMessage(name, value, SendMessageOptions.DontRequireReceiver);
	}

	// ---- helpers -------------------------------------------------------------------------

	private Vector3 Axes(Vector3 start)
	{
		return new Vector3(Number(args, "x", start.x), Number(args, "y", start.y), Number(args, "z", start.z));
	}

	private static Vector3 Lerp(Vector3 a, Vector3 b, float p)
	{
		return new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);
	}

	// The signed difference from a to b in degrees, between -180 and 180.
	private static float DeltaAngle(float a, float b)
	{
		float d = (b - a) % 360f;
		if (d > 180f)
			d -= 360f;
		if (d < -180f)
			d += 360f;
		return d;
	}

	private static float Number(Hashtable args, string key, float fallback)
	{
		object v = args[key];
		if (v == null || v is string || !(v is IConvertible))
			return fallback;
		return Convert.ToSingle(v, CultureInfo.InvariantCulture);
	}

	// An EaseType, or its name; anything else gives the default easeOutExpo.
	private static EaseType Ease(object v)
	{
		if (v is EaseType)
			return (EaseType)v;
		EaseType named;
		if (v is string && Enum.TryParse<EaseType>((string)v, out named) && Enum.IsDefined(typeof(EaseType), named))
			return named;
		return EaseType.easeOutExpo;
	}

	// ---- easing curves: t from 0 to 1, 0 at the start, 1 at the end ------------------------

	private static float Evaluate(EaseType ease, float t)
	{
		switch (ease)
		{
		case EaseType.linear: return t;
		case EaseType.spring: return Spring(t);
		case EaseType.punch: return Punch(t);
		}
		string name = ease.ToString();
		string family;
		if (name.StartsWith("easeInOut"))
		{
			family = name.Substring(9);
			if (t < 0.5f)
				return In(family, 2f * t, true) / 2f;
			return 1f - In(family, 2f - 2f * t, true) / 2f;
		}
		if (name.StartsWith("easeOut"))
			return 1f - In(name.Substring(7), 1f - t, false);
		return In(name.Substring(6), t, false);
	}

	// The ease-in curve of each family; ease-out is its mirror 1 - In(1 - t), ease-in-out the
	// two halves joined (Back overshoots further and Elastic swings slower in the in-out form).
	private static float In(string family, float t, bool inOut)
	{
		switch (family)
		{
		case "Quad": return t * t;
		case "Cubic": return t * t * t;
		case "Quart": return t * t * t * t;
		case "Quint": return t * t * t * t * t;
		case "Sine": return 1f - Mathf.Cos(t * Mathf.PI / 2f);
		case "Expo": return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
		case "Circ": return 1f - Mathf.Sqrt(Mathf.Max(0f, 1f - t * t));
		case "Back":
			float s = inOut ? 1.70158f * 1.525f : 1.70158f;
			return t * t * ((s + 1f) * t - s);
		case "Elastic":
			if (t <= 0f)
				return 0f;
			if (t >= 1f)
				return 1f;
			float period = inOut ? 0.45f : 0.3f;
			return -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1f - period / 4f) * 2f * Mathf.PI / period);
		case "Bounce":
			return 1f - BounceOut(1f - t);
		}
		return t;
	}

	// Four falling parabolas, each bounce a quarter the height of the last.
	private static float BounceOut(float t)
	{
		const float n = 7.5625f;
		const float d = 2.75f;
		if (t < 1f / d)
			return n * t * t;
		if (t < 2f / d)
		{
			t -= 1.5f / d;
			return n * t * t + 0.75f;
		}
		if (t < 2.5f / d)
		{
			t -= 2.25f / d;
			return n * t * t + 0.9375f;
		}
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}

	// A damped spring: passes the end at 1/6 of the time, overshoots by about a third and settles
	// in one more swing.
	private static float Spring(float t)
	{
		return 1f - Mathf.Pow(1f - t, 2.5f) * Mathf.Cos(3f * Mathf.PI * t);
	}

	// A hit: passes the end at 1/12 of the time, overshoots by more than half the distance and
	// shakes about the end with quickly shrinking swings.
	private static float Punch(float t)
	{
		return 1f - Mathf.Pow(1f - t, 3f) * Mathf.Cos(6f * Mathf.PI * t);
	}
}
