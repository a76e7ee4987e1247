using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Zallezo.Tests
{
	/// <summary>Friends, black list and messages (J22-J24), through the main menu's Friend button.</summary>
	public class SocialTests
	{
		const string Ann = "{'uid':20,'name':'Ann','title_id':1,'rating':1600,'lastlogin':'today'}";

		[Fact]
		public void TheFriendListSendsAFriendCodeShowsAFriendAndUnfriendsHer()
		{
			using (var client = new Client()) {
				Api(client, "FriendsListCall", "{'friendListInfoList':[" + Ann + "],'pagenum':1,'pagemax':2}");
				Api(client, "GetUserInfo", "{'userInfo':{'userId':20,'userName':'Ann','winCount':4}}");
				FriendList list = OpenFriendScreen(client).friendWD.GetComponent<FriendList>();
				Assert.Equal(1, Int(Sent(client, "FriendsListCall", null), "pagenum"));
				FriendElement row = list.GetComponentInChildren<FriendElement>();
				Assert.Equal("UID: 20", row.name.text);

				list.OnClickAdd();
				client.Run(0.5f);
				Object.FindObjectOfType<DialogFriendAdd>().GetComponentInChildren<UIInput>().value = "AB12CD";
				Assert.Equal("AB12CD", Sent(client, "FriendRequest", () => Press<DialogFriendAdd>("Add")).Map["friendCode"]);

				FriendSubScene scene = list.friendSS;
				Assert.Equal(20, Int(Sent(client, "GetUserInfo", () => row.SendMessage("OnClick")), "userId"));
				UserDetailWindow detail = scene.userDetaiWD.GetComponent<UserDetailWindow>();
				Assert.True(client.RunUntil(() => Label(detail, "UserName") == "User Name:Ann"));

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

				WindowManager.GetInstance().ChangeWindow(WindowPattern.Other);
				Assert.Equal(1, Int(Sent(client, "BlackListCall", () => Object.FindObjectOfType<OtherWindow>().OnBlackLickClick()), "pagenum"));
				Assert.True(client.RunUntil(() => scene.blackList.GetComponentInChildren<FriendElement>() != null));
				Sent(client, "GetUserInfo", () => scene.blackList.GetComponentInChildren<FriendElement>().SendMessage("OnClick"));
				// The black list's rows are blocked users: the detail offers Unblock.
				Assert.True(client.RunUntil(() => Label(detail, "Block/Label") == "Unblock"));
				detail.OnBlockClick();
				client.Run(0.5f);
				Assert.Equal(30, Int(Sent(client, "BlackListDelete", () => Press<DialogTwoButton>("OK")), "uid"));

				Api(client, "GetUserInfo", "{'userInfo':{'userId':20,'userName':'Ann'}}");
				Sent(client, "FriendsListCall", () => scene.OnClickFriendBtn());
				Sent(client, "GetUserInfo", () => scene.friendWD.GetComponentInChildren<FriendElement>().SendMessage("OnClick"));
				Assert.True(client.RunUntil(() => Label(detail, "UserName") == "User Name:Ann"));
				detail.OnBlockClick();
				client.Run(0.5f);
				Assert.Equal(20, Int(Sent(client, "BlackListEntry", () => Press<DialogTwoButton>("OK")), "uid"));
			}
		}

		[Fact]
		public void TheMessageScreenListsTheMessagesAndOpeningOneClaimsItsGiftsOnce()
		{
			using (var client = new Client()) {
				Api(client, "MessageList", "{'messageInfoList':[{'message_id':7,'uid':20,'subject':'Gift','state':0,'senttime':100,'protection':0}],'pagenum':1,'pagemax':1}");
				Api(client, "MessageOpen", "{'message':'Thanks','itemInfoList':[{'type':2,'id':1,'num':3},{'type':1,'id':101,'num':5}],'cardInfoList':[{'mid':102,'num':2}]}");
				client.StartToMainMenu();
				Assert.Equal(1, Int(Sent(client, "MessageList", () => Object.FindObjectOfType<MainMenuSubScene>().onClickFriend()), "pagenum"));
				Assert.Equal(SSType.Message, SubSceneManager.Instance.currentSSType);
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<MessageBase>() != null));
				MessageBase row = Object.FindObjectOfType<MessageBase>();
				Assert.Equal("Gift", row.MessageContent.text);

				UserInfo me = ApplicationModel.Instance.userInfo;
				int packs = me.packnum;
				Assert.Equal(7, Int(Sent(client, "MessageOpen", () => row.SendMessage("OnClick")), "message_id"));
				// Only the pack items (type 2) count as packs; the cards join the collection.
				Assert.True(client.RunUntil(() => me.packnum == packs + 3));
				Assert.Equal(5, ApplicationModel.Instance.cardInfoList.Find(c => c.mid == 102).num);
				Sent(client, "MessageOpen", () => row.SendMessage("OnClick"));
				Assert.Equal(packs + 3, me.packnum);
			}
		}

		[Fact]
		public void TheMessageWindowSortsByTimeApprovesRequestsAndSavesRepliesToAndDeletesAMessage()
		{
			using (var client = new Client()) {
				Api(client, "MessageList", "{'messageInfoList':[{'message_id':8,'uid':21,'subject':'Late','state':0,'senttime':300,'protection':1},"
					+ "{'message_id':9,'uid':22,'subject':'Add me','state':1,'senttime':200},{'message_id':10,'uid':23,'subject':'Other','state':2,'senttime':100},"
					+ "{'message_id':11,'uid':24,'subject':'Early','state':0,'senttime':50}],'pagenum':1,'pagemax':1}");
				Api(client, "MessageOpen", "{'message':'Hi','packnum':4,'cardInfoList':[]}");
				FriendSubScene scene = OpenFriendScreen(client);
				MessageList list = scene.mesgWD.GetComponent<MessageList>();
				Sent(client, "MessageList", () => scene.OnClickMesgBtn());
				// Messages (state 0) oldest first, friend requests (state 1) as request rows, other states no row.
				Assert.True(client.RunUntil(() => list.GetComponentsInChildren<MessageElement>().Length == 2));
				Assert.Equal(new[] { "Early", "Late" }, list.GetComponentsInChildren<MessageElement>().Select(e => e.title.text));
				FriendRequestElement request = list.GetComponentInChildren<FriendRequestElement>();
				Assert.Equal("From: 22", request.from.text);

				Func<MessageElement> late = () => list.GetComponentsInChildren<MessageElement>().LastOrDefault();
				Func<Action, bool> reloads = action => { MessageElement shown = late(); action(); return client.RunUntil(() => late() != null && late() != shown); };
				Assert.True(reloads(() => Assert.Equal(22, Int(Sent(client, "FriendApprove", () => request.OnAcceptClick()), "uid"))), "an approval reloads the page");
				list.GetComponentInChildren<FriendRequestElement>().OnDenyClick();
				client.Run(0.5f);
				Assert.True(reloads(() => Assert.Equal(22, Int(Sent(client, "FriendDeny", () => Press<DialogTwoButton>("OK")), "uid"))));

				Assert.Equal(8, Int(Sent(client, "MessageOpen", () => late().SendMessage("OnClick")), "message_id"));
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<DialogMessage>() != null));
				Assert.Equal(4, ApplicationModel.Instance.userInfo.packnum);
				Press<DialogMessage>("Reply");
				client.Run(0.5f);
				Object.FindObjectOfType<DialogComposeMessage>().GetComponentInChildren<UIInput>().value = "Thanks!";
				StandInServer.Call sent = Sent(client, "MessageSend", () => Press<DialogComposeMessage>("Send"));
				Assert.Equal("21 Thanks!", Int(sent, "uid") + " " + sent.Map["message"]);

				Sent(client, "MessageOpen", () => late().SendMessage("OnClick"));
				// A saved message (protection 1) is unsaved.
				Assert.True(reloads(() => {
					StandInServer.Call save = Sent(client, "MessageProtection", () => Press<DialogMessage>("Save"));
					Assert.Equal(new[] { 8, 0 }, new[] { Int(save, "message_id"), Int(save, "protection") });
				}));
				Sent(client, "MessageOpen", () => late().SendMessage("OnClick"));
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
				Assert.Equal("1/2", Label(list, "PagingLabel"));
				UIButton next = list.transform.Find("Next").GetComponent<UIButton>(), previous = list.transform.Find("Previous").GetComponent<UIButton>();
				Assert.Equal(new[] { true, false }, new[] { next.isEnabled, previous.isEnabled });

				Api(client, "FriendsListCall", "{'friendListInfoList':[],'pagenum':2,'pagemax':2}");
				Assert.Equal(2, Int(Sent(client, "FriendsListCall", () => list.OnPagingNext()), "pagenum"));
				Assert.True(client.RunUntil(() => Label(list, "PagingLabel") == "2/2"));
				Assert.True(list.noFriendNotify.activeSelf);
				Assert.Equal(new[] { false, true }, new[] { next.isEnabled, previous.isEnabled });
				int calls = client.Server.ApiCalls.Count;
				list.OnPagingNext();
				client.Run(1);
				Assert.Equal(calls, client.Server.ApiCalls.Count);

				// A failed request (the server answers an error status) leaves the page as it was.
				Api(client, "FriendsListCall", "{'result':1,'friendListInfoList':[" + Ann + "],'pagenum':1,'pagemax':2}");
				Assert.Equal(1, Int(Sent(client, "FriendsListCall", () => list.OnPagingPrevious()), "pagenum"));
				client.Run(2);
				Assert.Equal("2/2", Label(list, "PagingLabel"));
				Assert.Null(list.GetComponentInChildren<FriendElement>());
			}
		}

		/// <summary>Opens the Message overlay from the main menu with the friend screen as its prefab, built as the
		/// scene holds it: FriendSubScene with its friend list (shown first), message list, user detail, black list and other window.</summary>
		static FriendSubScene OpenFriendScreen(Client client)
		{
			Dialogs();
			StandIn.RegisterPrefab("SubScenes/FriendSubScene", go => {
				FriendSubScene scene = go.GetComponent<FriendSubScene>();
				Window<FriendList>(scene, scene.friendWD).friendElement = Resources.Load<GameObject>("FriendElement");
				Window<BlackList>(scene, scene.blackList).friendElement = Resources.Load<GameObject>("FriendElement");
				Child(scene.mesgWD, "Scroll", typeof(UIScrollView));
				MessageList messages = Window<MessageList>(scene, scene.mesgWD);
				messages.messPrefab = Resources.Load<GameObject>("MessageElement");
				messages.friendRequestPrefab = Resources.Load<GameObject>("FriendRequestElement");
				foreach (string name in new[] { "UserName", "Rating", "Win", "Avatar", "Uid", "UnFriend/Label", "Block/Label" }) {
					Child(scene.userDetaiWD, name, name == "Avatar" ? typeof(UITexture) : typeof(UILabel));
				}
				scene.userDetaiWD.AddComponent<UserDetailWindow>().friendSS = scene;
				GameObject other = Resources.Load<GameObject>("OtherWindow");
				other.transform.parent = go.transform;
				WindowManager windows = go.AddComponent<WindowManager>();
				windows.windows.Add(new WindowManager.WindowInfo { pattern = WindowPattern.Other, window = other.GetComponent<OtherWindow>() });
				windows.windows.Add(new WindowManager.WindowInfo { pattern = WindowPattern.BlackList, window = scene.blackList.GetComponent<BlackList>() });
				foreach (GameObject window in new[] { scene.mesgWD, scene.userDetaiWD, scene.blackList, other }) {
					window.SetActive(false);
				}
			});
			client.StartToMainMenu();
			SubSceneManager.Instance.subScenes.Find(s => s.name == SSType.Message).prefabName = "FriendSubScene";
			Object.FindObjectOfType<MainMenuSubScene>().onClickFriend();
			Assert.True(client.RunUntil(() => SubSceneManager.Instance.currentSSType == SSType.Message && Object.FindObjectOfType<FriendSubScene>() != null));
			FriendSubScene scene = Object.FindObjectOfType<FriendSubScene>();
			Assert.True(client.RunUntil(() => (Label(scene.friendWD.GetComponent<FriendList>(), "PagingLabel") ?? "").Contains("/")));
			return scene;
		}

		/// <summary>A paged list window: the Next and Previous buttons, the page label and the grid its Awake finds.</summary>
		static T Window<T>(FriendSubScene scene, GameObject go) where T : WindowItemListType
		{
			Child(go, "Next", typeof(UIButton));
			Child(go, "Previous", typeof(UIButton));
			Child(go, "PagingLabel", typeof(UILabel));
			Child(go, "Grid", typeof(UIGrid));
			T window = go.AddComponent<T>();
			window.GetType().GetField("friendSS").SetValue(window, scene);
			StandIn.FillFields(window);
			return window;
		}

		/// <summary>The dialogs' buttons (each with its label) and text input, named as their Create methods name them.</summary>
		static void Dialogs()
		{
			foreach (string[] dialog in new[] { new[] { "DialogTwoButton", "OK", "Cancel" }, new[] { "DialogFriendAdd", "Add", "Cancel", "Text" },
				new[] { "DialogComposeMessage", "Send", "Cancel", "Text" }, new[] { "DialogMessage", "Save", "Delete", "Reply", "Close" } }) {
				StandIn.RegisterPrefab("Prefab/Dialog/" + dialog[0], go => {
					foreach (string button in dialog.Skip(1)) {
						Child(go, button, button == "Text" ? typeof(UIInput) : typeof(UIButton));
						Child(go, button + "/Label", typeof(UILabel));
					}
				});
			}
		}

		static int assets;

		/// <summary>A child object of a prefab (an asset, as the prefab is) at the path, with a component.</summary>
		static void Child(GameObject parent, string path, Type component)
		{
			foreach (string name in path.Split('/')) {
				Transform t = parent.transform.Find(name);
				if (t == null) {
					t = Resources.Load<GameObject>("asset" + assets++ + "/" + name).transform;
					t.parent = parent.transform;
				}
				parent = t.gameObject;
			}
			parent.AddComponent(component);
		}

		static string Label(Component window, string path)
		{
			Transform t = window.transform.Find(path);
			return t == null ? null : t.GetComponent<UILabel>().text;
		}

		/// <summary>Clicks the named button of the open dialog of that type.</summary>
		static void Press<T>(string button) where T : DialogBase
		{
			Object.FindObjectsOfType<T>().Last(d => d.dialogData != null).transform.Find(button).gameObject.SendMessage("OnClick");
		}

		/// <summary>Runs the action, waits for the API's request and its answer, and gives the request.</summary>
		internal static StandInServer.Call Sent(Client client, string api, Action action)
		{
			Func<int> count = () => { lock (client.Server.Requests) return client.Server.Requests.Count(r => r.Name == api); };
			int before = action == null ? 0 : count();
			if (action != null) {
				action();
			}
			Assert.True(client.RunUntil(() => count() > before, 10), api + " was not requested");
			System.Threading.Thread.Sleep(50);
			client.Run(0.5f);
			lock (client.Server.Requests) return client.Server.Requests.Last(r => r.Name == api);
		}

		/// <summary>Writes the server's answer to the API; the JSON is written with ' for ".</summary>
		internal static void Api(Client client, string name, string json)
		{
			client.Api(name, json.Replace('\'', '"'));
		}

		internal static int Int(StandInServer.Call call, string key)
		{
			return Convert.ToInt32(call.Map[key]);
		}
	}
}
