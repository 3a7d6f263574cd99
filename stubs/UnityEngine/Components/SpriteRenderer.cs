// Stand-in for UnityEngine.SpriteRenderer: the sprite shown and its tint; bounds are the sprite's under the transform.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds
		{
			get
			{
				if (sprite == null)
					return base.bounds;
				Bounds local = sprite.bounds;
				return Collider.TransformBox(transform, local.center, local.size);
			}
		}
	}
}
