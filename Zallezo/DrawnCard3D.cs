using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Drawn card3d.
	/// DrawnCardクラスを利用した3DUIのカラドロスクラスです.
	/// </summary>
	public class DrawnCard3D : DrawnCard 
	{
        /// <summary>
        /// UI要素に参照するゲームオブジェクト群.
        /// </summary>
        [Serializable]
		public class Widgets
		{
            public GemBody gemBody;
            /// <summary>
            /// プレイできるときに出すパーティクル.
            /// </summary>
            public ParticleSystem playableParticle;

            public ParticleSystem selectedParticle;
            
            /// <summary>
			/// The rend mana1.
			/// </summary>
			public Renderer rendMana1
			{
				// All renderer accessors read through gemBody, so they throw while gemBody is null
				// and follow whatever body SetGemBody last set.
				get { return gemBody.widgets.rendMana1; }
			}

			/// <summary>
			/// The rend mana2.
			/// </summary>
			public Renderer rendMana2
			{
				get { return gemBody.widgets.rendMana2; }
			}

			/// <summary>
			/// The rend atk1.
			/// </summary>
			public Renderer rendAtk1
			{
				get { return gemBody.widgets.rendAtk1; }
			}
			/// <summary>
			/// The rend atk2.
			/// </summary>
			public Renderer rendAtk2
			{
				get { return gemBody.widgets.rendAtk2; }
			}

			/// <summary>
			/// The rend def1.
			/// </summary>
			public Renderer rendDef1
			{ 
				get { return gemBody.widgets.rendDef1; }
			}

			/// <summary>
			/// The rend def2.
			/// </summary>
			public Renderer rendDef2	
			{
				get { return gemBody.widgets.rendDef2; }
			}

			/// <summary>
			/// The rend glass.
			/// </summary>
			public Renderer rendGlass	
			{
				get { return gemBody.widgets.rendGlass; }
			}

			/// <summary>
			/// The rend image.
			/// </summary>
			public Renderer rendImage	
			{
				get { return gemBody.widgets.rendImage; }
			}

			/// <summary>
			/// The rend frame.
			/// </summary>
			public Renderer rendFrame	
			{
				get { return gemBody.widgets.rendFrame; }
			}

            /// <summary>
            /// The rend rarity.
            /// </summary>
            public Renderer rendRarity
            {
                get { return gemBody.widgets.rendRarity; }
            }
		}


        public Widgets widgets;
        /// <summary>
        /// 再生もしているEffectのハンドラー.
        /// </summary>
        public ParticleSystem part_playing = null;

		/// <summary>
		/// The gold material.
		/// </summary>
		public Material goldMaterial
		{
			get { return widgets.gemBody.goldMaterial; }
		}	

		/// <summary>
		/// The gray material.
		/// </summary>
		public Material grayMaterial
		{
			get { return widgets.gemBody.grayMaterial; }
		}	

		/// <summary>
		/// The card behavior.
		/// </summary>
		/// <value>The card behavior.</value>
        public CardBehavior cardBehavior { get; set; }

		public override void Awake ()
		{
			base.Awake ();
		}

        /// <summary>
        /// set body gem.
        /// </summary>
        /// <param name="gbody"></param>
		public void SetGemBody(GemBody gbody)
		{
			if(widgets.gemBody != null)
			{
				// The previous gem body is destroyed before the new one is attached, so only one
				// body stays under the card.
				Destroy(widgets.gemBody.gameObject);
			}
			widgets.gemBody = gbody;
			gbody.transform.parent = this.transform;
			// The new body takes this card as parent and sits at its origin; its rotation and
			// scale are kept as they were.
			gbody.transform.localPosition = Vector3.zero;
		}

		/// <summary>
		/// Sets the image.
		/// </summary>
		/// <param name="texture">Texture.</param>
		protected override void SetImage(Texture2D texture)
		{
			// Writing to .material gives this card its own material instance, so other cards
			// sharing the source material are not retextured.
			widgets.rendImage.material.mainTexture = texture;
			base.SetImage(texture);
		}

        /// <summary>
        /// カードinfoの設定.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="dcinfo"></param>
        /// <param name="loadTex"></param>
        public override void SetCardInfo(CardInfo info, DrawCardInfo dcinfo = null, bool loadTex = true)
        {
			base.SetCardInfo(info, dcinfo, loadTex);

			// Base stats come from the master card; runtime values from dcinfo overwrite the mana
			// shown just below.
			SetMana(info.manaCost);
			SetAtk(info.power);
			SetDef(info.health);

            // Disabled cards always show rarity 1 whatever their master rarity is.
            if (info.enableFlag != 0)
			    SetRarity(info.rarity);
            else
                SetRarity(1);

            if (dcinfo != null)
            {
                UpdateParamText();
            }
		}

        /// <summary>
        /// カードmidによる初期化.
        /// </summary>
        /// <param name="mid"></param>
        /// <param name="changeFrame"></param>
        public override void InitByMid(int mid, bool changeFrame = false)
		{
			var cinfo = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(mid);
			if (changeFrame)
			{
				// The body prefab depends on spell type; it has to be swapped before SetCardInfo
				// so that the stats are drawn on the new body's renderers.
				SetGemBody(CommonAssets.CardBodyInstance(cinfo.spellType).GetComponent<GemBody>());
			}
            this.SetCardInfo(cinfo);
		}

        /// <summary>
        /// Paramのアップデート.
        /// </summary>
        /// <param name="dcinfo"></param>
        public override void UpdateCardParam(DrawCardInfo dcinfo = null)
        {
            base.UpdateCardParam(dcinfo);
            UpdateParamText();
        }

        /// <summary>
        /// テキスト表示のパラメータが変わった物だけ更新.
        /// </summary>
        public void UpdateParamText()
        {
            // Both must be set, because SetMana compares against cardInfo.manaCost to choose the
            // digit colour.
            if (this.currentParam == null || this.cardInfo == null)
            {
                return;
            }


            this.SetMana(currentParam.manaCost);
        }

		/// <summary>
		///押したままドラッグしているとき.
		/// </summary>
		public override void OnDrag()
		{
			if (cardBehavior != null)
			{
				cardBehavior.OnDrag();
			}
		}

		/// <summary>
		/// ボタンを離したとき.
		/// トラッカーに関係する.
		/// </summary>
		public override void OnRelease()
		{
			base.OnRelease();
			if (cardBehavior != null) 
			{
				cardBehavior.OnRelease();
			}
		}

		/// <summary>
		/// Cs the press hold.
		/// </summary>
		/// <returns>The press hold.</returns>
		protected override IEnumerator CPressHold()
		{
			// The hold fires only after HoldWaitTime (0.2 seconds by default) with no release or
			// drag-over in between.
			yield return new UnityEngine.WaitForSeconds(HoldWaitTime);
			if (cardBehavior != null) 
			{
				cardBehavior.OnHold();
			}
		}	

		/// <summary>
		/// Raises the press event.
		/// </summary>
		public override void OnPress()
		{
			base.OnPress();
			if (cardBehavior != null) 
			{
				cardBehavior.OnPress();
			}
		}

		/// <summary>
		/// Sets the mana.
		/// </summary>
		/// <param name="num">Number.</param>
		protected override void SetMana(int num)
		{
			if (widgets.rendMana1 == null || widgets.rendMana2 == null)
				return;

			SetParamNum(num, widgets.rendMana1, widgets.rendMana2);
			// The colour compares the shown value with the master cost; when mid is 0 it is
			// skipped because there is no base to compare against.
			if (cardInfo != null && mid > 0)
			{
				// Reverse colouring is used because a mana cost below the base is good, so it
				// shows green and a higher cost shows red.
				ChangeParamColor(widgets.rendMana1, widgets.rendMana2, cardInfo.manaCost, num, true);
			}

            // When mid is 0 the mana digits are hidden even though they were just set.
            if (mid > 0)
            {
                widgets.rendMana1.enabled = true;
                widgets.rendMana2.enabled = true;
            }
            else
            {
                widgets.rendMana1.enabled = false;
                widgets.rendMana2.enabled = false;
            }
		}

		/// <summary>
		/// Sets the atk.
		/// </summary>
		/// <param name="num">Number.</param>
		protected override void SetAtk(int num)
		{
			if (widgets.rendAtk1 == null || widgets.rendAtk2 == null)
				return;

			SetParamNum(num, widgets.rendAtk1, widgets.rendAtk2, true);
		}

        /// <summary>
        /// Sets the rarity.
        /// </summary>
        /// <param name="num">Number.</param>
        protected override void SetRarity(int num)
        {
            if (widgets.rendRarity == null)
                return;

            widgets.rendRarity.sharedMaterial = CommonAssets.RarityMat(num);
        }

		/// <summary>
		/// Sets the def.
		/// </summary>
		/// <param name="num">Number.</param>
		protected override void SetDef(int num)
		{
			if (widgets.rendDef1 == null || widgets.rendDef2 == null)
				return;

			SetParamNum(num, widgets.rendDef1, widgets.rendDef2, true);
		}

        /// <summary>
        /// ジェムの数字のパーツ群の更新.
        /// </summary>
        /// <param name="num"></param>
        /// <param name="rend1"></param>
        /// <param name="rend2"></param>
        /// <param name="isCre"></param>
		private void SetParamNum(int num, Renderer rend1, Renderer rend2, bool isCre = false)
		{
			Renderer rend;
			// Values of 10 and above use the two-digit renderer, which has two material slots;
			// lower values use the one-digit renderer.
			if (num >= 10)
			{
				rend1.gameObject.SetActive(false);
				rend2.gameObject.SetActive(true);
				rend = rend2;
			}
			else
			{
				rend1.gameObject.SetActive(true);
				rend2.gameObject.SetActive(false);
				rend = rend1;
			}

			// For example 23 gives the high digit 2 and the low digit 3; for 7 only the low digit
			// 7 is used. Values of 100 and above pass a high digit greater than 9.
			var texHigh = CommonAssets.JemNum(num / 10, isCre);
			var texLow = CommonAssets.JemNum(num % 10, isCre);
			if (num >= 10)
			{
				// Slot 0 holds the tens digit and slot 1 the units digit on the two-digit
				// renderer.
				rend.materials[0].mainTexture = texHigh;
				rend.materials[1].mainTexture = texLow;
			}
			else
			{
				rend.materials[0].mainTexture = texLow;
			}
		}

        /// <summary>
        /// 冠を将来的にはジェムの表裏ともどしたいのでここに書いている.
        /// </summary>
        /// <param name="target"></param>
		public virtual void CreateChampionEfect(GameObject target, float cardCrawTime, float efectDeleteTime)
        {
            var createGemEffObj = Instantiate(CommonAssets.createGemEff) as GameObject;
            var createGemEffObjCon = createGemEffObj.GetComponent<VFXController>();
            createGemEffObjCon.fromPos = transform.position;
            createGemEffObjCon.toPos = transform.position;
            createGemEffObjCon.Play();
            // The target is hidden when the effect starts and shown again after cardCrawTime;
            // efectDeleteTime is not used.
            target.SetActive(false);

            LeanTween.delayedCall(cardCrawTime, () =>
            {
                target.SetActive(true);
            });
        }

		/// <summary>
		/// ジェムの色を変える.
		/// </summary>
		/// <param name="rend1"></param>
		/// <param name="rend2"></param>
		/// <param name="baseNum"></param>
		/// <param name="num"></param>
		/// <param name="isReverse"></param>
		private void ChangeParamColor (Renderer rend1, Renderer rend2, int baseNum, int num, bool isReverse = false)
		{
			// Without reverse, a value below the base shows red and above it green; reverse swaps
			// the two. An equal value shows white.
			var normalColor = isReverse ? new Color(0.3f, 1f, 0.3f) : new Color(1f, 0.3f, 0.3f);
			var highColor   = isReverse ? new Color(1f, 0.3f, 0.3f) : new Color(0.3f, 1f, 0.3f);
			var color = num < baseNum ? normalColor : num > baseNum ? highColor : new Color(1f, 1f, 1f);
			if(rend1 != null)
			{
				// This writes sharedMaterials, so the colour change reaches every renderer that
				// shares these materials, not only this card.
				foreach(var mat in rend1.sharedMaterials)
				{
					mat.SetColor("_Color", color);
				}
			}
			if(rend2 != null)
			{
				foreach(var mat in rend2.sharedMaterials)
				{
					mat.SetColor("_Color", color);
				}
			}
		}

		/// <summary>
		/// グレースイッチ.
		/// </summary>
		public override void SwitchGrey(bool isGrey)
		{
			if (isGrey)
			{
				// The image keeps a per-card material instance, while the frame swaps between the
				// shared grey and gold materials.
				widgets.rendImage.material.SetFloat("_GreyValue", 1f);
				widgets.rendFrame.material = grayMaterial;
			}
			else 
			{
				widgets.rendImage.material.SetFloat("_GreyValue", 0f);
				widgets.rendFrame.material = goldMaterial;
			}
		}

        /// <summary>
        /// クラスのプロパティのオーバーライド.
        /// プレイ出来る場合のみ光る.
        /// </summary>
	    public override bool isPlayable
	    {
            get { return _isPlayable; }
            set {
                _isPlayable = value;
                // The particle object is switched on only while the card is playable.
                if (widgets.playableParticle != null)
                    widgets.playableParticle.gameObject.SetActive(_isPlayable);
            }
	    }

        public override bool isSelectParticle
        {
            get { return _isSelectParticle; }
            set
            {
                _isSelectParticle = value;
                if (widgets.selectedParticle != null)
                    widgets.selectedParticle.gameObject.SetActive(_isSelectParticle);
            }
        }

        public override void SetCastShadow(bool isCast)
        {
            if (widgets.gemBody == null)
                return;
            widgets.gemBody.SetCastShadow(isCast);
        }
	}
}
