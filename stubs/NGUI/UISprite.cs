// Stand-in for NGUI's UISprite: a widget (size, pivot, colour, collider) with no atlas drawing.
public class UISprite : UIWidget
{
}
