/*
 * Paints into a texture's pixels (not applied): PaintLine lays a round brush of radius rad along
 * the segment from..to, in pixel coordinates. Pixels within the radius blend toward col; hardness
 * sets how much of the radius is solid (1 fades from the middle out, 2 keeps the inner half solid).
 */
using UnityEngine;

public static class Drawing
{
	/// <summary>
	/// Returns false when the brush lies wholly outside the texture.
	/// </summary>
	public static bool PaintLine(Vector2 from, Vector2 to, float rad, Color col, float hardness, Texture2D tex)
	{
		int minX = Mathf.Max(0, Mathf.FloorToInt(Mathf.Min(from.x, to.x) - rad));
		int maxX = Mathf.Min(tex.width - 1, Mathf.CeilToInt(Mathf.Max(from.x, to.x) + rad));
		int minY = Mathf.Max(0, Mathf.FloorToInt(Mathf.Min(from.y, to.y) - rad));
		int maxY = Mathf.Min(tex.height - 1, Mathf.CeilToInt(Mathf.Max(from.y, to.y) + rad));
		if (minX > maxX || minY > maxY || rad <= 0)
		{
			return false;
		}

		Vector2 line = to - from;
		float lengthSqr = line.sqrMagnitude;
		for (int y = minY; y <= maxY; y++)
		{
			for (int x = minX; x <= maxX; x++)
			{
				Vector2 p = new Vector2(x, y);
				// Nearest point of the segment to this pixel.
				float t = lengthSqr > 0 ? Mathf.Clamp01(Vector2.Dot(p - from, line) / lengthSqr) : 0;
				float dist = Vector2.Distance(p, from + line * t);
				if (dist > rad)
				{
					continue;
				}
				float strength = Mathf.Clamp01((1f - dist / rad) * hardness);
				tex.SetPixel(x, y, Color.Lerp(tex.GetPixel(x, y), col, strength));
			}
		}
		return true;
	}
}
