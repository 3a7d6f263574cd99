// Stand-in for NGUI's UIRoot (fixed height): scales its transform so manualHeight UI pixels fill an orthographic camera of size 1.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	void Start () { UpdateScale(); }

	void Update () { UpdateScale(); }

	void UpdateScale ()
	{
		if (manualHeight <= 0) return;
		float size = 2f / manualHeight;
		transform.localScale = new Vector3(size, size, size);
	}
}
