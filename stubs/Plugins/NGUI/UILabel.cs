// Stand-in for NGUI's UILabel: keeps its text, font size and alignment. Wrap copies the text
// unchanged, as no font is measured.
public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int fontSize = 16;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;

	public bool Wrap(string text, out string final)
	{
		final = text;
		return true;
	}
}
