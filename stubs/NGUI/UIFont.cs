// Stand-in for NGUI's UIFont: a bitmap font asset that labels refer to (no glyph data).
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
