// Stand-in for NGUI's UIBasicSprite: the common base of sprites and textures.
public abstract class UIBasicSprite : UIWidget
{
}
