// The start (stand-in for the engine's player): the dialog prefabs that DialogManager loads from Prefab/Dialog/<type>,
// with the named children that DialogBase.InitUI fills from a dialog's text and event data: its labels, and its buttons
// (each with the Label that a "button_label_" text sets), as each dialog's Create names them.
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace StandInPlayer
{
	public static partial class Scenes
	{
		// Each dialog type a job opens whose InitUI looks its children up by name: its labels, then its buttons.
		static readonly (DialogType type, string labels, string buttons)[] dialogs = {
			(DialogType.DialogBelt, "Message", "ButtonCenter"),
			(DialogType.DialogTwoButton, "Title Message", "Cancel OK"),
			(DialogType.DialogOneButton, "Title Message", "OK"),
			(DialogType.DialogMessage, "Message PackNum CardNum", "Save Delete Reply Close"),
			(DialogType.DialogFriendAdd, "", "Add Cancel"),
			(DialogType.DialogComposeMessage, "ToUser", "Send Cancel"),
			(DialogType.DialogWaitingWithButton, "", "Title Cancel"),
			(DialogType.DialogPresentList, "Title", "Gain Close"),
			(DialogType.DialogMenuBattle, "", "Concede AutoBattle ResumeTest"),
			(DialogType.DialogMenuGambit, "", "Concede"),
			(DialogType.DialogRadioChat, "", "1 2 3 4 5 6"),
			(DialogType.DialogChampion, "", "Cancel Choose"),
			(DialogType.DialogHistory, "", "DoneBtn"),
			(DialogType.DialogShopInfo, "", "Close"),
			(DialogType.DialogFoundEnermy, "", ""),
			(DialogType.DialogItemPurchase, "", "Close"),
			(DialogType.DialogElevateAspiroi, "", "Close"),
			(DialogType.DialogWebViewCommon, "", "Close"),
			(DialogType.DialogReplayDeckCard, "", ""),
		};

		// The buttons of the dialogs whose InitUI wires none, with the dialog's method each one's inspector calls.
		static readonly Dictionary<DialogType, string[]> pressed = new Dictionary<DialogType, string[]> {
			{ DialogType.DialogFoundEnermy, new[] { "acceptButton", "OnClickAccept", "cancelButton", "OnClickCancel" } },
			{ DialogType.DialogItemPurchase, new[] { "confirmButton", "OnClosingCheck", "Close", "AfterClick" } },
			{ DialogType.DialogElevateAspiroi, new[] { "confirmButton", "OnClickConfirm", "Close", "OnClickClose" } },
			{ DialogType.DialogWebViewCommon, new[] { "Close", "AfterClick" } },
			{ DialogType.DialogReplayDeckCard, new[] { "closeButton", "OnClickClose" } },
		};

		// What else a dialog's code takes from its prefab: the belt's aligned label is its Message, the text inputs and
		// the history's text list are found with GetComponentInChildren, the radio chat's prefab holds DialogChatBox, and
		// the replay's deck list makes its rows from the card row prefab; the unlock dialog's price label holds the "{price}"
		// that the champion's sale price replaces.
		static readonly Dictionary<DialogType, Action<GameObject>> dialogParts = new Dictionary<DialogType, Action<GameObject>> {
			{ DialogType.DialogElevateAspiroi, go => go.GetComponent<DialogElevateAspiroi>().wgt.priceLabel.text = "{price}" },
			{ DialogType.DialogBelt, go => go.GetComponent<DialogBelt>().messageLabel.name = "Message" },
			{ DialogType.DialogFriendAdd, go => StandIn.PrefabChild(go, "Text", typeof(UIInput)) },
			{ DialogType.DialogComposeMessage, go => StandIn.PrefabChild(go, "Text", typeof(UIInput)) },
			{ DialogType.DialogHistory, go => StandIn.PrefabChild(go, "Scroll View/TextList", typeof(UILabel), typeof(UITextList)) },
			{ DialogType.DialogRadioChat, go => go.AddComponent<DialogChatBox>() },
			{ DialogType.DialogItemPurchase, go => go.GetComponent<DialogItemPurchase>().grid.gameObject.AddComponent<UIScrollView>() },
			{ DialogType.DialogReplayDeckCard, go => {
				DialogReplayDeckCard list = go.GetComponent<DialogReplayDeckCard>();
				UnityEngine.Object.DestroyImmediate(list.prefab);
				list.prefab = Resources.Load<GameObject>("ReplayDeckCardOperation");
			} },
		};

		static void RegisterDialogs()
		{
			foreach (var dialog in dialogs) {
				StandIn.RegisterPrefab("Prefab/Dialog/" + dialog.type, go => {
					Action<GameObject> part;
					if (dialogParts.TryGetValue(dialog.type, out part)) {
						part(go);
					}
					foreach (string label in dialog.labels.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
						StandIn.PrefabChild(go, label, typeof(UILabel));
					}
					foreach (string button in dialog.buttons.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
						StandIn.PrefabChild(StandIn.PrefabChild(go, button, typeof(UIButton)), "Label", typeof(UILabel));
					}
					Whole(go);
					string[] wired;
					if (pressed.TryGetValue(dialog.type, out wired)) {
						DialogBase owner = go.GetComponent<DialogBase>();
						for (int i = 0; i < wired.Length; i += 2) {
							EventDelegate.Add(go.transform.Find(wired[i]).GetComponent<UIButton>().onClick, new EventDelegate(owner, wired[i + 1]));
						}
					}
				});
			}
		}
	}
}
