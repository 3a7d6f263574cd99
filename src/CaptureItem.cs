/*
 * Shows a texture on bg scaled by scale; at 0.3 a 1920×1080 texture becomes 576×324.
 */
using UnityEngine;


public class CaptureItem : BaseObject {

	public UITexture bg;
	public float scale = 0.3f;


	public void UpdateText(Texture2D text) {
		bg.mainTexture = text;
		bg.width = (int)(text.width * scale);
		bg.height = (int)(text.height * scale);
	}
}
