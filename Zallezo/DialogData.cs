/*
 * Holds the settings a dialog is opened with: its type, string-keyed tables of texts, events and
 * colours, and three flags that default to true, so each creator sets only what differs.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogData
{
	public DialogType type;
	public bool isDelWhenClick;
	public Dictionary<string, string> textData;
	public Dictionary<string, EventDelegate> eventData;
	public Dictionary<string, Color> colorData;
	public bool isNeadBackGroud;
	public bool multiSameDialog;

	public DialogData ()
	{
		isDelWhenClick = true;
		isNeadBackGroud = true;
		multiSameDialog = true;
		textData = new Dictionary<string, string>();
		eventData = new Dictionary<string, EventDelegate>();
		colorData = new Dictionary<string, Color>();
	}
}
