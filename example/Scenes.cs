// The host's part (not one of the app's scripts): the app's scenes, built in code as the player's
// Host.SceneBuilder (there are no scene files). Names matter: the scripts find these objects by
// name. Every script is added through Player.AddScript, so what the scene sets by name is in place
// and the rest of its public references get placeholders before Awake.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes {

	/// <summary>Build order: Application.LoadLevel(int) loads BuildOrder[index].</summary>
	public static readonly string[] BuildOrder = { "main_test_1", "bench", "menu", "model_viewer" };

	public static void Build(string name) {
		switch (name) {
		case "main_test_1":
			MainTest1();
			break;
		case "bench":
			MakeCamera("Main_Camera", true);
			Persistent();
			Touch();
			break;
		case "menu":
			Menu();
			break;
		case "model_viewer":
			ModelViewer();
			break;
		default:
			Console.WriteLine("no scene named \"" + name + "\": an empty scene");
			break;
		}
	}

	// The AR scene.
	static void MainTest1() {
		Persistent();

		// The GUI camera, which also carries the error/progress screens (raised to depth 10 over the
		// others). The AR cameras stand 2 units in front of the page at the origin (outside the
		// overlay's 300-deep collider), looking along +z with a narrow view: a trackable turned 270
		// degrees about x (LoadDataSet; the cloud target stands turned the same way) shows its face
		// to them, a 0.3 wide page is about 340 pixels wide, and the overlay ContentManager builds
		// at the target's position is under the screen centre.
		GameObject main = MakeCamera("Main_Camera", true);
		ArPose(main);
		main.camera.depth = -10;
		Player.AddScript<Interface_1>(main, null);
		Player.AddScript<ProgressBar>(main, ProgressLayout);
		Player.AddScript<LoadDataSet>(main, null);
		Player.AddScript<DynamicTargetsAndGui>(main, null);

		GameObject container = new GameObject("CameraContainer");
		Camera[] cams = new Camera[4];
		for (int i = 0; i < 3; i++) {
			GameObject cam = MakeCamera("cam_" + i, false);
			ArPose(cam);
			cam.transform.parent = container.transform;
			cams[i] = cam.camera;
		}
		cams[3] = main.camera;
		Player.AddScript<CameraContainer>(container, c => c._cam = cams);

		// The cloud target (its ImageTargetBehaviour is 1 x 1) at the origin, with its video.
		GameObject target = new GameObject("CloudTarget");
		target.transform.Rotate(270, 0, 0);
		ImageTargetBehaviour itb = Player.AddScript<ImageTargetBehaviour>(target, null);
		Player.AddScript<ContentManager>(target, c => {
			c.CloudRecoTargetGameObject = target;
			c.mTrackableBehaviour = itb;
		});
		GameObject video = new GameObject("Video");
		video.transform.parent = target.transform;
		Player.AddScript<VideoPlaybackBehaviour>(video, v => v.AutoPlay = true);

		GameObject cloud = new GameObject("CloudRecognition");
		Player.AddScript<CloudRecoBehaviour>(cloud, null);
		Player.AddScript<CloudRecoEventHandler>(cloud, h => h.ImageTargetTemplate = itb);

		Touch();
		HiddenModels();
	}

	// The progress and error screens' layout, in ProgressBar's 2560x1600 design units ("cc": a
	// positive x moves left and a positive y up by half its value), as the scene sets it: caption
	// above the bar, two bg strips masking the bar outside its frame, counters below, cancel to the
	// right and the OK button below the error text, clear of the page at the screen centre.
	static void ProgressLayout(ProgressBar p) {
		p.y1 = 300; p.y2 = 0; p.y3 = -500; p.w1 = 582; p.x1 = 3582; p.x2 = -3582;
		p.yy1 = -250; p.xx5 = 700; p.xx7 = 400; p.xx1 = 240; p.xx4 = -100; p.xx3 = -260; p.xx2 = -420; p.xx6 = -700;
		p.xx10 = -1400; p.y_error = 200; p.x_OK = 0; p.y_OK = -600;
	}

	// The menu of page sets. Its download path (ScrollMenu -> ProgressBar.Show*) reads and writes
	// Interface_1's audio_gui_is_enable and touched through FindObjectOfType, so the camera also
	// carries an Interface_1, unchecked (disabled): it is found and its fields work, but it does
	// not run (no Start, no AR screens drawn over the menu, no touch scrolling).
	static void Menu() {
		Persistent();
		GameObject main = MakeCamera("Main_Camera", true);
		main.camera.depth = -10;
		Player.AddScript<ScrollMenu>(main, s => s.scroll_begin = -2000);
		Player.AddScript<ProgressBar>(main, ProgressLayout);
		Player.AddScript<Interface_1>(main, i => i.enabled = false);
		Touch();
	}

	// The 3D viewer: Rotate3dModelMaker clones the model PersistentScript1.org_model_3d_name names.
	static void ModelViewer() {
		MakeCamera("Main_Camera", true);
		HiddenModels();
		GameObject parent = new GameObject("Parent");
		Player.AddScript<Rotate3dModelMaker>(parent, r => r.parent = parent);
	}

	static GameObject MakeCamera(string name, bool main) {
		GameObject go = new GameObject(name);
		if (main)
			go.tag = "MainCamera";
		go.AddComponent<Camera>();
		go.transform.position = new Vector3(0, 0, -10);
		return go;
	}

	static void ArPose(GameObject cam) {
		cam.transform.position = new Vector3(0, 0, -2);
		cam.camera.fieldOfView = 20;
	}

	// The persistent object, unless one survived from an earlier scene (it is DontDestroyOnLoad).
	static void Persistent() {
		if (Host.Objects.Any(o => o != null && o.name == "PersistentObject"))
			return;
		GameObject go = new GameObject("PersistentObject");
		go.tag = "permenentGMO";
		Player.AddScript<PersistentScript1>(go, null);
	}

	static void Touch() {
		Player.AddScript<EasyTouch>(new GameObject("EasyTouch"), null);
	}

	// The original 3D models that content and the viewer clone by name: active (GameObject.Find
	// sees them) but with renderers and colliders off.
	static void HiddenModels() {
		GameObject chair = GameObject.CreatePrimitive(PrimitiveType.Cube);
		chair.name = "model_chair";
		GameObject car = new GameObject("model_car");
		GameObject body = GameObject.CreatePrimitive(PrimitiveType.Cube);
		body.name = "car_body";
		body.transform.localScale = new Vector3(2, 0.5f, 1);
		body.transform.parent = car.transform;
		GameObject roof = GameObject.CreatePrimitive(PrimitiveType.Cube);
		roof.name = "car_roof";
		roof.transform.position = new Vector3(0, 0.5f, 0);
		roof.transform.parent = car.transform;
		foreach (GameObject model in new[] { chair, car }) {
			foreach (Renderer r in model.GetComponentsInChildren<Renderer>(true))
				r.enabled = false;
			foreach (Collider c in model.GetComponentsInChildren<Collider>(true))
				c.enabled = false;
		}
	}
}
