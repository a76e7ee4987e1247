// Stand-in for NGUI's UISprite: keeps the name of its sprite.
public class UISprite : UIBasicSprite
{
	public string spriteName;
}
