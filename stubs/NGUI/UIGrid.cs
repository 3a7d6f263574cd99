// Stand-in for NGUI's UIGrid: Reposition lays the children out on one line of fixed-size cells, in transform order.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Set to reposition on the next Update.</summary>
	public bool repositionNow = false;

	void Start () { Reposition(); }

	void Update ()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition ()
	{
		for (int x = 0; x < transform.childCount; ++x)
		{
			Transform t = transform.GetChild(x);
			float z = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, 0f, z) :
				new Vector3(0f, -cellHeight * x, z);
		}
	}
}
