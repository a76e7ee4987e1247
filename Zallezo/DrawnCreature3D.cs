/*
 * A board creature (or weapon) shown as a 3D model inside a container, with a pedestal and a
 * status UI, all built from its card info. LoadModel takes a prefab from the creature cache and
 * passes it to SetModel, or else hands itself to the bundle loader. SetModel swaps in the new
 * model controller and resets the stone state. Setting IsDestroying to true runs the petrify
 * sequence: pedestal numbers are hidden, a grey stone material is applied, and its alpha fades
 * from 0 to 1 before the flag is cleared.
 */
using System;
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Drawn creature3d.
	/// 3Dのモデルと台座を持ち、盤上に出現したクリーチャー(と武器)の情報を保存するオブジェクト.
	/// DrawnChampion3Dと同じ組み立てで、カード情報から表示します.
	/// </summary>
	public class DrawnCreature3D : DrawnCreature
	{
		/// <summary>
		/// UI要素に参照するゲームオブジェクト群.
		/// </summary>
		[Serializable]
		public class Widgets
		{
			public GameObject modelsContainer;
			public ModelController mc;
			public PermanentStatusOn3D statusUI;
			public PedestalSet pedestalSet;
		}

		public Widgets widgets = new Widgets();

		/// <summary>
		/// 石化するときに使用する特別なマテリアル.
		/// </summary>
		public MaterialPack matPack;
		Material _greyStoneMat;

		/// <summary>
		/// Setting true while false starts the petrify sequence, which clears the flag when it ends.
		/// </summary>
		public override bool IsDestroying
		{
			get { return isDestroying; }
			set
			{
				// The sequence starts only on a change from false to true, so setting true again
				// while it runs does not restart it.
				if (value && !isDestroying)
				{
					StartDestroyDirection();
				}
				isDestroying = value;
			}
		}

		public override void Awake()
		{
			permanentType = PermanentType.Creature;
		}

		/// <summary>
		/// クリーチャーのモデル召喚. The previous model is replaced.
		/// </summary>
		public override void SetModel(GameObject pref)
		{
			var model = Instantiate(pref) as GameObject;
			model.transform.parent = widgets.modelsContainer.transform;
			model.transform.localPosition = Vector3.zero;
			model.transform.localScale = Vector3.one;
			model.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

			// The old controller is destroyed only after the new model exists, so the creature is
			// never left without a model object.
			if (widgets.mc != null)
			{
				Destroy(widgets.mc.gameObject);
			}
			widgets.mc = ModelManageUtil.InitModelController(model);
			if (statusUI != null)
			{
				statusUI.statusLocalPos = ModelManageUtil.GetStatusPosition(widgets.mc.normalModel);
			}
			if (pedestal != null)
			{
				pedestal.SetActive(true);
			}
			// This clears IsDestroying without starting anything and sets the stone alpha to 0.
			// The alpha change only matters if an earlier petrify already fetched _greyStoneMat.
			InitStoneStatus();
		}

		public override void DestroyModel()
		{
			if (widgets.mc == null)
				return;
			Destroy(widgets.mc.gameObject);
			widgets.mc = null;
			// Unloading unused assets after the destroy frees what only the old model referenced.
			Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// モデルロード. The cached prefab is used when present, else the bundle loader sets it.
		/// </summary>
		public override void LoadModel(bool isHigh = false)
		{
			if (cardInfo == null)
			{
				return;
			}
			// For example, with isHigh false and a low_asset_name of c001, the key becomes
			// Creature/c001, and this key is used for both the cache and the bundle.
			var assetName = "Creature/" + (isHigh ? cardInfo.high_asset_name : cardInfo.low_asset_name);
			// Outside release builds, a listed test model replaces the asset, and it always uses
			// the high test asset, whatever isHigh is.
			if (SystemSetting.publishType != PublishType.Release && TestModels.Check(cardInfo.asset_name))
			{
				assetName = "Creature/" + cardInfo.test_high_asset_name;
			}
			var prefab = MonoBehaviourSingleton<ASCreatureTemp>.Instance.GetObject(assetName);
			if (prefab != null)
			{
				SetModel(prefab);
			}
			else
			{
				MonoBehaviourSingleton<AssetsBundleObj>.Instance.LoadPermanentModelBundle(assetName, this);
			}
		}

		/// <summary>
		/// The creature starts with the master's power and full health.
		/// </summary>
		public override void SetCardInfo(CardInfo info)
		{
			cardInfo = info;
			currentParam.mid = info.mid;
			currentParam.power = info.power;
			currentParam.health = info.health;
			// healthMax takes the master health, so a new creature starts at full health.
			currentParam.healthMax = info.health;
		}

		public override void InitByMid(int mid)
		{
			SetCardInfo(MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(mid));
		}

		public override void UpdateParam(PermanentInfo pinfo)
		{
			base.UpdateParam(pinfo);
			if (cardInfo != null)
			{
				if (statusUI != null)
				{
					// The status UI receives the master power alongside the live values.
					statusUI.SetParam(pinfo, cardInfo.power);
				}
				if (pedestalSet != null)
				{
					pedestalSet.SetParam(pinfo, cardInfo);
				}
			}
		}

		public override Renderer renderer
		{
			get
			{
				if (widgets.mc == null || widgets.mc.normalModel == null)
					return null;
				return widgets.mc.normalModel.GetComponent<Renderer>();
			}
		}

		public override GameObject model
		{
			get { return widgets.mc != null ? widgets.mc.normalModel : null; }
		}

		public override ModelController mc
		{
			get { return widgets.mc; }
			set { widgets.mc = value; }
		}

		public override PermanentStatusOn3D statusUI
		{
			get { return widgets.statusUI; }
			set { widgets.statusUI = value; }
		}

		public override GameObject pedestal
		{
			get { return widgets.pedestalSet != null ? widgets.pedestalSet.gameObject : null; }
		}

		public override PedestalSet pedestalSet
		{
			get { return widgets.pedestalSet; }
		}

		public override GameObject modelsContainer
		{
			get { return widgets.modelsContainer; }
		}

		/// <summary>
		/// 石化時の初期状態に戻す.
		/// </summary>
		protected void InitStoneStatus()
		{
			IsDestroying = false;
			if (pedestalSet != null)
			{
				pedestalSet.paramVisible = true;
			}
			// White at alpha 0 leaves the stone layer transparent.
			SetStoneMaterialColor(new Color(1f, 1f, 1f, 0f));
		}

		/// <summary>
		/// 石化するアニメーション: the stone alpha goes from 0 to 1 over stoneParams.duration.
		/// </summary>
		void StartDestroyDirection()
		{
			DisableParamVisible();
			SetStoneMaterial();
			// The fade and the delayed call share stoneParams.duration, so the flag clears as the
			// fade reaches 1, and a later true can petrify the creature again.
			LeanTween.value(gameObject, 0f, 1f, stoneParams.duration)
				.setEase(stoneParams.curve)
				.setOnUpdate((float val) => {
					SetStoneMaterialColor(new Color(1f, 1f, 1f, val));
				});
			LeanTween.delayedCall(stoneParams.duration, () => {
				IsDestroying = false;
			});
		}

		void SetStoneMaterial()
		{
			if (matPack == null)
			{
				// Without matPack, _greyStoneMat keeps its old value, which is null on the first
				// run, so the fade changes nothing.
				return;
			}
			// One material instance goes to both the pedestal and the model, so each color update
			// fades both together.
			_greyStoneMat = matPack.GetMaterial("GreyStone");
			if (pedestalSet != null)
			{
				pedestalSet.SetStoneMaterials(_greyStoneMat);
			}
			if (renderer != null)
			{
				renderer.AddMaterial(_greyStoneMat);
			}
		}

		public override void SetStoneMaterialColor(Color c)
		{
			if (_greyStoneMat != null)
			{
				_greyStoneMat.color = c;
			}
		}

		public override void DisableParamVisible()
		{
			if (pedestalSet != null)
			{
				pedestalSet.paramVisible = false;
			}
		}
	}
}
