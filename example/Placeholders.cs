// Blank placeholders for scenes built in code: child objects carrying the components that serialized references need.
using System;
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Placeholders
{
	/// <summary>Unity's built-in "UI" layer, seen only by the NGUI camera.</summary>
	public const int UILayer = 5;

	/// <summary>References whose null means "this object" or "no effect" to the code: never filled.</summary>
	static readonly HashSet<string> keepNull = new HashSet<string> { "target", "tweenTarget", "showEffect", "closeEffect", "text3d" };

	public static GameObject Child (Transform parent, string name, Vector3 localPosition = default (Vector3))
	{
		var go = new GameObject (name);
		if (parent != null) {
			go.layer = parent.gameObject.layer;
			go.transform.SetParent (parent, false);
		}
		go.transform.localPosition = localPosition;
		return go;
	}

	public static T Child<T> (Transform parent, string name, Vector3 localPosition = default (Vector3)) where T : Component
	{
		return Child (parent, name, localPosition).AddComponent<T> ();
	}

	/// <summary>A sprite with a box collider of its size, so that NGUI's UICamera finds it under the pointer.</summary>
	public static GameObject Clickable (Transform parent, string name, Vector3 localPosition, int width = 240, int height = 90, int depth = 2)
	{
		GameObject go = Child (parent, name, localPosition);
		UISprite sprite = go.AddComponent<UISprite> ();
		sprite.width = width;
		sprite.height = height;
		sprite.depth = depth;
		go.AddComponent<BoxCollider> ();
		sprite.ResizeCollider ();
		return go;
	}

	/// <summary>A button whose click runs target.method (as wired in the inspector), with an optional localized caption.</summary>
	public static UIButton Button (Transform parent, string name, Vector3 localPosition, MonoBehaviour target, string method, DialogId caption = DialogId.none)
	{
		UIButton button = Clickable (parent, name, localPosition).AddComponent<UIButton> ();
		if (target != null) button.onClick.Add (new EventDelegate (target, method));
		if (caption != DialogId.none) Label (button.transform, "Label", caption);
		return button;
	}

	public static SceneLabel Label (Transform parent, string name, DialogId id, Vector3 localPosition = default (Vector3))
	{
		GameObject go = Child (parent, name, localPosition);
		SceneLabel label = go.AddComponent<SceneLabel> ();
		label.label = go.AddComponent<UILabel> ();
		label.dialogId = id;
		return label;
	}

	/// <summary>Gives every still-null serialized reference of a component a blank placeholder (children go under parent).</summary>
	public static void Fill (Component component, Transform parent = null, int depth = 2)
	{
		if (parent == null) parent = component.transform;
		for (Type t = component.GetType (); t != typeof (MonoBehaviour) && t != null; t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!(f.IsPublic || f.IsDefined (typeof (SerializeField), true)) || f.IsDefined (typeof (NonSerializedAttribute), false) || keepNull.Contains (f.Name)) continue;
				// A Spine animation picked in the inspector: the placeholder skeleton plays any name for 1 s.
				if (f.IsDefined (typeof (SpineAnimation), true)) {
					if (f.FieldType == typeof (string) && string.IsNullOrEmpty ((string)f.GetValue (component))) f.SetValue (component, f.Name);
					if (f.FieldType == typeof (string[]) && ((string[])f.GetValue (component)).Length == 0) f.SetValue (component, new[] { f.Name });
					continue;
				}
				if (!typeof (Object).IsAssignableFrom (f.FieldType) || (f.GetValue (component) as Object) != null) continue;
				object value = Placeholder (f.FieldType, f.Name, parent, depth);
				if (value != null) f.SetValue (component, value);
			}
		}
	}

	static object Placeholder (Type type, string name, Transform parent, int depth)
	{
		if (type == typeof (Texture2D) || type == typeof (Texture)) return new Texture2D (8, 8) { name = name };
		if (type == typeof (GameObject)) return Child (parent, name);
		if (type == typeof (Transform)) return Child (parent, name).transform;
		if (!typeof (Component).IsAssignableFrom (type) || type.IsAbstract) return null;
		bool clickable = type == typeof (UIButton) || type == typeof (UIToggle) || type == typeof (EgoUISlider);
		GameObject go = clickable ? Clickable (parent, name, Vector3.zero, 100, 100, 0) : Child (parent, name);
		Component c = go.AddComponent (type);
		if (c is UITweener tween) tween.enabled = false;
		if (c is SkeletonAnimation spine) spine.skeletonDataAsset = new SkeletonDataAsset ();
		if (c is BaseObject && depth > 0) Fill (c, null, depth - 1);
		return c;
	}
}
