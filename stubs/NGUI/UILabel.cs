// Stand-in for NGUI's UILabel: a widget that holds its text and bitmap font; ProcessText fits the height to the text.

public class UILabel : UIWidget
{
	public string text = "";
	public UIFont bitmapFont;
	public int fontSize = 16;

	/// <summary>
	/// Wraps the text at the label's width and sets the height to the lines it takes (as NGUI's
	/// ResizeHeight overflow does). There are no glyph metrics: a character is half the font size wide,
	/// or the whole size from U+1100 up (CJK and other wide scripts); a line is fontSize high.
	/// </summary>
	public void ProcessText ()
	{
		int lines = 0;
		foreach (string line in (text ?? "").Split('\n'))
		{
			float x = 0f;
			++lines;
			foreach (char c in line)
			{
				float w = c < 0x1100 ? fontSize * 0.5f : fontSize;
				if (x > 0f && x + w > width)
				{
					++lines;
					x = 0f;
				}
				x += w;
			}
		}
		height = lines * fontSize;
	}
}
