/*
 * Static helpers shared by the game's scripts: spawning and clearing children, turning triggers and
 * replaying tweens, the music volume (kept in the save data as "Music"), conversions between the
 * screen, the world camera and the NGUI camera, picks of 2D, 3D and NGUI colliders under a finger,
 * angle and curve maths, seeded random numbers, screenshots and a few platform calls. World units
 * are 100 design pixels, so a camera of orthographic size 5.4 shows 1080 pixels.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class EgoTool
{
	/// <summary>
	/// Design pixels in one world unit; FixCamera sizes the camera with it.
	/// </summary>
	internal const float pixelsPerUnit = 100f;

	private static float music = -1f;

	#region Objects

	/// <summary>
	/// Clones prefab under parent, keeping the prefab's local position, rotation and scale.
	/// </summary>
	public static GameObject Instance(GameObject prefab, Transform parent)
	{
		if (prefab == null)
		{
			return null;
		}
		GameObject obj = Object.Instantiate(prefab);
		obj.transform.SetParent(parent, false);
		return obj;
	}

	public static void CleanChildren(Transform parent)
	{
		for (int i = parent.childCount - 1; i >= 0; i--)
		{
			GameObject child = parent.GetChild(i).gameObject;
			if (Application.isPlaying)
			{
				Object.Destroy(child);
			}
			else
			{
				Object.DestroyImmediate(child);
			}
		}
	}

	public static void TurnTriggers(TriggerObject[] triggers, bool turnOn)
	{
		if (triggers == null)
		{
			return;
		}
		foreach (TriggerObject trigger in triggers)
		{
			if (trigger == null)
			{
				continue;
			}
			if (turnOn)
			{
				trigger.TurnOn();
			}
			else
			{
				trigger.TurnOff();
			}
		}
	}

	public static void ReplayUITweener(UITweener tween)
	{
		ReplayUITweener(tween, true, true);
	}

	public static void ReplayUITweener(UITweener tween, bool forward)
	{
		ReplayUITweener(tween, forward, true);
	}

	/// <summary>
	/// Plays tween in the given direction; with reset it first goes back to the start of that
	/// direction (factor 0 forward, 1 in reverse).
	/// </summary>
	public static void ReplayUITweener(UITweener tween, bool forward, bool reset)
	{
		if (tween == null)
		{
			return;
		}
		if (reset)
		{
			tween.tweenFactor = forward ? 0f : 1f;
		}
		tween.Play(forward);
	}

	#endregion

	#region Audio

	public static void PlayAudio(AudioClip clip)
	{
		if (clip == null)
		{
			return;
		}
		AudioSourceControll.Instance.PlaySound(clip);
	}

	/// <summary>
	/// Volume of the background music (0..1, default 1), saved as "Music" and applied to the
	/// manager's music source.
	/// </summary>
	public static float musicVolume
	{
		get
		{
			if (music < 0)
			{
				music = DataManager.GetData("Music", 1f);
			}
			return music;
		}
		set
		{
			music = Mathf.Clamp01(value);
			DataManager.SetData("Music", music);
			if (EgoManager.Current != null && EgoManager.Current.bgmSource != null)
			{
				EgoManager.Current.bgmSource.volume = music;
			}
		}
	}

	#endregion

	#region Positions and picks

	/// <summary>
	/// World point under a screen point on the main camera, at z 0.
	/// </summary>
	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Vector3 pos = Camera.main.ScreenToWorldPoint(screenPos);
		pos.z = 0;
		return pos;
	}

	public static Vector3 WorldToScreenPos(Vector3 worldPos)
	{
		return Camera.main.WorldToScreenPoint(worldPos);
	}

	/// <summary>
	/// Position in the NGUI camera's world that lies on screen over worldPos, at z 0.
	/// </summary>
	public static Vector3 WorldToNGUIPosition(Vector3 worldPos)
	{
		Camera cam = NGUICamera;
		if (cam == null)
		{
			cam = Camera.main;
		}
		Vector3 pos = cam.ScreenToWorldPoint(WorldToScreenPos(worldPos));
		pos.z = 0;
		return pos;
	}

	/// <summary>
	/// The nearest NGUI collider under a screen point, seen through the UI camera, or null (also
	/// when there is no UI camera).
	/// </summary>
	public static GameObject PickNGUIObject(Vector2 screenPos)
	{
		Camera cam = NGUICamera;
		RaycastHit hit;
		if (cam != null && Physics.Raycast(cam.ScreenPointToRay(screenPos), out hit, Mathf.Infinity, cam.cullingMask))
		{
			return hit.collider.gameObject;
		}
		return null;
	}

	public static GameObject PickObject2D(Vector2 screenPos, Camera camera, LayerMask layer)
	{
		Vector3 worldPos = camera.ScreenToWorldPoint(screenPos);
		Collider2D coll = Physics2D.OverlapPoint(worldPos, layer);
		return coll != null ? coll.gameObject : null;
	}

	/// <summary>
	/// The first collider's object under the finger, or null; see GetPicksByFinger.
	/// </summary>
	public static GameObject GetPickByFinger(Vector2 fingerPos, LayerMask layer, bool throughUI)
	{
		List<GameObject> list = GetPicksByFinger(fingerPos, layer, throughUI);
		return list.Count > 0 ? list[0] : null;
	}

	/// <summary>
	/// Objects of the 2D colliders in layer under the finger on the main camera, then those of the 3D
	/// colliders, nearest first and each object once. Unless throughUI is set, an NGUI collider under
	/// the finger hides them and the list is empty.
	/// </summary>
	public static List<GameObject> GetPicksByFinger(Vector2 fingerPos, LayerMask layer, bool throughUI)
	{
		List<GameObject> list = new List<GameObject>();
		if (!throughUI && PickNGUIObject(fingerPos) != null)
		{
			return list;
		}
		Collider2D[] colls = Physics2D.OverlapPointAll(GetWorldPos(fingerPos), layer);
		foreach (Collider2D coll in colls)
		{
			list.Add(coll.gameObject);
		}
		RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(fingerPos), Mathf.Infinity, layer);
		System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
		foreach (RaycastHit hit in hits)
		{
			if (!list.Contains(hit.collider.gameObject))
			{
				list.Add(hit.collider.gameObject);
			}
		}
		return list;
	}

	/// <summary>
	/// Screen size in design pixels for a camera of the given orthographic size.
	/// </summary>
	public static Vector2 GetCameraSizeInPixel(float orthographicSize)
	{
		float height = orthographicSize * 2 * pixelsPerUnit;
		float width = height * Screen.width / Screen.height;
		return new Vector2(width, height);
	}

	/// <summary>
	/// The camera of the manager's UICamera, or null.
	/// </summary>
	private static Camera NGUICamera
	{
		get
		{
			if (EgoManager.Current != null && EgoManager.Current.nguiCamera != null)
			{
				return EgoManager.Current.nguiCamera.GetComponent<Camera>();
			}
			return null;
		}
	}

	#endregion

	#region Maths

	/// <summary>
	/// A number from min (included) to max (excluded), always the same for the same seed.
	/// </summary>
	public static int RandomRange(int min, int max, int seed)
	{
		if (max <= min)
		{
			return min;
		}
		return new System.Random(seed).Next(min, max);
	}

	/// <summary>
	/// The angle brought into 0..360 (360 excluded).
	/// </summary>
	public static float RotationBetween360(float angle)
	{
		angle %= 360f;
		if (angle < 0)
		{
			angle += 360f;
		}
		return angle;
	}

	/// <summary>
	/// point turned about the origin by angle degrees, counter-clockwise.
	/// </summary>
	public static Vector3 Rotation2Point(Vector2 point, float angle)
	{
		float rad = angle * Mathf.Deg2Rad;
		float cos = Mathf.Cos(rad);
		float sin = Mathf.Sin(rad);
		return new Vector3(point.x * cos - point.y * sin, point.x * sin + point.y * cos, 0);
	}

	/// <summary>
	/// angle moved by whole turns to lie within half a turn of target, so a tween from it to target
	/// takes the short way round.
	/// </summary>
	public static float GetNearestRotation(float target, float angle)
	{
		float diff = RotationBetween360(angle - target);
		if (diff > 180f)
		{
			diff -= 360f;
		}
		return target + diff;
	}

	public static EgoDirection GetReverseDir(EgoDirection dir)
	{
		switch (dir)
		{
			case EgoDirection.left:
				return EgoDirection.right;
			case EgoDirection.right:
				return EgoDirection.left;
			case EgoDirection.up:
				return EgoDirection.down;
			case EgoDirection.down:
				return EgoDirection.up;
			default:
				return EgoDirection.none;
		}
	}

	/// <summary>
	/// A Catmull-Rom curve through the points, each span cut into (int)smooth pieces; the first and
	/// last points are kept.
	/// </summary>
	public static Vector3[] ExchangeSmoothCurve(Vector3[] points, float smooth)
	{
		int steps = Mathf.Max(1, (int)smooth);
		int last = points.Length - 1;
		if (last < 1)
		{
			return points;
		}
		Vector3[] curve = new Vector3[last * steps + 1];
		for (int i = 0; i < last; i++)
		{
			Vector3 p0 = points[Mathf.Max(i - 1, 0)];
			Vector3 p1 = points[i];
			Vector3 p2 = points[i + 1];
			Vector3 p3 = points[Mathf.Min(i + 2, last)];
			for (int s = 0; s < steps; s++)
			{
				float t = (float)s / steps;
				float t2 = t * t;
				float t3 = t2 * t;
				curve[i * steps + s] = 0.5f * (2f * p1 + (p2 - p0) * t
					+ (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2
					+ (3f * p1 - p0 - 3f * p2 + p3) * t3);
			}
		}
		curve[curve.Length - 1] = points[last];
		return curve;
	}

	/// <summary>
	/// "RRGGBB", as NGUI's colour tags take it.
	/// </summary>
	public static string ColorToHex(Color color)
	{
		Color32 c = color;
		return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
	}

	#endregion

	#region Platform

	/// <summary>
	/// Reads rect of the current frame into a new texture.
	/// </summary>
	public static Texture2D CaptureScreenshot(Rect rect)
	{
		Texture2D tex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		tex.ReadPixels(rect, 0, 0);
		tex.Apply();
		return tex;
	}

	public static void CopyToClipboard(string text)
	{
		// No clipboard here: the text goes to the log.
		Debug.Log("[CopyToClipboard]:" + text);
	}

	public static void RevealInFinder(string path)
	{
		Debug.Log("[RevealInFinder]:" + path);
	}

	public static void Quit()
	{
		// Saves are written at most once per few seconds; the pending one is written before the player goes.
		DataManager.SaveNow();
		Application.Quit();
	}

	#endregion
}
