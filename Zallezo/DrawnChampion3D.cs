/*
 * A board champion view that keeps its scene references in a serializable Widgets bag and routes
 * the base permanent's model, status and pedestal accessors to them. Champion data must be set
 * first, through SetChampionInfo or InitByChamionMid, because LoadModel returns early without it.
 * LoadModel builds an asset name and uses a cached prefab if one exists; otherwise it hands the
 * name to the asset-bundle loader. SetModel parents the new model under modelsContainer, swaps the
 * model controller and resets the stone state. Setting IsDestroying from false to true starts a
 * stone effect that fades in a grey stone material and clears the flag when it ends.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zallezo
{
	/// <summary>
	/// Drawn champion3d.
	/// 
	/// DrawChampion3Dは3Dに関するビューを属性として持ち、
	/// Permanent(盤上に出現)の概念を含み、
    /// チャンピオンの情報を保存するオブジェクト.
	/// </summary>
	public class DrawnChampion3D : DrawnChampion
	{
        /// <summary>
        /// UI要素に参照するゲームオブジェクト群.
        /// </summary>
        [Serializable]
        public class Widgets
		{
            /// <summary>
            /// モデルを召喚時にポップさせるために内包させているゲームオブジェクト.
            /// </summary>
            public GameObject modelsContainerForAnim;

            /// <summary>
            /// モデルの親オブジェクトと化しているゲームオブジェクト.
            /// </summary>
            public GameObject modelsContainer;
            public ModelController mc;
            public PermanentStatusOn3D statusUI;
            public PedestalSet pedestalSet;
        }

        /// <summary>
        /// UI要素に参照するゲームオブジェクト群.
        /// </summary>
        public Widgets widgets = new Widgets();

		/// <summary>
		/// 石化中か.
		/// プロパティの定義の都合、_greyStoneMatを利用した時点で
		/// isDestroyingの値はtrueに代入されるため,
		/// こいつのプロパティよりも下に定義してはならない.
		/// </summary>
		public override bool IsDestroying
		{
			// Backed by the base field, so the getter and setter share one state.
			get { return isDestroying; }
			set
			{
				// Only a false-to-true change starts the effect, so setting true again while it
				// runs does not restart it; the field is written after the start call.
				if(value && !isDestroying){
					StartDestroyDirection();
				}
				isDestroying = value;
			}
		}

        /// <summary>
        /// 石化するときに使用する特別なマテリアル.
        /// </summary>
		public MaterialPack matPack;
		/// <summary>
		/// Stays null until the first stone effect, and SetStoneMaterialColor ignores colours until
		/// then.
		/// </summary>
		Material _greyStoneMat;

		public override void Awake()
		{
            // Only tags this instance with the champion permanent type.
            permanentType = (int)PermanentType.DrawChampion;
		}

		#region ProtoMethod
		/// <summary>
		/// クリーチャーのモデル召喚.
		/// </summary>
		/// <param name="pref">prefab</param>
		public override void SetModel(GameObject pref)
		{
			// プレハブからゲームオブジェクト生成
			var model = Instantiate(pref) as GameObject;

			// モデル設定
			model.transform.parent = widgets.modelsContainer.transform;
			model.transform.localPosition = new Vector3(0f, 0.035f, 0f);
			model.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			model.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

			// The old controller's object is destroyed so that repeated calls leave one model
			// under the container.
			if(widgets.mc != null){
				Destroy(widgets.mc.gameObject);
			}

            widgets.mc = ModelManageUtil.InitModelController(model);
			// The status UI is placed from the new normal model, so InitModelController must have
			// produced a controller.
			statusUI.statusLocalPos = ModelManageUtil.GetStatusPosition(widgets.mc.normalModel);
            pedestal.SetActive(true);
			// Brings each new model back to the unpetrified state: flag off, parameters shown,
			// stone alpha zero.
			InitStoneStatus();
		}

		/// <summary>
		/// モデルを消す.
		/// </summary>
		public override void DestroyModel()
		{
			// Does nothing without a model; clearing the reference makes a second call return
			// early.
			if (mc == null)
				return;
			Destroy(mc.gameObject);
			mc = null;

			Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// モデルロード.
		/// </summary>
		/// <param name="isHigh">モデルに適応する高さ.</param>
		public override void LoadModel(bool isHigh = false)
		{
			// プレハブ読み込み
			if (championInfo == null)
			{
				return;
			}
            // Both the champion data and its base card are needed, because the test check reads
            // the card's asset name.
            if (championInfo.baseCard == null)
            {
                return;
            }
			var assetName = "";
			// For example, isHigh true gives "Creature/" plus high_asset_name.
			if (isHigh)
			{
                assetName = "Creature/" + championInfo.high_asset_name;
			}
			else
			{
                assetName = "Creature/" + championInfo.low_asset_name;
			}

            // Outside release builds, a matching test model replaces whichever quality was chosen.
            if (SystemSetting.publishType != PublishType.Release && TestModels.Check(championInfo.baseCard.asset_name))
            {
				Debug.Log("TestModel: " + championInfo.test_high_asset_name);
                assetName = "Creature/" + championInfo.test_high_asset_name;
            }

			var prefab = MonoBehaviourSingleton<ASCreatureTemp>.Instance.GetObject(assetName);
			if (prefab != null)
			{
				SetModel(prefab);
			}
			else
			{
				// With no cached prefab, this view is passed to the bundle loader together with
				// the asset name.
				MonoBehaviourSingleton<AssetsBundleObj>.Instance.LoadPermanentModelBundle(assetName, this);
			}
		}


        /// <summary>
        /// クリーチャーごとの情報を設置.
        /// </summary>
        /// <param name="info"></param>
        public override void SetChampionInfo(ChampionInfo info)
		{
            championInfo = info;
            // Health and its maximum both come from master health, so the champion starts at full
            // health.
            currentParam.health = info.health;
            currentParam.healthMax = info.health;
        }
        

        /// <summary>
        /// クリーチャーmidによる初期化.
        /// </summary>
        /// <param name="championMid"></param>
        public override void InitByChamionMid(int championMid)
        {
            var chinfo = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetChampion(championMid);
            SetChampionInfo(chinfo);
			// Sends the current parameters through UpdateParam so that the status and pedestal
			// show the new champion.
			UpdateParam(currentParam);
        }       

		/// <summary>
		/// パラメータをアップデート.
		/// </summary>
		/// <param name="pinfo"></param>
		public override void UpdateParam(PermanentInfo pinfo)
		{
            base.UpdateParam(pinfo);
			if (this.championInfo != null)
			{
				// The status UI is updated only when champion data exists; the pedestal is
				// optional.
				widgets.statusUI.SetParam(pinfo);
				if(widgets.pedestalSet != null)
				{
                    widgets.pedestalSet.SetParam(pinfo,championInfo);
                }
			}
		}

        /// <summary>
        /// モデルから取得できるrendererのプロパティ.
        /// DrawPermanentのオーバーライド.
        /// </summary>
		public override Renderer renderer
		{
			get
			{
				// Requires widgets.mc to be set; returns null only when the normal model is
				// missing.
				if (widgets.mc.normalModel == null)
					return null;
				return widgets.mc.normalModel.GetComponent<Renderer>();
			}
		}

        /// <summary>
        /// モデルのゲームオブジェクトのプロパティ.
        /// </summary>
        public override GameObject model
        {
            get
            {
                return widgets.mc.normalModel;
            }
        }

        /// <summary>
        /// クリエイチャーのUIパーツのプロパティ.
        /// (モデルも含む.)
        /// widgetsのmcと同様に考えて良い。
        /// </summary>
        public override ModelController mc
        {
            get
            {
                return widgets.mc;
            }
        }

        /// <summary>
        /// パラメータのstatus情報.
        /// </summary>
        public override PermanentStatusOn3D statusUI
        {
            get { return widgets.statusUI; }
            set { widgets.statusUI = value; }
        }

        /// <summary>
        /// Pedestal.
        /// </summary>
        public override GameObject pedestal
        {
            get { return widgets.pedestalSet.gameObject; }
        }

        /// <summary>
        /// 台座情報を持つクラス.
        /// </summary>
        public override PedestalSet pedestalSet
        {
            get { return widgets.pedestalSet; }
        }

        /// <summary>
        /// モデル召喚時に出すコンテナ.
        /// </summary>
        public override GameObject modelsContainer
        {
            get { return widgets.modelsContainer; }
        }
        #endregion
        
		/// <summary>
		/// 石化時の初期状態に戻す.
		/// </summary>
		protected void InitStoneStatus()
		{
			// Setting the flag to false never starts the stone effect.
			IsDestroying = false;
			pedestalSet.paramVisible = true;
			// Alpha zero hides the stone overlay, but only if an earlier effect created the
			// material.
			SetStoneMaterialColor(new Color(1f, 1f, 1f, 0f));
		}

		/// <summary>
		/// 石化したりするアニメーション.
		/// </summary>
		void StartDestroyDirection()
		{
			pedestalSet.paramVisible = false;

			SetStoneMaterial();

			// Fades the stone alpha from 0 to 1 over stoneParams.duration, shaped by its curve.
			LeanTween.value(gameObject, 0f, 1f, stoneParams.duration)
				.setEase(stoneParams.curve)
					.setOnUpdate((float val)=>{
						SetStoneMaterialColor(new Color(1f, 1f, 1f, val));
					});

			// Clears the flag after the same duration so that a later true starts the effect
			// again; the overlay stays at full alpha.
			LeanTween.delayedCall(stoneParams.duration, ()=>{
				IsDestroying = false;
			});
		}

        /// <summary>
        /// 石化したときに使用するマテリアルの設置.
        /// </summary>
		void SetStoneMaterial()
		{

			_greyStoneMat = matPack.GetMaterial("GreyStone");
			pedestalSet.SetStoneMaterials(_greyStoneMat);

			// Adds the stone material to the model renderer on top of its existing materials.
			renderer.AddMaterial(_greyStoneMat);
		}

        /// <summary>
        /// 石化したときに使用するマテリアルのカラー設置.
        /// </summary>
        /// <param name="c"></param>
		public override void SetStoneMaterialColor(Color c)
		{
			//Stone materialを取得していない場合もあるので、
			//生成されている場合のみ反映する
			if(_greyStoneMat != null){
				_greyStoneMat.color = c;
			}
		}

		public override void DisableParamVisible()
		{
			// Hides the pedestal parameters without running the stone effect.
			pedestalSet.paramVisible = false;
		}
	}
}
