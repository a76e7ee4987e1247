// Stand-in for NGUI's UITextList: keeps the lines added to it and shows them, one per line, in
// the label on the same object when there is one.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	List<string> mLines = new List<string>();

	public void Add(string text)
	{
		mLines.Add(text);
		UILabel label = GetComponent<UILabel>();
		if (label != null) label.text = string.Join("\n", mLines);
	}
}
