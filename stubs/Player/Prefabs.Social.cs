// The start (stand-in for the engine's player): the friend screen that the main menu's Friend button opens as the
// Message overlay, the invite workers, the battle's radio chat buttons, and the sound, room and light values that the
// scenes' inspectors hold.
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace StandInPlayer
{
	public static partial class Scenes
	{
		// The music of each kind of screen, in play order: an intro, then the loop that goes on.
		static readonly Dictionary<BgmPlayType, BgmPattern[]> bgmUnits = new Dictionary<BgmPlayType, BgmPattern[]> {
			{ BgmPlayType.FirstMain, new[] { BgmPattern.GLM01_Main_Title_A_Intro, BgmPattern.GLM01_Main_Title_C_Loop } },
			{ BgmPlayType.NormalMain, new[] { BgmPattern.GLM01_Main_Title_B_Loop_Intro, BgmPattern.GLM01_Main_Title_C_Loop } },
			{ BgmPlayType.Battle, new[] { BgmPattern.GLM02_Battle_A_Intro, BgmPattern.GLM02_Battle_B_Loop } },
			{ BgmPlayType.Shop, new[] { BgmPattern.GLM03_Shop_A_Intro, BgmPattern.GLM03_Shop_B_Loop } },
			{ BgmPlayType.DeckEditor, new[] { BgmPattern.GLM04_Deck_Editor } },
			{ BgmPlayType.BattleEnd, new[] { BgmPattern.GLM07_Battle_End_A_Intro, BgmPattern.GLM07_Battle_End_B_Loop } },
			{ BgmPlayType.BattleVictory, new[] { BgmPattern.GLM05_Victory } },
			{ BgmPlayType.BattleLose, new[] { BgmPattern.GLM04_Lose } },
		};

		static void RegisterSocial()
		{
			// The friend screen: the friend list (shown first), the message list, the user detail (with its invite
			// worker), the black list, and the other window that its WindowManager switches to the black list.
			StandIn.RegisterPrefab("SubScenes/FriendSubScene", go => {
				FriendSubScene scene = go.GetComponent<FriendSubScene>();
				ListWindow<FriendList>(scene, scene.friendWD).friendElement = Resources.Load<GameObject>("FriendElement");
				ListWindow<BlackList>(scene, scene.blackList).friendElement = Resources.Load<GameObject>("FriendElement");
				StandIn.PrefabChild(scene.mesgWD, "ScrollView", typeof(UIScrollView));
				MessageList messages = ListWindow<MessageList>(scene, scene.mesgWD);
				messages.messPrefab = Resources.Load<GameObject>("MessageElement");
				messages.friendRequestPrefab = Resources.Load<GameObject>("FriendRequestElement");
				foreach (string name in new[] { "UserName", "Rating", "Win", "Uid", "UnFriend/Label", "Block/Label" }) {
					StandIn.PrefabChild(scene.userDetaiWD, name, typeof(UILabel));
				}
				StandIn.PrefabChild(scene.userDetaiWD, "Avatar", typeof(UITexture));
				scene.userDetaiWD.AddComponent<InviteBattleWorker>().gameObject.AddComponent<UserDetailWindow>().friendSS = scene;
				GameObject other = StandIn.PrefabChild(go, "OtherWindow", typeof(OtherWindow));
				WindowManager windows = go.AddComponent<WindowManager>();
				windows.windows.Add(new WindowManager.WindowInfo { pattern = WindowPattern.Other, window = other.GetComponent<OtherWindow>() });
				windows.windows.Add(new WindowManager.WindowInfo { pattern = WindowPattern.BlackList, window = scene.blackList.GetComponent<BlackList>() });
				foreach (GameObject window in new[] { scene.mesgWD, scene.userDetaiWD, scene.blackList, other }) {
					window.SetActive(false);
				}
				Whole(go);
			});

			// The inspector values the scenes' singletons read: the music units, the room's two backgrounds (the
			// detailed one shown in the menus, the simple one in the shop and deck editor) and the light exposures.
			StandIn.RegisterPrefab("SoundManager", go => {
				SoundManager sound = go.GetComponent<SoundManager>();
				foreach (KeyValuePair<BgmPlayType, BgmPattern[]> unit in bgmUnits) {
					sound.bgmUnitList.Add(new SoundManager.BgmUnit { type = unit.Key, bgmList = new List<BgmPattern>(unit.Value) });
				}
			});
			StandIn.RegisterPrefab("RoomManager", go => {
				RoomManager room = go.GetComponent<RoomManager>();
				room.detailBackList.Add(StandIn.PrefabChild(go, "DetailBack", typeof(MeshRenderer)));
				room.simpleBackList.Add(StandIn.PrefabChild(go, "SimpleBack", typeof(MeshRenderer)));
			});
			StandIn.RegisterPrefab("LightManager", go => {
				LightManager light = go.GetComponent<LightManager>();
				light.camExp = new LightManager.CamExposures { start = 0.1f, basic = 1f, battle = 1f, deckEditor = 0.6f, modelViewer = 1f, shop = 0.6f };
				typeof(LightManager).GetField("_DefaultDarkBrightness", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(light, 0.3f);
			});

			RegisterDialogs();
		}

		/// <summary>The battle's radio chat: a button a phrase, whose label is named by the phrase's number and sent with the press.</summary>
		static void ChatButtons(BattleStageSubScene scene)
		{
			for (int n = 1; n <= 6; n++) {
				GameObject button = StandIn.PrefabChild(scene.widgets.radioChat.gameObject, n.ToString(), typeof(UILabel), typeof(UIButton));
				EventDelegate send = new EventDelegate(scene, "OnSendChat");
				send.parameters[0].obj = button.GetComponent<UILabel>();
				EventDelegate.Add(button.GetComponent<UIButton>().onClick, send);
			}
		}

		/// <summary>A paged list window of the friend screen: the Next and Previous buttons, the page label and the grid
		/// that its Awake finds, and its link to the screen (its widgets are filled once its row prefabs are set).</summary>
		static T ListWindow<T>(FriendSubScene scene, GameObject go) where T : WindowItemListType
		{
			StandIn.PrefabChild(go, "Next", typeof(UIButton));
			StandIn.PrefabChild(go, "Previous", typeof(UIButton));
			StandIn.PrefabChild(go, "PagingLabel", typeof(UILabel));
			StandIn.PrefabChild(go, "Grid", typeof(UIGrid));
			T window = go.AddComponent<T>();
			typeof(T).GetField("friendSS").SetValue(window, scene);
			return window;
		}
	}
}
