// Stand-in for UnityEngine.Texture2D: a real pixel buffer of Colors (row 0 is the bottom, as in Unity); PNG through BigGustave; ReadPixels copies from the host-set screen image.
using System.IO;
using BigGustave;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		/// <summary>Host side: the image ReadPixels reads the screen from (null reads as all black).</summary>
		public static Texture2D screenImage;

		int m_Width;
		int m_Height;
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.format = format;
			m_Width = width;
			m_Height = height;
			pixels = new Color[width * height];
		}

		public TextureFormat format { get; private set; }

		public override int width { get { return m_Width; } }

		public override int height { get { return m_Height; } }

		public Color GetPixel(int x, int y)
		{
			if (m_Width == 0 || m_Height == 0)
				return Color.clear;
			return pixels[Mathf.Clamp(y, 0, m_Height - 1) * m_Width + Mathf.Clamp(x, 0, m_Width - 1)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < m_Width && y < m_Height)
				pixels[y * m_Width + x] = color;
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		/// <summary>Sets every pixel, row by row from the bottom.</summary>
		public void SetPixels(Color[] colors)
		{
			System.Array.Copy(colors, pixels, pixels.Length);
		}

		/// <summary>Pixels live in memory only, so there is nothing to upload.</summary>
		public void Apply(bool updateMipmaps = true)
		{
		}

		/// <summary>Changes the size; the contents become undefined (here: cleared), as in Unity.</summary>
		public bool Resize(int width, int height)
		{
			m_Width = width;
			m_Height = height;
			pixels = new Color[width * height];
			return true;
		}

		/// <summary>Copies a rectangle of the screen (bottom-left origin) to (destX, destY) of this texture.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
		{
			for (int j = 0; j < (int)source.height; j++)
				for (int i = 0; i < (int)source.width; i++)
				{
					int sx = (int)source.x + i;
					int sy = (int)source.y + j;
					Color c = screenImage != null && sx < screenImage.width && sy < screenImage.height ? screenImage.GetPixel(sx, sy) : Color.black;
					SetPixel(destX + i, destY + j, c);
				}
		}

		public byte[] EncodeToPNG()
		{
			PngBuilder builder = PngBuilder.Create(m_Width, m_Height, true);
			for (int y = 0; y < m_Height; y++)
				for (int x = 0; x < m_Width; x++)
				{
					Color32 c = pixels[y * m_Width + x];
					builder.SetPixel(new Pixel(c.r, c.g, c.b, c.a, false), x, m_Height - 1 - y);
				}
			using (MemoryStream stream = new MemoryStream())
			{
				builder.Save(stream);
				return stream.ToArray();
			}
		}

		/// <summary>Replaces size and pixels with a PNG's; false when the data is not a readable PNG.</summary>
		public bool LoadImage(byte[] data)
		{
			Png png;
			try
			{
				png = Png.Open(data);
			}
			catch (System.Exception)
			{
				return false;
			}
			Resize(png.Width, png.Height);
			for (int y = 0; y < m_Height; y++)
				for (int x = 0; x < m_Width; x++)
				{
					Pixel p = png.GetPixel(x, m_Height - 1 - y);
					pixels[y * m_Width + x] = new Color32(p.R, p.G, p.B, p.A);
				}
			return true;
		}
	}
}
