using UnityEngine;

/// <summary>
/// Tap target that Pct and Model3D put on their object. A tap acts by the action code (f[21]):
/// 0 opens the link with Application.OpenURL, 1 opens the 3D viewer scene with the model,
/// 2 shows (or hides) the menu: one button per MenuElement entry, its MenuTexture icon at
/// (linkPositionX, linkPositionY) on a 1280x800 design screen from the top left, acting by its
/// MenuElementSubAction code in the same way (0: the link in the entry, 1: the viewer with the
/// model named in the entry, or this button's model when the entry is empty).
/// </summary>
public class LinkButton : MonoBehaviour
{
	public string org_model_3d_name;
	public Texture2D model_3d_texture;

	public float action;
	public string link;
	public Texture2D[] MenuTexture;
	public float[] linkPositionX;
	public float[] linkPositionY;
	public string[] MenuElementSubAction;
	public string[] MenuElement;

	public bool show_menu = false;

	// Side of a menu icon on the 1280x800 design screen.
	float menu_icon_size = 128;

	public void SetParameter(float _action, string _link, Texture2D[] _MenuTexture, float _f_22,
							GameObject _link_gmo, float[] _f_40_43, float _f_39,
							float[] _linkPositionX, float[] _linkPositionY,
							string[] _MenuElementSubAction, string[] _MenuElement)
	{
		action = _action;
		link = _link;
		MenuTexture = _MenuTexture;
		linkPositionX = _linkPositionX;
		linkPositionY = _linkPositionY;
		MenuElementSubAction = _MenuElementSubAction;
		MenuElement = _MenuElement;
	}

	void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
	}

	void OnDisable()
	{
		UnsubscribeEvent();
	}

	void OnDestroy()
	{
		UnsubscribeEvent();
	}

	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
	}

	void Start ()
	{
	}

	void Update ()
	{
	}

	public void On_TouchStart(Gesture gesture)
	{
		if (gesture.pickObject == gameObject) {
			// A progress or error screen is up: the tap belongs to it.
			if (GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above) {
				return;
			}
			if (action > 1.5f && action < 2.5f) {
				show_menu = !show_menu;
			}
			else {
				DoAction(action, link, org_model_3d_name);
			}
		}
	}

	void OnGUI()
	{
		if (show_menu) {
			for (int k = 0; k < MenuElementSubAction.Length; k++) {
				if (k >= MenuTexture.Length || k >= linkPositionX.Length || k >= linkPositionY.Length || k >= MenuElement.Length
					|| MenuElementSubAction[k].Trim() == string.Empty) {
					continue;
				}
				Rect icon_rect = PersistentScript1.ResizeGUI(new Rect(linkPositionX[k], linkPositionY[k], menu_icon_size, menu_icon_size), "lt");
				if (MenuTexture[k] != null) {
					GUI.DrawTexture(icon_rect, MenuTexture[k]);
				}
				if (GUI.Button(icon_rect, string.Empty)) {
					show_menu = false;
					float sub_action;
					float.TryParse(MenuElementSubAction[k], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out sub_action);
					string model_name = MenuElement[k].Trim() == string.Empty ? org_model_3d_name : MenuElement[k].Trim();
					DoAction(sub_action, MenuElement[k].Trim(), model_name);
				}
			}
		}
	}

	/// <summary>
	/// 0: open the link; 1: the 3D viewer with the model; anything else does nothing.
	/// </summary>
	void DoAction(float _action, string _link, string _model_name)
	{
		if (_action > -0.5f && _action < 0.5f) {
			print("LinkButton: open " + _link);
			Application.OpenURL(_link);
		}
		else if (_action > 0.5f && _action < 1.5f) {
			if (_model_name == null || _model_name == string.Empty) {
				print("LinkButton: no model for the viewer");
				return;
			}
			PersistentScript1 ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
			ps1.org_model_3d_name = _model_name;
			ps1.model_3d_texture = _model_name == org_model_3d_name ? model_3d_texture : null;
			// The page containers are objects of this scene and go with it, so a page found again
			// later is fetched anew (its JSON stays in jsonInRamDic, its assets in the cache).
			ps1.current_name_tracker = null;
			ps1.main1ContainerInRamDic.Clear();
			print("LinkButton: 3D viewer with " + _model_name);
			Application.LoadLevel("model_viewer");
		}
	}
}
