using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Text item: a TextMesh whose text comes from the URL s[2] (or s[2] + a random variant number
/// between f[42] and f[43], shared by the Txt items with the same i[0]) through a TextIsInUrl,
/// shaped by PersianRenderer. It is placed, turned, moved and faded with the same f layout as Pct.
/// </summary>
public class Txt
{
	public GameObject MAIN_PARENT;
	public GameObject txt_obj;
	public int num;
	public float X, Y, Z, W, H;
	int z;
	public List<string> s = new List<string>();
	public List<float> f = new List<float>();
	List<int> iii = new List<int>();
	TextMesh text_mesh;
	PersianRenderer.NumberMode numbermode;

	public Txt(int _num, float _X, float _Y, float _Z, float _W, float _H, int _z,
				float[] _f,
				string[] _s,
				int[] _i, GameObject _parent)
	{
		num = _num;
		X = _X; Y = _Y; Z = _Z; W = _W; H = _H;
		z = _z + 1;
		s.AddRange(_s);
		f.AddRange(_f);
		iii.AddRange(_i);
		MAIN_PARENT = _parent;

		// The Y values for start, in-target and out-target are negated, as in Pct.
		f[5] = f[5] * (-1);
		f[7] = f[7] * (-1);
		f[9] = f[9] * (-1);

		// Milliseconds to seconds for iTween; the out-delay counts after the in-phase.
		f[17] = f[17] / 1000f;
		f[18] = f[18] / 1000f;
		f[19] = f[19] / 1000f;
		f[20] = f[20] / 1000f;
		f[19] = f[19] + f[17] + f[18];

		// Under the page from the start, so it goes with the page while its text is on the way.
		txt_obj = new GameObject("txt_" + num.ToString());
		txt_obj.transform.parent = MAIN_PARENT.transform;
		txt_obj.transform.localPosition = new Vector3(X + f[4], Y + f[5], Z);
		txt_obj.transform.localRotation = Quaternion.identity;
		txt_obj.transform.localScale = new Vector3(0, 0, 0);

		text_mesh = txt_obj.AddComponent<TextMesh>();
		if (txt_obj.renderer == null) {
			txt_obj.AddComponent<MeshRenderer>();
		}
		text_mesh.anchor = TextAnchor.MiddleCenter;
		text_mesh.text = string.Empty;
		txt_obj.renderer.material.renderQueue = z * 5 + 1;

		TextIsInUrl tiiu = txt_obj.AddComponent<TextIsInUrl>();
		tiiu.id = iii[0];
		tiiu.ReadURL(this);
	}

	public void ContinueCreatText(string text)
	{
		text_mesh.text = PersianRenderer.PersianRenderer.RenderStr(text.Trim(), numbermode);
		SetParentAndOthers();
	}

	public void SetParentAndOthersOnError()
	{
		text_mesh.text = string.Empty;
		SetParentAndOthers();
	}

	/// <summary>
	/// Size f[3] (the text's height), turn -f[10], start alpha, then the in and out tweens.
	/// </summary>
	void SetParentAndOthers()
	{
		txt_obj.transform.parent = MAIN_PARENT.transform;
		txt_obj.transform.localPosition = new Vector3(X + f[4], Y + f[5], Z);
		txt_obj.transform.localRotation = Quaternion.Euler(0f, 0f, -1f * f[10]);
		txt_obj.transform.localScale = new Vector3(f[3], f[3], 1);

		Color alpha_tempColor = txt_obj.renderer.material.color;
		txt_obj.renderer.material.color = new Color(alpha_tempColor.r, alpha_tempColor.g, alpha_tempColor.b, 1);
		if (f[11] > .5 && f[11] < 1.5 && f[15] > .5 && f[15] < 1.5)
		{
			txt_obj.renderer.material.color = new Color(alpha_tempColor.r, alpha_tempColor.g, alpha_tempColor.b, 0);
		}

		tween_1();
		tween_2();
	}

	public void tween_1()
	{
		if (f[11] > .5 && f[11] < 1.5)
		{
			if (f[13] > .5 && f[13] < 1.5)
			{
				iTween.MoveTo(txt_obj, iTween.Hash(
														"islocal", true,
														"x", X + f[6],
														"y", Y + f[7],
														"delay", f[17],
														"time", f[18],
														"easetype", TranslateEase(s[0])
														));
			}
			if (f[15] > .5 && f[15] < 1.5)
			{
				iTween.FadeTo(txt_obj, iTween.Hash("alpha", 1,
													"delay", f[17],
													"time", f[18],
													"easetype", TranslateEase(s[0])));
			}
		}
	}

	public void tween_2()
	{
		if (f[12] > .5 && f[12] < 1.5)
		{
			if (f[14] > .5 && f[14] < 1.5)
			{
				iTween.MoveTo(txt_obj, iTween.Hash(
														"islocal", true,
														"x", X + f[8],
														"y", Y + f[9],
														"delay", f[19],
														"time", f[20],
														"easetype", TranslateEase(s[1])
														));
			}
			if (f[16] > .5 && f[16] < 1.5)
			{
				iTween.FadeTo(txt_obj, iTween.Hash("alpha", 0,
													"delay", f[19],
													"time", f[20],
													"easetype", TranslateEase(s[1])));
			}
		}
	}

	/// <summary>
	/// An iTween ease by its exact name; anything else gives easeInOutQuad.
	/// </summary>
	iTween.EaseType TranslateEase(string str_ease)
	{
		if (str_ease != null && System.Enum.IsDefined(typeof(iTween.EaseType), str_ease))
			return (iTween.EaseType)System.Enum.Parse(typeof(iTween.EaseType), str_ease);

		return iTween.EaseType.easeInOutQuad;
	}
}
