using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zallezo
{
	/// <summary>
	/// Drawns the card.
	/// DrawしたCardを処理するためのビューに属するオブジェクトの基底クラスです.
	/// </summary>
	public class DrawnCard : MonoBehaviourExtends
	{
		/// <summary>
		/// The discard icon.
		/// </summary>
		public GameObject discardIcon;

		/// <summary>
		/// The exchange icon.
		/// </summary>
		public GameObject exchangeIcon;

		/// <summary>
		/// 参照するカード情報.
		/// </summary>
		public CardInfo cardInfo;
	 					
		/// <summary>
		/// カードが選択されたか.
		/// </summary>
	    protected bool isSelected;

		/// <summary>
		/// The collider arr.
		/// </summary>
		Collider[] colliderArr;

	    protected bool _isPlayable;
        protected bool _isSelectParticle;
        /// <summary>
        /// DrawCardInfoに存在するパラメータ.
        /// </summary>
        public DrawCardInfo currentParam = new DrawCardInfo(0, 0, 0, 0);

		/// <summary>
		/// ホールド判定までの時間.
		/// </summary>
		[HideInInspector]
		public float HoldWaitTime = 0.2f;

	    /// <summary>
	    /// dcid.
	    /// </summary>
	    /// <value>The dcid.</value>
	    public int dcid
	    {
	        // Reads and writes go through currentParam, so replacing currentParam via SetCardInfo
	        // or UpdateCardParam also changes dcid.
	        get { return currentParam.dcid; }
	        set { currentParam.dcid = value; }
	    }

	    /// <summary>
	    /// DrawCardInfoに存在するマナコスト値.
	    /// </summary>
	    /// <value>The mana cost.</value>
	    public int manaCost
	    {
	        get { return currentParam.manaCost; }
	    }

	    /// <summary>
	    /// カードに存在するマスタid.
	    /// </summary>
	    /// <value>The mid.</value>
	    public int mid
	    {
	        // Returns 0 until SetCardInfo has run, and DrawnCard3D.SetMana treats mid 0 as "no
	        // card" and hides the mana digits.
	        get { return cardInfo != null ? cardInfo.mid : 0; }
	    }

	    /// <summary>
	    /// カードに存在するスペルタイプ.
	    /// </summary>
	    /// <value>The type of the spell.</value>
	    public int spellType
	    {
	        get { return cardInfo != null ? cardInfo.spellType : 0; }
	    }

	    /// <summary>
	    /// カードに存在するレアリティ数値.
	    /// </summary>
	    /// <value>The rarity.</value>
	    public int  rarity
	    {
	        // Falls back to 1, not 0, when no card is set, matching the rarity that
	        // DrawnCard3D.SetCardInfo shows for disabled cards.
	        get { return cardInfo != null ? cardInfo.rarity : 1; }
	    }

	    public int side
	    {
	        get { return currentParam.side; }
	        set { currentParam.side = value; }
	    }

	    public int enableFlag
	    {
	        // Defaults to 1 (enabled) when no card is set; SetCardInfo skips image loading for
	        // cards whose flag is 0.
	        get { return cardInfo != null ? cardInfo.enableFlag : 1; }
	    }




		protected bool clickabled = true;
	    public bool onReady { get; set; }

	    public DrawnCard()
        {
            
        }

        /// <summary>
        /// イベント発火代理を表すハンドラ.
        /// </summary>
	    public event EventHandler drawnCardEvent;
	    public delegate void EventHandler(object sender, DrawnCardEventArgs e);

		/// <summary>
		/// カードが選択されているかどうか.
		/// </summary>
		public bool IsSelected
		{
			set
			{ 
				// IsSelected and IsCardSelected share this one flag; they differ only in which
				// icon they toggle, so setting one changes what the other reports.
				isSelected = value;
				exchangeIcon.gameObject.SetActive(value);
			}
			get
			{
				return isSelected;
			}
		}

		/// <summary>
		/// カードが選択されているかどうか.捨て札処理用
		/// </summary>
		public bool IsCardSelected
		{
			set
			{ 
				isSelected = value;
				discardIcon.gameObject.SetActive(value);
			}
			get
			{
				return isSelected;
			}
		}

		public override void Awake()
		{
			base.Awake();
			// Colliders are cached once here, so colliders added to children later are not touched
			// by SetColliderActive.
			colliderArr = GetComponentsInChildren<Collider>();
		}

        /// <summary>
        /// カード情報を設定.
        /// </summary>
        /// <param name="info">Info.</param>
        /// <param name="loadTex">テクスチャロードフラグ.</param>
        /// <param name="dcinfo">DrawCardInfo。</param>
		public virtual void SetCardInfo(CardInfo info, DrawCardInfo dcinfo = null, bool loadTex = true)
		{
			this.cardInfo = info;
            // A null dcinfo keeps the previous param object, so runtime values such as a changed
            // mana cost survive a card info refresh.
            if (dcinfo != null)
                this.currentParam = dcinfo;

            // Image loading is asynchronous through the asset bundle loader; the FinishInit event
            // is raised later from SetImage, not here.
            if (loadTex && info.enableFlag != 0)
            {
                LoadImage(info.mid);
            }
		}

        /// <summary>
        /// DrawCardInfoのアップデート.
        /// </summary>
        /// <param name="dcinfo">DrawCardInfo。</param>
        public virtual void UpdateCardParam(DrawCardInfo dcinfo = null)
        {
            if (dcinfo != null)
                this.currentParam = dcinfo;
        }

        /// <summary>
        /// Loads the image.
        /// </summary>
        /// <param name="mid">Mid.</param>
        protected virtual void LoadImage(int mid)
		{
			var the = MonoBehaviourSingleton<AssetsBundleObj>.Instance;
			// The texture key is built from the master id, for example mid 1203 gives
			// "Image/card/card_1203".
			string key = "Image/card/card_" + mid;
			the.LoadTextureBundle(key, gameObject);
		}

        /// <summary>
        /// カードmidによる初期化.
        /// </summary>
        /// <param name="mid"></param>
        /// <param name="changeFrame"></param>
        public virtual void InitByMid(int mid, bool changeFrame = false)
		{
			// The change frame flag is ignored in this base version; only DrawnCard3D swaps the
			// gem body.
			var cinfo = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(mid);
			this.SetCardInfo(cinfo);
		}

		/// <summary>
		/// イベントを発生させる.
		/// </summary>
		/// <param name="e">Drawn Card Event</param>
		public virtual void OnEvent(DrawnCardEventArgs e)
		{
			if(drawnCardEvent != null)
			{
				drawnCardEvent(this, e);
			}
		}

		/// <summary>
		/// このオブジェクトがクリックされたときの処理を定義します.
		/// </summary>
		public void OnClick()
		{
			if(clickabled)
			{
				var e = new DrawnCardEventArgs(DrawnCardEventType.Click, this);
				OnEvent(e);
			}
		}

		/// <summary>
		/// このオブジェクトが押されたときの処理を定義します.
		/// </summary>
		public virtual void OnPress()
		{
			// Stopping first restarts the hold timer on every press, so only one CPressHold runs
			// at a time.
			StopCoroutine("CPressHold");
			StartCoroutine("CPressHold");
		}

		/// <summary>
		/// このオブジェクトにホバーしたときの処理を定義します.
		/// </summary>
		public void OnHover()
		{	
			if(clickabled)
			{
				var e = new DrawnCardEventArgs(DrawnCardEventType.OnHover, this);
				OnEvent(e);
			}
		}

		/// <summary>
		/// このオブジェクトからホバーが外れたときの処理を定義します.
		/// </summary>
		public void OutHover()
		{	
			if(clickabled)
			{
				var e = new DrawnCardEventArgs(DrawnCardEventType.OutHover, this);
				OnEvent(e);
			}
		}

		/// <summary>
		/// このオブジェクトがドラッグされたときの処理を定義します.
		/// </summary>
		public virtual void OnDrag()
		{
		}

		/// <summary>
		/// ドラッグしたオブジェクトをオブジェクト上に離したときの処理を定義します.
		/// </summary>
		public void OnDragOver()
		{
			// Dragging onto this object cancels any pending hold, so a drag never turns into a
			// hold.
			StopCoroutine("CPressHold");
			var e = new DrawnCardEventArgs(DrawnCardEventType.DragOver, this);
			OnEvent(e);
		}

		/// <summary>
		/// ドラッグしたオブジェクトをオブジェクト上から離したときの処理を定義します.
		/// </summary>
		public void OnDragOut()
		{
			var e = new DrawnCardEventArgs(DrawnCardEventType.DragOut, this);
			OnEvent(e);
		}

		/// <summary>
		/// このオブジェクトから指を離したときの処理を定義します.
		/// </summary>
		public virtual void OnRelease()
		{
			// Releasing cancels the hold timer before it fires, so a short press never counts as a
			// hold.
			StopCoroutine("CPressHold");

			StopCoroutine("CEnableClick");
			// Click is enabled again only after a short delay, so a click that arrives in the same
			// release is still suppressed when a hold had disabled it.
			StartCoroutine("CEnableClick");
		}

		/// <summary>
		/// カードを押し続けているときの処理.
		/// </summary>
		/// <returns>The hold.</returns>
		protected virtual IEnumerator CPressHold()
		{
			yield return null;
		}

		/// <summary>
		/// Cs the enable click.
		/// </summary>
		/// <returns>The enable click.</returns>
		IEnumerator CEnableClick()
		{
			// Delay of 0.1 seconds; it must cover the click event that follows the release.
			yield return new UnityEngine.WaitForSeconds(0.1f);
			clickabled = true;
		}

		/// <summary>
		/// Sets the image.
		/// </summary>
		/// <param name="texture">Texture.</param>
		protected virtual void SetImage(Texture2D texture)
		{
			var e = new DrawnCardEventArgs(DrawnCardEventType.FinishInit, this);
			OnEvent(e);
		}

		/// <summary>
		/// Sets the mana.
		/// </summary>
		/// <param name="num">Number.</param>
		protected virtual void SetMana(int num)
		{
		}

		/// <summary>
		/// Sets the atk.
		/// </summary>
		/// <param name="num">Number.</param>
		protected virtual void SetAtk(int num)
		{
		}

		/// <summary>
		/// Sets the def.
		/// </summary>
		/// <param name="num">Number.</param>
		protected virtual void SetDef(int num)
		{
		}

		/// <summary>
		/// Sets the rarity.
		/// </summary>
		/// <param name="num">Number.</param>
		protected virtual void SetRarity(int num)
		{
		}

        /// <summary>
        /// カードをアクティブ化.(ドラッグなどの終り)
        /// </summary>
		public virtual void SetColliderActive(bool enabled)
		{
			// Colliders are cached in Awake, so a call made before Awake does nothing.
			if (colliderArr == null) return;

			foreach (var z in colliderArr)
			{
				z.enabled = enabled;
			}
		}

		/// <summary>
		/// DestroyWithParticle
		/// </summary>
		public virtual void DestroyWithParticle(float cardDeleteTimer, GameObject CardObject = null)
		{
			// The effect object is placed at the card position and lives on its own; it is not
			// destroyed together with the card.
			var delGemEffObj = Instantiate(CommonAssets.delGemEff) as GameObject;
			var delGemEffObjCon = delGemEffObj.GetComponent<VFXController>();
			delGemEffObjCon.fromPos = transform.position;
			delGemEffObjCon.toPos = transform.position;
			delGemEffObjCon.Play();
			StartCoroutine(CardDeleteWait(cardDeleteTimer, CardObject));
		}

		/// <summary>
		/// いろいろWith
		/// </summary>
		public virtual void DestroyWithCrumble(GameObject CardObject = null)
		{
			var delGemEffObj = Instantiate(CommonAssets.crumbleGemEff) as GameObject;
			var delGemEffObjCon = delGemEffObj.GetComponent<VFXController>();
			delGemEffObjCon.fromPos = transform.position;
			delGemEffObjCon.toPos = transform.position;
			delGemEffObjCon.Play();
			// A delay of zero still waits one frame through the coroutine before destroying the
			// card.
			StartCoroutine(CardDeleteWait(0, CardObject));
		}

		/// <summary>
		/// カードを破棄 
		/// </summary>
		IEnumerator CardDeleteWait(float cardDeleteWaitTime, GameObject CardObject = null)
		{
			yield return new WaitForSeconds(cardDeleteWaitTime);
			// This destroys the card's own object first; the optional CardObject is destroyed in
			// the same frame after it.
			Destroy(gameObject);
			if (CardObject != null)
			{
				Destroy(CardObject);		
			}
		}

		/// <summary>
		/// グレースイッチ.
		/// </summary>
		public virtual void SwitchGrey(bool isGrey = false)
		{
		}

	    public virtual bool isPlayable
	    {
	        get { return _isPlayable; }
	        set
	        {
	            _isPlayable = value;
	        }
	    }

	    public virtual void DestroyWithParticleShop(float cardDeleteTimer, GameObject CardObject = null)
	    {
	        // The delete is scheduled before the visibility check, so the card is removed whether
	        // or not the effect plays.
	        StartCoroutine(CardDeleteWait(cardDeleteTimer, CardObject));

	        // The effect plays only when the card is inside the camera view with a 0.05 margin, so
	        // off-screen deletes cost no effect.
	        if (!GameUtil.IsInCamera(transform, 0.05f)) return;
	            
            var delGemEffObj = Instantiate(CommonAssets.delGemEff) as GameObject;
            var delGemEffObjCon = delGemEffObj.GetComponent<VFXController>();
            // This rotation turns the effect to face the camera used by the shop view, unlike the
            // in-game variant.
            delGemEffObjCon.transform.localEulerAngles = new Vector3(90, -180, 0);            
            delGemEffObjCon.fromPos = transform.position;
            delGemEffObjCon.toPos = transform.position;
            delGemEffObjCon.Play();
	    }

	    public virtual bool isSelectParticle
	    {
	        get { return _isSelectParticle; }
	        set
	        {
	            _isSelectParticle = value;
	        }
	    }

        public virtual void SetCastShadow(bool isCast)
		{
		}

	}
}
