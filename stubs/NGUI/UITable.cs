// Stand-in for NGUI's UITable: Reposition lays the active children out in one row of cells sized by their widgets' bounds.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	void Start () { Reposition(); }

	/// <summary>
	/// The active children side by side, each cell as wide as the child's bounds; each child's bounds go to
	/// the left of its cell and the middle of the row, which is as tall as the tallest child, below the origin.
	/// </summary>
	public void Reposition ()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) children.Add(t);
		}

		Bounds[] bounds = new Bounds[children.Count];
		float height = 0f;
		for (int i = 0; i < children.Count; ++i)
		{
			Bounds b = RelativeBounds(children[i]);
			Vector3 scale = children[i].localScale;
			b.SetMinMax(Vector3.Scale(b.min, scale), Vector3.Scale(b.max, scale));
			bounds[i] = b;
			height = Mathf.Max(height, b.size.y);
		}

		float left = 0f;
		for (int i = 0; i < children.Count; ++i)
		{
			Bounds b = bounds[i];
			Vector3 pos = children[i].localPosition;
			pos.x = left - b.min.x;
			pos.y = -(height - b.size.y) * 0.5f - b.max.y;
			children[i].localPosition = pos;
			left += b.size.x;
		}
	}

	/// <summary>Bounds of the widgets on t and under it, in t's local space (empty at the origin when there are none).</summary>
	static Bounds RelativeBounds (Transform t)
	{
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		bool any = false;
		foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>())
		{
			Vector4 r = w.drawingDimensions;
			Vector3 min = t.InverseTransformPoint(w.transform.TransformPoint(new Vector3(r.x, r.y, 0f)));
			Vector3 max = t.InverseTransformPoint(w.transform.TransformPoint(new Vector3(r.z, r.w, 0f)));
			if (!any)
			{
				b = new Bounds(min, Vector3.zero);
				any = true;
			}
			else b.Encapsulate(min);
			b.Encapsulate(max);
		}
		return b;
	}
}
