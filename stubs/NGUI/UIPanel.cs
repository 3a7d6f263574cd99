// Stand-in for NGUI's UIPanel: holds its depth and sorting (no draw calls); widget depths are ordered within it.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public int depth = 0;
	public string sortingLayerName = "Default";
	public int sortingOrder = 0;
}
