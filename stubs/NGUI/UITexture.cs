// Stand-in for NGUI's UITexture: a widget that holds its texture; MakePixelPerfect sizes it to the texture.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;

	public void MakePixelPerfect ()
	{
		if (mainTexture == null) return;
		width = mainTexture.width;
		height = mainTexture.height;
	}
}
