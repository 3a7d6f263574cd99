// Stand-in for NGUI's UIWidget: holds size, pivot, colour and depth (no rendering); anchors and the box collider follow the size.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	/// <summary>One side's anchor: a point between the target's edges (relative) plus pixels (absolute).</summary>
	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative = 0f;
		public int absolute = 0;

		public AnchorPoint () { }
		public AnchorPoint (float relative) { this.relative = relative; }
	}

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int width = 100;
	public int height = 100;
	public int depth = 0;

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public bool isAnchored
	{
		get { return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null; }
	}

	/// <summary>Local rect around the transform's origin from the pivot: left, bottom, right, top.</summary>
	public Vector4 drawingDimensions
	{
		get
		{
			int i = (int)pivot;
			float x0 = -(i % 3) * 0.5f * width;
			float y0 = -(1f - (i / 3) * 0.5f) * height;
			return new Vector4(x0, y0, x0 + width, y0 + height);
		}
	}

	public bool hasBoxCollider
	{
		get { return GetComponent<BoxCollider>() != null || GetComponent<BoxCollider2D>() != null; }
	}

	public void Update ()
	{
		if (isAnchored) UpdateAnchors();
	}

	/// <summary>Sets the box collider to the widget's rect (depth 0), as NGUI's widget colliders are.</summary>
	public void ResizeCollider ()
	{
		Vector4 d = drawingDimensions;
		Vector3 center = new Vector3((d.x + d.z) * 0.5f, (d.y + d.w) * 0.5f, 0f);
		Vector3 size = new Vector3(d.z - d.x, d.w - d.y, 0f);
		BoxCollider box = GetComponent<BoxCollider>();
		if (box != null)
		{
			box.center = center;
			box.size = size;
			return;
		}
		BoxCollider2D box2D = GetComponent<BoxCollider2D>();
		if (box2D != null)
		{
			box2D.offset = center;
			box2D.size = size;
		}
	}

	/// <summary>Moves and sizes the widget so each anchored side sits on its target (a widget's rect or a transform's position).</summary>
	public void UpdateAnchors ()
	{
		if (!isAnchored) return;
		Transform parent = transform.parent;
		Vector3 pos = transform.localPosition;
		Vector4 d = drawingDimensions;
		float left = leftAnchor.target != null ? Side(leftAnchor, parent, true) : pos.x + d.x;
		float right = rightAnchor.target != null ? Side(rightAnchor, parent, true) : pos.x + d.z;
		float bottom = bottomAnchor.target != null ? Side(bottomAnchor, parent, false) : pos.y + d.y;
		float top = topAnchor.target != null ? Side(topAnchor, parent, false) : pos.y + d.w;

		width = Mathf.RoundToInt(right - left);
		height = Mathf.RoundToInt(top - bottom);
		int i = (int)pivot;
		transform.localPosition = new Vector3(left + (i % 3) * 0.5f * (right - left), bottom + (1f - (i / 3) * 0.5f) * (top - bottom), pos.z);
	}

	static float Side (AnchorPoint a, Transform parent, bool horizontal)
	{
		Vector3 min = a.target.position;
		Vector3 max = min;
		UIWidget w = a.target.GetComponent<UIWidget>();
		if (w != null)
		{
			Vector4 r = w.drawingDimensions;
			min = w.transform.TransformPoint(new Vector3(r.x, r.y, 0f));
			max = w.transform.TransformPoint(new Vector3(r.z, r.w, 0f));
		}
		if (parent != null)
		{
			min = parent.InverseTransformPoint(min);
			max = parent.InverseTransformPoint(max);
		}
		return (horizontal ? Mathf.LerpUnclamped(min.x, max.x, a.relative) : Mathf.LerpUnclamped(min.y, max.y, a.relative)) + a.absolute;
	}
}
