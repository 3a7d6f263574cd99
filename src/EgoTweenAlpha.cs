/*
 * Tweens the alpha of the sprites of a level object (the SpriteRenderers on it and its children,
 * found on the first update) from `from` to `to`; NGUI's TweenAlpha only knows widgets.
 */
using UnityEngine;

public class EgoTweenAlpha : UITweener
{
	public float from = 1;
	public float to = 1;

	private SpriteRenderer[] sprites;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (sprites == null)
		{
			sprites = GetComponentsInChildren<SpriteRenderer>(true);
		}
		float alpha = Mathf.Lerp(from, to, factor);
		foreach (SpriteRenderer sprite in sprites)
		{
			Color color = sprite.color;
			color.a = alpha;
			sprite.color = color;
		}
	}
}
