// The scenes shown before the game: the publisher's logo ("Logo_fenvebex"), the studio's animated logo ("Logo")
// and, in a tester build, the SDK test scene ("TestScene").
using Spine.Unity;
using UnityEngine;
using static Placeholders;

public static class LogoScenes
{
	public static void BuildPublisherLogo ()
	{
		GameObject[] roots = Stage (out Transform ui);
		Logo_fenvebex logo = Child<Logo_fenvebex> (ui, "Logo");
		logo.publishInfo = Child<UISprite> (logo.transform, "PublishInfo", new Vector3 (0, -400, 0)).gameObject;
		logo.cameraFade = Fade (ui);
		Activate (roots);
	}

	public static void BuildStudioLogo ()
	{
		GameObject[] roots = Stage (out Transform ui);
		Logo logo = Child<Logo> (ui, "Logo");
		var data = new SkeletonDataAsset { name = "logo_SkeletonData" };
		data.animations.Add (("animation", 2f));
		SkeletonAnimation spine = Child<SkeletonAnimation> (logo.transform, "LogoSpine");
		spine.skeletonDataAsset = data;
		SKAnimTrigger trigger = spine.gameObject.AddComponent<SKAnimTrigger> ();
		trigger.skAnim = spine;
		trigger.turnOn = "animation";
		trigger.onFinishHandles.Add (new EventDelegate (logo, "AnimFinish"));
		logo.skAnimTrigger = trigger;
		logo.cameraFade = Fade (ui);
		Activate (roots);
	}

	/// <summary>A tester build's first scene: a camera and the SDK test scene with the shop's products and two price rates.</summary>
	public static void BuildTestScene ()
	{
		GameObject cam = Root ("Main Camera");
		MainCamera (cam);
		GameObject root = Root ("TestScene");
		TestScene test = root.AddComponent<TestScene> ();
		test.productIds = MainScene.ProductIds;
		test.priceRates = new[] { 1f, 0.5f };
		Activate (new[] { cam, root });
	}

	/// <summary>A main camera and an NGUI root with its camera, as inactive roots until the scene is wired.</summary>
	internal static GameObject[] Stage (out Transform uiRoot)
	{
		GameObject cam = Root ("Main Camera");
		MainCamera (cam);
		GameObject root = Root ("UI Root");
		NGUIRoot (root);
		uiRoot = root.transform;
		return new[] { cam, root };
	}

	/// <summary>A scene root that stays inactive (no Awake) until Activate, as a scene is wired before it wakes.</summary>
	internal static GameObject Root (string name)
	{
		var go = new GameObject (name);
		go.SetActive (false);
		return go;
	}

	internal static void Activate (GameObject[] roots)
	{
		foreach (GameObject go in roots) go.SetActive (true);
	}

	internal static Camera MainCamera (GameObject go)
	{
		go.tag = "MainCamera";
		go.transform.localPosition = new Vector3 (0, 0, -10);
		Camera cam = go.AddComponent<Camera> ();
		cam.orthographicSize = 5.4f;
		cam.cullingMask = ~(1 << UILayer);
		return cam;
	}

	/// <summary>NGUI's "UI Root" (1080 UI pixels high) with its event camera, which sees only the UI layer.</summary>
	internal static UICamera NGUIRoot (GameObject root)
	{
		root.layer = UILayer;
		root.AddComponent<UIRoot> ().manualHeight = 1080;
		GameObject go = Child (root.transform, "Camera");
		Camera cam = go.AddComponent<Camera> ();
		cam.orthographicSize = 1f;
		cam.depth = 1f;
		cam.cullingMask = 1 << UILayer;
		UICamera uiCamera = go.AddComponent<UICamera> ();
		uiCamera.eventReceiverMask = 1 << UILayer;
		return uiCamera;
	}

	/// <summary>A full-screen black sprite that CameraFade fades in and out.</summary>
	internal static CameraFade Fade (Transform parent)
	{
		GameObject go = Child (parent, "CameraFade");
		go.AddComponent<UIPanel> ().depth = 100;
		UISprite sprite = go.AddComponent<UISprite> ();
		sprite.width = 1920;
		sprite.height = 1080;
		sprite.color = Color.black;
		return go.AddComponent<CameraFade> ();
	}
}
