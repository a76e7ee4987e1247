using UnityEngine;
using System;

namespace Zallezo
{
	/// <summary>
	/// Shop sub scene.
	/// </summary>
	public class ShopSubScene : SubScene
	{
		//サブシーンのUI部品などを格納
		[Serializable]
		public class Wgt{
			public NumberBadge openPackNumBadge;
			public NumberBadge gemNumBadge;
			public  GLStandardButton openPackButton;
			public GLStandardButton gemButton;
		}
		#region refs
		private GameObject grid;
		private GameObject _shopBody;
		private ShopAnimationController _animController;
		#endregion

		#region private fields
		/// <summary>
		/// When true, destroying this sub scene shrinks the shop body back down. Paths that go on
		/// to another shop screen clear it so the body stays at full size.
		/// </summary>
		private bool isGroupDestroy;
		private int myPackNum = 0;
		private int myGemNum = 0;
		#endregion
		
		public Wgt wgt;
		
		#region private prop
		
		private GameObject shopBody
		{
			get {
				if (_shopBody == null)
				{
					// The shop body lives on the main widget holder, so it survives sub scene
					// changes and gets loaded only once.
					_shopBody = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.shop;
				}
				return _shopBody;
			}
			
			set
			{
				_shopBody = value;
				// Also stores it on the main holder, so later sub scenes find the same object.
				MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.shop = _shopBody;
			}
		}
		
		/// <summary>
		/// Gets or sets the anim controller.
		/// </summary>
		/// <value>The anim controller.</value>
		private ShopAnimationController animController {
			get {
				if (_animController == null) {
					_animController = shopBody.GetComponent<ShopAnimationController>();
				}
				return _animController;
			}
			set {
				_animController = value;
			}
		}
		#endregion
		
		public override void Start() {
            base.Start ();
            isGroupDestroy = true;
		}
		
        /// <summary>
        /// Init this instance.
        /// </summary>
		public override void Init() 
        {
			InitButtons();
			LoadShopBody();
		}
		
        /// <summary>
        /// Loads the shop body.
        /// </summary>
		private void LoadShopBody() 
        {
			// If the body is already loaded from an earlier visit, skip loading and only replay
			// the opening.
			if (shopBody != null)
			{
				InitAfterLoad();
				return;
			}

			//ガチャの中のパックを生成する
            MonoBehaviourSingleton<SubSceneManager>.Instance.LoadOptionPartsInstance(OptionPartsType.ShopBody, OnCompleteLoadShop);
		}
		
        /// <summary>
        /// Raises the complete load shop event.
        /// </summary>
        /// <param name="obj">Object.</param>
		private void OnCompleteLoadShop(GameObject obj) 
        {
			shopBody = obj;
			// Starts squashed to 0.8 on Y; InitAfterLoad grows it to full size over 2 seconds.
			shopBody.transform.localScale = new Vector3(1f, 0.8f, 1f);
			shopBody.SetActive(true);
			shopBody.transform.localPosition = new Vector3(0f, 0.0001f, 0f);
			InitAfterLoad();
		}
		
        /// <summary>
        /// Inits the after load.
        /// </summary>
		private void InitAfterLoad() 
        {
            base.Init();
			LeanTween.scale(shopBody, new Vector3(1, 1, 1), 2f);
			MonoBehaviourSingleton<SoundManager>.Instance.PlayLoopBGM(BgmPlayType.Shop);
    		animController.PlayOpen();  			
		}
		
        /// <summary>
        /// Starts the user interface.
        /// </summary>
		public override void StartUI() 
        {
			base.StartUI();
			MonoBehaviourSingleton<HeaderController>.Instance.isVisible = true;
		}
		
        /// <summary>
        /// Inits the buttons.
        /// </summary>
		private void InitButtons() 
        {
		
			// Item type 2 counts as packs and type 1 as gems. The totals are added to the fields,
			// so calling this twice would double them.
			foreach ( var myPack in MonoBehaviourSingleton<ApplicationModel>.Instance.itemInfoList.FindAll(a => (a.type == 2)) )
			{
				myPackNum += myPack.num;
			}
			
			foreach ( var myPack in MonoBehaviourSingleton<ApplicationModel>.Instance.itemInfoList.FindAll(a => (a.type == 1)) )
			{
				myGemNum += myPack.num;
			}
			
			wgt.openPackNumBadge.num = myPackNum;
			wgt.gemNumBadge.num = myGemNum;
			
            // A zero or negative count turns the button off. The click handlers check the same
            // count again.
            if (myPackNum <= 0)
			{
				wgt.openPackButton.isEnabled = false;
			}
			
			if (myGemNum <= 0)
			{
				wgt.gemButton.isEnabled = false;
			}
		}
		
        /// <summary>
        /// メニューへ戻る or  Go to menu.
        /// </summary>
		public void onClickGoMenu() {
			MonoBehaviourSingleton<CameraManager>.Instance.MoveToMenu();
			// Clears the shared body reference so the next shop visit loads a new one.
			MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.shop = null;
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu,0.5f, false);
		}
		
        /// <summary>
        /// Ons the click go gem get.
        /// ジェムゲット or  On the click go gem get.
        /// </summary>
		public void onClickGoGemGet() {
			
			if (myGemNum > 0)
			{
            	isGroupDestroy = false;
            	animController.ReceiveCard();
            }
		}
		
        /// <summary>
        /// Raises the click information event.
        /// </summary>
		public void OnClickInfo() {
			DialogShopInfo.Create();
		}
		
        /// <summary>
        /// Raises the click back event.
        /// </summary>
		public void OnClickBack() {
		    MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu, 0.5f, false);
		    animController.PlayClose();
		}

		/// <summary>
		/// Ons the click plus. プラス押下時
		/// </summary>
		public void OnClickPlus() {
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.ShopCoin, 0.5f, true);
		}
		
		//グループ(オブジェクトごとの処理)
		void OnDestroy()
		{
			if (isGroupDestroy)
			{
				//ガチャ閉じる
				LeanTween.delayedCall( 1.5f, ()=>
				{
					// Reads shopBody 1.5 seconds after this object is gone, while the body itself
					// stays on the shared holder.
					LeanTween.scale(shopBody, new Vector3(1, 0.8f, 1), 0.5f);
				});
			}
		}
		
        /// <summary>
        /// Ons the click choose pack.
        /// </summary>
		public void OnClickChoosePack() 
        {
            isGroupDestroy = false;
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.ChoosePack,0.5f, false);
		}
		
        /// <summary>
        /// Ons the click choose pack.
        /// 開封
        /// </summary>
		public void OnClickChooseOpenPack() 
        {
			if (myPackNum > 0)
			{
            	isGroupDestroy = false;
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.ChooseOpenPack, 0.5f, false);
			}
		}
		
    }
}
