// Stand-in for NGUI's UITable: Reposition lays the children out in rows of cells sized by their widgets' bounds.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	/// <summary>Cells per row; 0 keeps them all on one row.</summary>
	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	public bool hideInactive = true;

	void Start () { Reposition(); }

	/// <summary>
	/// Columns are as wide as their widest child and rows as tall as their tallest; each child's bounds
	/// go to the left of its column and the middle of its row, with padding around every cell, downwards.
	/// </summary>
	public void Reposition ()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) children.Add(t);
		}

		int cols = columns > 0 ? Mathf.Min(columns, children.Count) : children.Count;
		int rows = cols > 0 ? (children.Count + cols - 1) / cols : 0;
		Bounds[] bounds = new Bounds[children.Count];
		float[] colWidth = new float[cols];
		float[] rowHeight = new float[rows];
		for (int i = 0; i < children.Count; ++i)
		{
			Bounds b = RelativeBounds(children[i]);
			Vector3 scale = children[i].localScale;
			b.SetMinMax(Vector3.Scale(b.min, scale), Vector3.Scale(b.max, scale));
			bounds[i] = b;
			colWidth[i % cols] = Mathf.Max(colWidth[i % cols], b.size.x);
			rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], b.size.y);
		}

		float top = 0f;
		for (int row = 0; row < rows; ++row)
		{
			float left = 0f;
			for (int col = 0; col < cols && row * cols + col < children.Count; ++col)
			{
				int i = row * cols + col;
				Bounds b = bounds[i];
				Vector3 pos = children[i].localPosition;
				pos.x = left + padding.x - b.min.x;
				pos.y = top - padding.y - (rowHeight[row] - b.size.y) * 0.5f - b.max.y;
				children[i].localPosition = pos;
				left += colWidth[col] + padding.x * 2f;
			}
			top -= rowHeight[row] + padding.y * 2f;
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
