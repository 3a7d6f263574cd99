/*
 * Resizes a texture in place by nearest-neighbour sampling (each new pixel takes the source pixel
 * it falls on) and applies it.
 */
using UnityEngine;

public static class TextureScale
{
	public static void Point(Texture2D tex, int newWidth, int newHeight)
	{
		int width = tex.width;
		int height = tex.height;
		Color[] source = tex.GetPixels();
		Color[] pixels = new Color[newWidth * newHeight];
		float ratioX = (float)width / newWidth;
		float ratioY = (float)height / newHeight;
		for (int y = 0; y < newHeight; y++)
		{
			int row = (int)(y * ratioY) * width;
			for (int x = 0; x < newWidth; x++)
			{
				pixels[y * newWidth + x] = source[row + (int)(x * ratioX)];
			}
		}
		tex.Resize(newWidth, newHeight);
		tex.SetPixels(pixels);
		tex.Apply();
	}
}
