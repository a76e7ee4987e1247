// The start (stand-in for the engine's player): the shop's prefabs beside the blank placeholders, as far as the gem get
// and the pack opening reach them: the shopkeeper's body with its props, reveal panel, card slots and card detail, and
// the reveal screen.
using UnityEngine;
using Zallezo;
using Object = UnityEngine.Object;

namespace StandInPlayer
{
	public static partial class Scenes
	{
		static void RegisterShop()
		{
			// The shopkeeper's body, whole as a battle prefab is (the card detail's creature stands on a pedestal). The
			// reveal panel lays its cards on its own row, which the body's controller shares; the reveal screen it serves is
			// set when it runs. The gem thrown onto each card is an effect.
			StandIn.RegisterPrefab("SubScene3Ds/ShopBody", go => {
				ShopAnimationController shop = go.AddComponent<ShopAnimationController>();
				StandIn.FillFields(shop);
				foreach (MecanimController part in go.GetComponentsInChildren<MecanimController>(true)) {
					part.gameObject.AddComponent<Animator>();
				}
				SelectCardPanel panel = Battle(Whole(go)).GetComponent<ShopAnimationController>().selectCardPanel;
				Object.DestroyImmediate(shop.gridCard.gameObject);
				shop.gridCard = panel.gridCard;
				Object.DestroyImmediate(shop.gridCard.cardSlotPrefab);
				shop.gridCard.cardSlotPrefab = Resources.Load<GameObject>("CardSlot");
				Object.DestroyImmediate(panel.subScene.gameObject);
				shop.sphere2Gem.AddComponent<VFXController>();
				// The shopkeeper's clips: taking the gems ends in its receive-end, and that one runs on into the throw.
				Animator tman = shop.tman.GetComponent<Animator>();
				StandIn.AddClipEvent(tman, ShopAnimTriggerType.SelectYes, 1f, "OnAnimEnd_TmanReceiveStart");
				StandIn.AddClipEvent(tman, ShopAnimTriggerType.ReceiveEnd, 1f, "OnAnimEnd_TmanReceiveEnd");
				StandIn.AddClipEvent(tman, ShopAnimTriggerType.ReceiveEnd, 2f, "OnAnimEnd_TmanGiveThrow");
			});
			// A revealed card's slot: the animator of its rarity's reveal and that reveal's particles.
			StandIn.RegisterPrefab("CardSlot", go => {
				go.AddComponent<Animator>();
				StandIn.FillFields(go.AddComponent<CommonCardReveal>());
			});
			// The reveal screen's card panel holds no battle stage: a battle sets its own when it runs.
			StandIn.RegisterPrefab("SubScenes/ShopGetGemSubScene", go => {
				Object.DestroyImmediate(Whole(go).GetComponent<ShopGetGemSubScene>().cardDetailPanel.scene.gameObject);
			});
		}
	}
}
