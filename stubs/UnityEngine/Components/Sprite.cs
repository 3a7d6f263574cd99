// Stand-in for UnityEngine.Sprite: a rectangle of a texture with a pivot; its bounds are in world units (pixels / pixelsPerUnit).
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		Bounds m_Bounds;

		Sprite()
		{
		}

		/// <summary>pivot is normalized (0..1) within rect, as Unity takes it.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			Sprite sprite = new Sprite();
			Vector2 size = new Vector2(rect.width, rect.height) / pixelsPerUnit;
			sprite.m_Bounds = new Bounds(Vector2.Scale(size, new Vector2(0.5f, 0.5f) - pivot), size);
			return sprite;
		}

		/// <summary>Local bounds around the pivot.</summary>
		public Bounds bounds { get { return m_Bounds; } }
	}
}
