// The start (stand-in for the engine's player): the battle's parts beside those in Prefabs.cs: the deck's gems laid out
// on a grid, the hands' points beside their grids, the effect prefabs of the direction pools, the direction's tween
// curves and timings, the placing markers, the history dialog's text list, the replay result's effects, and the champion
// frame's two sprites in the list rows.
using UnityEngine;
using Zallezo;
using Object = UnityEngine.Object;

namespace StandInPlayer
{
	public static partial class Scenes
	{
		static void RegisterBattle()
		{
			// The played card's gem effect, one effect a rarity.
			StandIn.RegisterPrefab("PlayCardVFX", go => {
				PlayCardVFX.VFXs vfxs = go.GetComponent<PlayCardVFX>().vfxs;
				foreach (GameObject effect in new[] { vfxs.common, vfxs.rare, vfxs.legend }) {
					effect.AddComponent<PKFxFX>();
				}
			});
			// A creature's placing marker: its plain and selected look.
			StandIn.RegisterPrefab("PlaceMarker", go => go.GetComponent<PlaceMarker>().rendMarkerSelected.enabled = false);
			// A replay's result: the win and lose effects are hidden until played, the champion's image tinted.
			StandIn.RegisterPrefab("Prefab/Dialog/DialogBattleFinish", go => {
				DialogBattleFinish dialog = go.GetComponent<DialogBattleFinish>();
				foreach (GameObject result in new[] { dialog.wgt.winContainer, dialog.wgt.loseContainer }) {
					result.AddComponent<Animator>();
					result.SetActive(false);
				}
				dialog.colorSet = new DialogBattleFinish.ColorSet { win = Color.white, lose = new Color(0.4f, 0.4f, 0.4f) };
			});
		}

		/// <summary>A hand's start and mulligan points are beside its grid, whose children are only its cards.</summary>
		static GameObject HandPoints(GameObject part)
		{
			foreach (CustomCardGrid3D hand in part.GetComponentsInChildren<CustomCardGrid3D>(true)) {
				hand.startPoint.SetParent(hand.transform.parent, false);
				hand.mulliganHandPoint.SetParent(hand.transform.parent, false);
			}
			return part;
		}

		/// <summary>The deck's gems rise in rows and fly one by one into the library.</summary>
		static HandConsole DeckGems(HandConsole console)
		{
			InitDeckGemsController gems = console.wgt.initDeckGemsController;
			UIGrid3D grid = gems.gameObject.AddComponent<UIGrid3D>();
			grid.cellWidth = 0.025f;
			grid.cellHeight = 0.03f;
			grid.maxPerLine = 10;
			gems.tweenParams = new InitDeckGemsController.TweenParams {
				startDelay = 0.5f, moveUpDuration = 0.6f, moveUpValue = 0.05f, moveUpCurve = EaseInOut(),
				intoCrystalDelay = 0.8f, intoCrystalDuration = 0.4f, intoCrystalCurve = EaseInOut(), intoCrystalDelayEachGems = 0.1f,
			};
			return console;
		}

		/// <summary>The direction's effect prefabs that are not a DirectionObject, its tween curves and its timings.</summary>
		static void Directions(DirectionController3D direction)
		{
			direction.pools.vfx_gems.prefab = Resources.Load<GameObject>("PlayCardVFX");
			direction.pools.vfx_statues.prefab = Resources.Load<GameObject>("PKFxFX");
			DirectionController3D.AttakParams attack = direction.atkParam;
			attack.atk1_curve = attack.atk2_curve = attack.atk3_curve = attack.atk4_curve = EaseInOut();
			attack.atk1_duration = 0.4f;
			attack.atk2_delay = 0.5f;
			attack.atk2_duration = 0.1f;
			attack.atk3_delay = 0.15f;
			attack.atk3_duration = 0.3f;
			attack.atk4_delay = 0.4f;
			attack.atk4_duration = 0.4f;
			attack.atk5_delay = 0.5f;
			attack.atk_rangeToCreature = 0.04f;
			attack.atk_rangeToAspiroi = 0.06f;
			attack.atk_LargeShakeCameraTime = 0.4f;
			attack.atk_LargeShakeCameraRange = 0.01f;
			attack.atk_LargeShakeCameraCurve = FallOff();
			attack.atk_SmallShakeCameraTime = 0.2f;
			attack.atk_SmallShakeCameraRange = 0.004f;
			attack.atk_SmallShakeCameraCurve = FallOff();
			attack.atk_IfPower = 5;
			direction.stShakeParam_S = new DirectionController3D.StatueShakeParams {
				rotateCurve = EaseInOut(), rotateNum = 2, shakeAngleMax = 10, shakeDuration = 0.4f, jumpCurve = Hop(), jumpPower = 0.005f };
			direction.stShakeParam_L = new DirectionController3D.StatueShakeParams {
				rotateCurve = EaseInOut(), rotateNum = 3, shakeAngleMax = 20, shakeDuration = 0.7f, jumpCurve = Hop(), jumpPower = 0.015f };
			foreach (DirectionController3D.SummonCamShakeParams shake in new[] { direction.rareSummonShakeParam_Start, direction.rareSummonShakeParam_End,
					direction.legendSummonShakeParam_Start, direction.legendSummonShakeParam_End }) {
				shake.duration = 0.3f;
				shake.shakeRange = 0.005f;
				shake.shakeCameraCurve = FallOff();
			}
		}

		/// <summary>The character slot's marker prefab, in place of the blank child a placeholder gives.</summary>
		static BattleBottoms Markers(BattleBottoms bottoms)
		{
			GridCharacterSlot slots = bottoms.wgt.characterSlot;
			Object.DestroyImmediate(slots.slotPrefab);
			slots.slotPrefab = Resources.Load<GameObject>("PlaceMarker");
			return bottoms;
		}

		/// <summary>The champion frames of a row: two sprites tinted by faction.</summary>
		static GameObject Frames(GameObject row)
		{
			foreach (AspiroiFrameController frame in row.GetComponentsInChildren<AspiroiFrameController>(true)) {
				if (frame.frameSprite.Count > 0) {
					continue;
				}
				frame.frameSprite.Add(StandIn.PrefabChild(frame.gameObject, "FrameOuter", typeof(UISprite)).GetComponent<UISprite>());
				frame.frameSprite.Add(StandIn.PrefabChild(frame.gameObject, "FrameInner", typeof(UISprite)).GetComponent<UISprite>());
				frame.colorSet = new AspiroiFrameController.ColorSet {
					lawful = new Color(0.9f, 0.8f, 0.4f), chaotic = new Color(0.7f, 0.2f, 0.3f), feral = new Color(0.3f, 0.7f, 0.3f), sapient = new Color(0.3f, 0.5f, 0.9f) };
			}
			return row;
		}

		static AnimationCurve EaseInOut()
		{
			return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		}

		static AnimationCurve FallOff()
		{
			return new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
		}

		static AnimationCurve Hop()
		{
			return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.3f, 1f), new Keyframe(1f, 0f));
		}
	}
}
