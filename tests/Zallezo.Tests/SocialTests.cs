/*
 * Drives the friend screen through its UI and checks what the client sends for each action. Each
 * test first registers the JSON answers it needs with Api, then opens the screen through
 * OpenFriendScreen. Each UI action runs inside Sent, which waits for a new request of the named
 * API and returns it, so the test can check the fields the client put in it. Client.Run and
 * RunUntil advance frames between steps so that answers arrive and dialogs open before the next
 * lookup. When a later call must see different data, the test registers a new answer just before
 * that call.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Zallezo.Tests
{
	/// <summary>Friends, black list and messages, through the main menu's Friend button.</summary>
	public class SocialTests
	{
		/// <summary>
		/// One friend-list row, written with ' for " as Api expects. Ann's uid 20 is the value the
		/// row label, the detail request and the delete request are checked against.
		/// </summary>
		const string Ann = "{'uid':20,'name':'Ann','title_id':1,'rating':1600,'lastlogin':'today'}";

		[Fact]
		public void TheFriendListSendsAFriendCodeShowsAFriendAndUnfriendsHer()
		{
			using (var client = new Client()) {
				Api(client, "FriendsListCall", "{'friendListInfoList':[" + Ann + "],'pagenum':1,'pagemax':2}");
				Api(client, "GetUserInfo", "{'userInfo':{'userId':20,'userName':'Ann','winCount':4}}");
				FriendList list = OpenFriendScreen(client).friendWD.GetComponent<FriendList>();
				// Sent with a null action makes no new request; it only waits for one already
				// made. Here that is the page-1 request the friend screen sends when it opens.
				Assert.Equal(1, Int(Sent(client, "FriendsListCall", null), "pagenum"));
				FriendElement row = list.GetComponentInChildren<FriendElement>();
				// The row's name label shows the uid, not the user's name.
				Assert.Equal("UID: 20", row.name.text);

				list.OnClickAdd();
				// Half a second of frames lets the add dialog open before its input is looked up.
				client.Run(0.5f);
				Object.FindObjectOfType<DialogFriendAdd>().GetComponentInChildren<UIInput>().value = "AB12CD";
				// The code typed into the dialog is what FriendRequest carries as friendCode.
				Assert.Equal("AB12CD", Sent(client, "FriendRequest", () => Press<DialogFriendAdd>("Add")).Map["friendCode"]);

				FriendSubScene scene = list.friendSS;
				// Clicking the row asks GetUserInfo for uid 20, and the answer fills the detail
				// window's UserName label.
				Assert.Equal(20, Int(Sent(client, "GetUserInfo", () => row.SendMessage("OnClick")), "userId"));
				UserDetailWindow detail = scene.userDetaiWD.GetComponent<UserDetailWindow>();
				Assert.True(client.RunUntil(() => Label(detail, "UserName") == "User Name:Ann"));

				// On a friend's detail, the friend button asks for confirmation. OK then sends
				// FriendDelete with her uid, and the screen returns to the friend list with the
				// detail hidden.
				detail.OnFriendClick();
				client.Run(0.5f);
				Assert.Equal(20, Int(Sent(client, "FriendDelete", () => Press<DialogTwoButton>("OK")), "uid"));
				Assert.True(client.RunUntil(() => scene.friendWD.activeSelf && !scene.userDetaiWD.activeSelf));
			}
		}

		[Fact]
		public void AUserPickedFromTheBlackListIsUnblockedAndAFriendIsBlocked()
		{
			using (var client = new Client()) {
				Api(client, "FriendsListCall", "{'friendListInfoList':[" + Ann + "],'pagenum':1,'pagemax':1}");
				Api(client, "BlackListCall", "{'blackListInfoList':[{'uid':30,'name':'Bob','title_id':2,'rating':900,'lastlogin':''}],'pagenum':1,'pagemax':1}");
				Api(client, "GetUserInfo", "{'userInfo':{'userId':30,'userName':'Bob'}}");
				FriendSubScene scene = OpenFriendScreen(client);
				UserDetailWindow detail = scene.userDetaiWD.GetComponent<UserDetailWindow>();

				// The Other window's black-list entry asks for page 1 of BlackListCall.
				WindowManager.GetInstance().ChangeWindow(WindowPattern.Other);
				Assert.Equal(1, Int(Sent(client, "BlackListCall", () => Object.FindObjectOfType<OtherWindow>().OnBlackLickClick()), "pagenum"));
				// The test waits until the answer has built Bob's row under blackList before
				// clicking it.
				Assert.True(client.RunUntil(() => scene.blackList.GetComponentInChildren<FriendElement>() != null));
				Sent(client, "GetUserInfo", () => scene.blackList.GetComponentInChildren<FriendElement>().SendMessage("OnClick"));
				// The black list's rows are blocked users: the detail offers Unblock.
				Assert.True(client.RunUntil(() => Label(detail, "Block/Label") == "Unblock"));
				// Block/Unblock asks for confirmation first. OK sends BlackListDelete with Bob's
				// uid 30.
				detail.OnBlockClick();
				client.Run(0.5f);
				Assert.Equal(30, Int(Sent(client, "BlackListDelete", () => Press<DialogTwoButton>("OK")), "uid"));
				// The answer turns the button back, so a second press blocks her again.
				Assert.Equal("Block", Label(detail, "Block/Label"));

				// The next detail answer is Ann's, so opening the friend row shows her with Block
				// offered.
				Api(client, "GetUserInfo", "{'userInfo':{'userId':20,'userName':'Ann'}}");
				Sent(client, "FriendsListCall", () => scene.OnClickFriendBtn());
				Sent(client, "GetUserInfo", () => scene.friendWD.GetComponentInChildren<FriendElement>().SendMessage("OnClick"));
				Assert.True(client.RunUntil(() => Label(detail, "UserName") == "User Name:Ann"));
				detail.OnBlockClick();
				client.Run(0.5f);
				// Blocking from a friend's detail sends BlackListEntry with uid 20, and the label
				// flips to Unblock.
				Assert.Equal(20, Int(Sent(client, "BlackListEntry", () => Press<DialogTwoButton>("OK")), "uid"));
				Assert.Equal("Unblock", Label(detail, "Block/Label"));
			}
		}

		[Fact]
		public void TheMessageWindowSortsByTimeApprovesRequestsAndSavesRepliesToAndDeletesAMessage()
		{
			using (var client = new Client()) {
				// Four messages with states 0, 1, 2, 0 and senttime 300, 200, 100, 50, so the
				// order shown differs from the order received.
				Api(client, "MessageList", "{'messageInfoList':[{'message_id':8,'uid':21,'subject':'Late','state':0,'senttime':300,'protection':1},"
					+ "{'message_id':9,'uid':22,'subject':'Add me','state':1,'senttime':200},{'message_id':10,'uid':23,'subject':'Other','state':2,'senttime':100},"
					+ "{'message_id':11,'uid':24,'subject':'Early','state':0,'senttime':50}],'pagenum':1,'pagemax':1}");
				Api(client, "MessageOpen", "{'message':'Hi','packnum':4,'cardInfoList':[]}");
				Api(client, "GetUserInfo", "{'userInfo':{'userId':22,'userName':'Bea'}}");
				FriendSubScene scene = OpenFriendScreen(client);
				MessageList list = scene.mesgWD.GetComponent<MessageList>();
				Sent(client, "MessageList", () => scene.OnClickMesgBtn());
				// Messages (state 0) oldest first, friend requests (state 1) as request rows, other states no row.
				Assert.True(client.RunUntil(() => list.GetComponentsInChildren<MessageElement>().Length == 2));
				// Early (senttime 50) comes before Late (300), even though the answer lists Late
				// first.
				Assert.Equal(new[] { "Early", "Late" }, list.GetComponentsInChildren<MessageElement>().Select(e => e.title.text));
				FriendRequestElement request = list.GetComponentInChildren<FriendRequestElement>();
				Assert.Equal("From: 22", request.from.text);
				// The sender's avatar opens their detail.
				Assert.Equal(22, Int(Sent(client, "GetUserInfo", () => request.OnAvatarClick()), "userId"));
				Assert.True(client.RunUntil(() => Label(scene.userDetaiWD.transform, "UserName") == "User Name:Bea"));
				// Reopening the message list brings the window back. The request row is then
				// looked up again instead of reusing the old reference.
				Sent(client, "MessageList", () => scene.OnClickMesgBtn());
				Assert.True(client.RunUntil(() => list.GetComponentsInChildren<MessageElement>().Length == 2));
				request = list.GetComponentInChildren<FriendRequestElement>();

				// late gives the last message row, which is Late after the sort. reloads runs an
				// action, then waits until a different object occupies that place; this is how the
				// test sees that the page was rebuilt.
				Func<MessageElement> late = () => list.GetComponentsInChildren<MessageElement>().LastOrDefault();
				Func<Action, bool> reloads = action => { MessageElement shown = late(); action(); return client.RunUntil(() => late() != null && late() != shown); };
				// Accepting sends FriendApprove with the sender's uid 22.
				Assert.True(reloads(() => Assert.Equal(22, Int(Sent(client, "FriendApprove", () => request.OnAcceptClick()), "uid"))), "an approval reloads the page");
				// Deny asks for confirmation; the OK below sends FriendDeny, which also reloads
				// the page.
				list.GetComponentInChildren<FriendRequestElement>().OnDenyClick();
				client.Run(0.5f);
				Assert.True(reloads(() => Assert.Equal(22, Int(Sent(client, "FriendDeny", () => Press<DialogTwoButton>("OK")), "uid"))));

				// Opening Late sends its message_id 8, and the MessageOpen answer's packnum 4 ends
				// up in the user's info.
				Assert.Equal(8, Int(Sent(client, "MessageOpen", () => late().SendMessage("OnClick")), "message_id"));
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<DialogMessage>() != null));
				Assert.Equal(4, ApplicationModel.Instance.userInfo.packnum);
				// Reply opens a compose dialog. Send then addresses the typed text to uid 21,
				// Late's sender.
				Press<DialogMessage>("Reply");
				client.Run(0.5f);
				Object.FindObjectOfType<DialogComposeMessage>().GetComponentInChildren<UIInput>().value = "Thanks!";
				StandInServer.Call sent = Sent(client, "MessageSend", () => Press<DialogComposeMessage>("Send"));
				Assert.Equal("21 Thanks!", Int(sent, "uid") + " " + sent.Map["message"]);

				// Late is opened again so that a DialogMessage with data is showing for Save.
				Sent(client, "MessageOpen", () => late().SendMessage("OnClick"));
				// A saved message (protection 1) is unsaved.
				Assert.True(reloads(() => {
					StandInServer.Call save = Sent(client, "MessageProtection", () => Press<DialogMessage>("Save"));
					Assert.Equal(new[] { 8, 0 }, new[] { Int(save, "message_id"), Int(save, "protection") });
				}));
				Sent(client, "MessageOpen", () => late().SendMessage("OnClick"));
				// Delete asks for confirmation; OK sends MessageDelete for message 8.
				Press<DialogMessage>("Delete");
				client.Run(0.5f);
				Assert.Equal(8, Int(Sent(client, "MessageDelete", () => Press<DialogTwoButton>("OK")), "message_id"));
			}
		}

		[Fact]
		public void PagingAsksForTheNextAndPreviousPagesWithinTheServersPageCountAndAFailedPageKeepsTheRows()
		{
			using (var client = new Client()) {
				Api(client, "FriendsListCall", "{'friendListInfoList':[" + Ann + "],'pagenum':1,'pagemax':2}");
				FriendList list = OpenFriendScreen(client).friendWD.GetComponent<FriendList>();
				// The label is pagenum/pagemax from the answer, here 1/2.
				Assert.Equal("1/2", Label(list, "PagingLabel"));
				UIButton next = list.transform.Find("Next").GetComponent<UIButton>(), previous = list.transform.Find("Previous").GetComponent<UIButton>();
				// On page 1 of 2, only Next is enabled.
				Assert.Equal(new[] { true, false }, new[] { next.isEnabled, previous.isEnabled });

				// Page 2 comes back empty, so the no-friends notice shows and only Previous is
				// enabled.
				Api(client, "FriendsListCall", "{'friendListInfoList':[],'pagenum':2,'pagemax':2}");
				Assert.Equal(2, Int(Sent(client, "FriendsListCall", () => list.OnPagingNext()), "pagenum"));
				Assert.True(client.RunUntil(() => Label(list, "PagingLabel") == "2/2"));
				Assert.True(list.noFriendNotify.activeSelf);
				Assert.Equal(new[] { false, true }, new[] { next.isEnabled, previous.isEnabled });
				// On the last page, Next sends nothing: the API call count is unchanged after a
				// second of frames.
				int calls = client.Server.ApiCalls.Count;
				list.OnPagingNext();
				client.Run(1);
				Assert.Equal(calls, client.Server.ApiCalls.Count);

				// A failed request (the server answers an error status) leaves the page as it was.
				Api(client, "FriendsListCall", "{'result':1,'friendListInfoList':[" + Ann + "],'pagenum':1,'pagemax':2}");
				// Previous still asks for page 1, but the answer's result 1 leaves the label at
				// 2/2 and adds no row.
				Assert.Equal(1, Int(Sent(client, "FriendsListCall", () => list.OnPagingPrevious()), "pagenum"));
				client.Run(2);
				Assert.Equal("2/2", Label(list, "PagingLabel"));
				Assert.Null(list.GetComponentInChildren<FriendElement>());
			}
		}

		/// <summary>Opens the Message overlay, the friend screen, from the main menu's Friend button; its friend list shows first.</summary>
		internal static FriendSubScene OpenFriendScreen(Client client)
		{
			client.StartToMainMenu();
			Object.FindObjectOfType<MainMenuSubScene>().onClickFriend();
			Assert.True(client.RunUntil(() => SubSceneManager.Instance.currentSSType == SSType.Message && Object.FindObjectOfType<FriendSubScene>() != null));
			FriendSubScene scene = Object.FindObjectOfType<FriendSubScene>();
			// The list counts as ready once its paging label contains '/'. The ?? keeps the check
			// false while the label is missing.
			Assert.True(client.RunUntil(() => (Label(scene.friendWD.GetComponent<FriendList>(), "PagingLabel") ?? "").Contains("/")));
			return scene;
		}

		/// <summary>
		/// Returns the UILabel text at path under the window, or null when no child exists at that
		/// path.
		/// </summary>
		static string Label(Component window, string path)
		{
			Transform t = window.transform.Find(path);
			return t == null ? null : t.GetComponent<UILabel>().text;
		}

		/// <summary>Clicks the named button of the open dialog of that type.</summary>
		internal static void Press<T>(string button) where T : DialogBase
		{
			// Several dialogs of one type can exist, so the last one with dialogData set is taken
			// as the open one. Last throws if none is open, which fails the test.
			Object.FindObjectsOfType<T>().Last(d => d.dialogData != null).transform.Find(button).gameObject.SendMessage("OnClick");
		}

		/// <summary>Runs the action, waits for the API's request and its answer, and gives the request.</summary>
		internal static StandInServer.Call Sent(Client client, string api, Action action)
		{
			// Counts this API's requests while holding the log's lock, the same lock used for the
			// read at the end.
			Func<int> count = () => { lock (client.Server.Requests) return client.Server.Requests.Count(r => r.Name == api); };
			// With no action, before is 0, so any earlier request of that API ends the wait. With
			// an action, only a newer one does.
			int before = action == null ? 0 : count();
			if (action != null) {
				action();
			}
			Assert.True(client.RunUntil(() => count() > before, 10), api + " was not requested");
			// The short sleep and half second of frames give the answer time to reach the client
			// and be applied before the caller asserts on the UI.
			System.Threading.Thread.Sleep(50);
			client.Run(0.5f);
			// The newest request of that API is returned, so repeated calls each see their own
			// request.
			lock (client.Server.Requests) return client.Server.Requests.Last(r => r.Name == api);
		}

		/// <summary>Writes the server's answer to the API; the JSON is written with ' for ".</summary>
		internal static void Api(Client client, string name, string json)
		{
			// Every ' becomes ", so the JSON passed here cannot contain a literal apostrophe.
			client.Api(name, json.Replace('\'', '"'));
		}

		internal static int Int(StandInServer.Call call, string key)
		{
			// Convert.ToInt32 accepts whatever numeric type the parsed value holds.
			return Convert.ToInt32(call.Map[key]);
		}
	}
}
