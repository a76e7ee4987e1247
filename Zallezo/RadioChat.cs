/*
 * Keeps two tables that map ids 1 to 6 to chat phrases, one for each side, and fills both in
 * Start. Show opens a dialog with the local phrases. A tap sends the chosen id through the battle
 * subscene, and setChatNum shows a phrase bubble for either side.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	public class RadioChat : MonoBehaviour
	{
		public BattleStageSubScene mainBattle;

		public ChatBox mChat;

		public ChatBox fChat;

		private Dictionary<int, string> _myChatContent;

		private Dictionary<int, string> _otherChatContent;

		private void Start()
		{
			this._myChatContent = new Dictionary<int, string>();
			this._otherChatContent = new Dictionary<int, string>();
			this.InitChat();
		}

		private void Update()
		{
		}

		public void OnTap(GameObject go)
		{
			// The tapped object's name must be the numeric phrase id, because int.Parse throws on
			// any other name.
			this.mainBattle.SendChat(int.Parse(go.name));
			this.Hide();
		}

		public void Show()
		{
			// The dialog calls back by the method name "OnTap", so renaming that method breaks the
			// link.
			EventDelegate callback = new EventDelegate(this, "OnTap");
			DialogChatBox.Create(this._myChatContent, callback);
		}

		public void Hide()
		{
		}

		private void InitChat()
		{
			this._myChatContent.Add(1, "hello");
			this._myChatContent.Add(2, "let's go");
			this._myChatContent.Add(3, "quickly");
			this._myChatContent.Add(4, "No matter");
			this._myChatContent.Add(5, "wait!!!");
			this._myChatContent.Add(6, "ok?");
			this._otherChatContent.Add(1, "hello");
			this._otherChatContent.Add(2, "let's go");
			this._otherChatContent.Add(3, "quickly");
			this._otherChatContent.Add(4, "No matter");
			this._otherChatContent.Add(5, "wait!!!");
			this._otherChatContent.Add(6, "ok?");
			this.Init();
		}

		private void Init()
		{
		}

		/// <summary>
		/// Shows the phrase for num for 1.4 s in the own or the other bubble. For example, (false,
		/// 2) shows "let's go" in fChat. An unknown id is logged for the own side and ignored for
		/// the other.
		/// </summary>
		public void setChatNum(bool isMine, int num)
		{
			if (isMine)
			{
				if (!this._myChatContent.ContainsKey(num))
				{
					Debug.LogError("message id not found in my radio chat");
					return;
				}
				this.mChat.Init(num, this._myChatContent[num]);
				this.mChat.Show(1.4f);
			}
			else
			{
				if (!this._otherChatContent.ContainsKey(num))
				{
					return;
				}
				this.fChat.Init(num, this._otherChatContent[num]);
				this.fChat.Show(1.4f);
			}
		}
	}
}
