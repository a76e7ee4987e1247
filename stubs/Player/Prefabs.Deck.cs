// The start (stand-in for the engine's player): what the deck screens' prefabs carry beside their placeholders: the deck
// body's grid cells, cell texts and faction plates, the deck tile's touch trigger, the gems' two-digit number faces, the
// search overlay's tabs and toggles, the quest row's reward slots, and the unlock prices' "{price}" texts.
using System.Collections.Generic;
using UnityEngine;
using Zallezo;
using Object = UnityEngine.Object;

namespace StandInPlayer
{
	public static partial class Scenes
	{
		static void RegisterDeck()
		{
			// A grid card: its DeckCardBehavior is put on the drawn card when the card is made, so the prefab holds none.
			StandIn.RegisterPrefab("DeckCard", go => Object.DestroyImmediate(go.GetComponent<DeckCard>().cardBehavior.gameObject));
			for (int type = 0; type <= 6; type++) {
				StandIn.RegisterPrefab("Prefab/Gem/" + type + "/GemBody", go => Gem(go));
			}
			// A deck tile: a press selects it, a click opens it, and a press sends the message CPressHold (a message that
			// returns IEnumerator runs as a coroutine), which after 2 s opens the deck menu; a release ends the hold.
			StandIn.RegisterPrefab("DrawnDeck", go => {
				DrawnDeck deck = Whole(go).GetComponent<DrawnDeck>();
				UIEventTrigger trigger = go.AddComponent<UIEventTrigger>();
				trigger.onPress.Add(new EventDelegate(deck, "OnPresss"));
				EventDelegate hold = new EventDelegate(deck, "SendMessage");
				hold.parameters[0].obj = "CPressHold";
				trigger.onPress.Add(hold);
				trigger.onRelease.Add(new EventDelegate(deck, "OnReleases"));
				trigger.onRelease.Add(new EventDelegate(deck, "StopAllCoroutines"));
			});
			StandIn.RegisterPrefab("DeckSearchSubScene/SearchToggle", go => { go.AddComponent<UIToggle>(); StandIn.PrefabChild(go, "Label", typeof(UILabel)); });
			// A quest row shows up to three rewards; unused slots stay hidden.
			StandIn.RegisterPrefab("QuestBase", go => {
				QuestBase quest = go.GetComponent<QuestBase>();
				for (int i = 1; i <= 3; i++) {
					GameObject slot = StandIn.PrefabChild(go, "reward" + i, typeof(DrawnItemIcon));
					slot.SetActive(false);
					quest.itemIconList.Add(slot.GetComponent<DrawnItemIcon>());
				}
				Whole(go);
			});
		}

		/// <summary>
		/// The deck body: eight grid cells, each with its text panel, the grid card prefab, and the five faction plates
		/// in faction order (a click on a plate chooses its faction).
		/// </summary>
		static GameObject DeckBody(GameObject go)
		{
			DeckBody body = go.GetComponent<DeckBody>();
			DeckRotateGrid grid = body.gridPage;
			Object.DestroyImmediate(grid.deckCardPrefab);
			grid.deckCardPrefab = Resources.Load<GameObject>("DeckCard");
			for (int i = 1; i <= 8; i++) {
				DeckRotateCell cell = StandIn.PrefabChild(grid.gameObject, "cell" + i, typeof(DeckRotateCell)).GetComponent<DeckRotateCell>();
				StandIn.FillFields(cell);
				grid.cells.Add(cell);
				DeckRotateCellInfo info = StandIn.PrefabChild(grid.gridInfo.gameObject, "cellInfo" + i, typeof(DeckRotateCellInfo)).GetComponent<DeckRotateCellInfo>();
				StandIn.FillFields(info);
				info.info.gameObject.AddComponent<UILabel>();
				grid.gridInfo.cellInfoes.Add(info);
			}
			for (FactionType faction = FactionType.Order; faction <= FactionType.Neutral; faction++) {
				FactionPlate plate = StandIn.PrefabChild(body.wgt.factionCase.gameObject, "plate" + faction, typeof(FactionPlate), typeof(UIEventTrigger)).GetComponent<FactionPlate>();
				StandIn.FillFields(plate);
				plate.type = faction;
				plate.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(plate, "OnClickPlate"));
				body.wgt.factionCase.plateList.Add(plate);
			}
			return go;
		}

		/// <summary>
		/// The card detail's parts that the code only turns on (per card type, for a champion) start hidden; its unlock
		/// cost holds the "{price}" that the champion's sale price replaces.
		/// </summary>
		static void Detail(DeckCardDetailSubScene scene)
		{
			scene.elevateCostLabel.text = "{price}";
			foreach (Component part in new Component[] { scene.championDetailContent, scene.creatureDetailContent, scene.cardDetailContent,
					scene.aspiroiChangeBtn, scene.unlockBtn, scene.trialBtn, scene.NotOpen, scene.itemIcon }) {
				part.gameObject.SetActive(false);
			}
		}

		/// <summary>A gem's two-digit number faces (mana, attack, health) have two materials: tens and ones.</summary>
		static GameObject Gem(GameObject go)
		{
			foreach (GemBody gem in Whole(go).GetComponentsInChildren<GemBody>(true)) {
				foreach (Renderer face in new[] { gem.widgets.rendMana2, gem.widgets.rendAtk2, gem.widgets.rendDef2 }) {
					face.sharedMaterials = new[] { Resources.Load<Material>("GemNumTens"), Resources.Load<Material>("GemNumOnes") };
				}
			}
			return go;
		}

		/// <summary>
		/// The search overlay: a tab per condition (Mana, CardType, Atk, Def) whose label turns white when it narrows, the
		/// value toggle prefab, the select-all toggle, and the word field that is the search text's input.
		/// </summary>
		static void Search(DeckSearchSubScene scene)
		{
			foreach (string tab in new[] { "Mana", "CardType", "Atk", "Def" }) {
				GameObject toggle = StandIn.PrefabChild(scene.gameObject, "tab" + tab, typeof(UIToggle));
				toggle.GetComponent<UIToggle>().group = 1;
				toggle.GetComponent<UIToggle>().onChange.Add(new EventDelegate(scene, "OnTab" + tab));
				UILabel label = StandIn.PrefabChild(toggle, "Label", typeof(UILabel)).GetComponent<UILabel>();
				label.text = tab;
				scene.SaerchBtnslabel.Add(label);
			}
			Object.DestroyImmediate(scene.togglePrefab);
			scene.togglePrefab = Resources.Load<GameObject>("DeckSearchSubScene/SearchToggle");
			Object.DestroyImmediate(scene.AllToggle.gameObject);
			scene.AllToggle = scene.checkAllToggle.gameObject.AddComponent<UIToggleSearch>();
			scene.AllToggle.activate = new List<MonoBehaviour>();
			scene.AllToggle.deactivate = new List<MonoBehaviour>();
			scene.checkAllToggle.onChange.Add(new EventDelegate(scene, "OnCheckAll"));
			Object.DestroyImmediate(scene.SearchWord.gameObject);
			scene.SearchWord = scene.searchText.input;
			scene.SearchWord.onChange.Add(new EventDelegate(scene.searchText, "OnTyping"));
		}
	}
}
