/*
 * Runs the gem-reward step of the shop. On start it hides the header, footer, OK button and status
 * panel, plays the select animation on the shared shop body, and shuffles the received cards into
 * a display list whose first entry is shown in detail. Animation-end callbacks from the
 * controller's tman drive the rest: the give-throw end, unless a pack is being opened, schedules
 * OnCloseBtn's timed reveal, and the receive end hides the skip widget. Tapping a card swaps the
 * detail view through OnPressCard, and OnCloseBtnClick returns to the Shop sub scene once the
 * reveal has finished.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zallezo
{
	/// <summary>
	/// Shop get gem sub scene.
	/// </summary>
	public class ShopGetGemSubScene : SubScene
	{
		#region refs
		public UIButton okBtn;
		public UIWidget skipWidget;
		public UIWidget statusWidget;
		public DeckCardDetailContent creatureDetailContent;
		public DeckCardDetailContent cardDetailContent;
		public CardDetailPanel cardDetailPanel;

		#endregion
		
		#region prefab 
		
		#endregion
		
		/// <summary>
		/// Shop body object shared with other sub scenes through SubSceneManager's main widgets,
		/// read lazily through the shopBody property.
		/// </summary>
		private GameObject _shopBody;
		private ShopAnimationController _animController;
		private CardDetail3D cardDetail;
		
				[Header("イージング曲線")]
		public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0),new Keyframe (0.2259517f, 0.2845541f), new Keyframe (1, 1));
        
        public float tweenInDuration;
        public float tweenOutDuration;
		
		#region private
		private Camera cCam;
		private CardInfo[] rcvCardList;
		private List<DrawCardInfo>	cardList;
    	private CardInfo selectedCardInfo;
    	private CardType cardType;
    	/// <summary>
    	/// Gate for OnCloseBtnClick: only the last OnCloseBtn timer sets it, so closing waits for
    	/// the reveal to finish, and the first accepted click clears it again.
    	/// </summary>
    	private bool isClick;
    	/// <summary>
    	/// Seconds before OnCloseBtn starts its reveal. Start drops it to 1 when the select panel's
    	/// openPackFlag is set, which moves the three steps from 5, 6 and 7 seconds to 1, 2 and 3.
    	/// </summary>
    	private float onCloseBtnDelay1 = 5f;
		#endregion
		
		/// <summary>
		/// Fetched from SubSceneManager on first read. The setter writes back to the same slot so
		/// the cache and the shared reference stay one object.
		/// </summary>
		private GameObject shopBody
		{
			get { 
				if(_shopBody == null){
					
					_shopBody = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.shop;
				}
				return _shopBody;
			}
			set{
				_shopBody = value;
				MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.shop = _shopBody;
			}
		}
		
		/// <summary>
		/// Cached from the shop body on first read, so the shop body must already exist at that
		/// point.
		/// </summary>
		private ShopAnimationController animController
		{
			get { 
				if(_animController == null){
					_animController = shopBody.GetComponent<ShopAnimationController>();
				}
				return _animController;
			}
			set{
				_animController = value;
			}
		}
		
		#region SubScene
		/// <summary>
		/// Start this instance.
		/// </summary>
		public override void Start ()
		{
			base.Start ();
			
			// Forces the lazy lookup once, so the rest of the class can use the field directly.
			_animController = animController;
			
			if (_animController.selectCardPanel.openPackFlag) {
				onCloseBtnDelay1 = 1f;
			}
			
			cardDetail = _animController.cardDetail3d;
			cardDetail.gameObject.SetActive(true);
			
			cCam = MonoBehaviourSingleton<CameraManager>.Instance.cameraCreature;
			
			// Zero-duration tweens to alpha 0 hide the OK button and the status panel at once;
			// OnCloseBtn fades them back in later.
			TweenAlpha.Begin(  okBtn.gameObject, 0, 0);
			TweenAlpha.Begin(  statusWidget.gameObject, 0, 0);
			
			_animController.selectCardPanel.SetSubSceneWorker(this);
			_animController.PlaySelectYes();
			
			// While a pack is being opened, the give-throw end does not schedule the close reveal.
			if (!_animController.selectCardPanel.openPackFlag) {
				_animController.tman.endAct_GiveThrow += OnCloseBtn;
			}
			// SkipWidgetFalse unsubscribes itself, so the skip widget is hidden by the first
			// receive end or by an earlier click, whichever comes first.
			_animController.tman.endAct_ReceiveEnd += SkipWidgetFalse;
			
			MonoBehaviourSingleton<HeaderController>.Instance.isVisible = false;
			MonoBehaviourSingleton<FooterController>.Instance.isVisible = false;
			
            // Builds one DrawCardInfo per received card using only its mid; the other three
            // arguments are zero.
            cardList = new List<DrawCardInfo>();
            foreach( var card in _animController.rcvCardList )
            {
                cardList.Add ( new DrawCardInfo( card.mid, 0, 0, 0) );
            }
            // Swaps each position with a random position anywhere in the list, so the order shown
            // can change from run to run.
            for( int i = 0; i < cardList.Count; i++ )
            {
                var temp = cardList[ i ] ;
                var j = UnityEngine.Random.Range( 0, cardList.Count );
                cardList[ i ] = cardList[ j ];
                cardList[ j ] = temp;
            }
            // The first card after the shuffle is the one detailed at start. This needs at least
            // one received card, because indexing cardList[0] on an empty list throws.
            selectedCardInfo = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard( cardList[ 0 ].mid );
            setStatus(selectedCardInfo);
            cardDetail.Init(selectedCardInfo,true);
            _animController.selectCardPanel.InitForShow(cardList);
		}
		
		public void OnCloseBtn () {
			
			// Three staggered timers. At the delay, the panel shrinks, the OK button fades in and
			// this handler unsubscribes. One second later, the status fades in, the camera turns
			// on and selection starts. One more second later, clicks are accepted.
			LeanTween.delayedCall(onCloseBtnDelay1,()=>{
				_animController.selectCardPanel.SmallSelectCardPanel();
				UITweenManager.SimpleInAlpha( okBtn.gameObject );
				_animController.tman.endAct_GiveThrow -= OnCloseBtn;
			});
			
			LeanTween.delayedCall(onCloseBtnDelay1+1,()=>{
				UITweenManager.SimpleInAlpha( statusWidget.gameObject );
				cCam.gameObject.SetActive(true);
				_animController.selectCardPanel.StartSelect();
			});
			
			LeanTween.delayedCall(onCloseBtnDelay1+2,()=>{
				isClick = true;
			});	
		}
		
		public void OnCloseBtnClick () {
			if (isClick) {
				isClick = false;
				// Fades the status out with the shared easing curve, closes and re-enlarges the
				// select panel, turns the camera off, then switches to the Shop sub scene.
				TweenAlpha.Begin( statusWidget.gameObject, tweenOutDuration, 0f ).animationCurve = animationCurve;
				_animController.selectCardPanel.ClosePanel();
				_animController.selectCardPanel.BigSelectCardPanel();
				cCam.gameObject.SetActive(false);
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.Shop,0.5f,false);	
			}
		}
		
		public void OnClick () {
			// Hiding the skip widget first also drops the receive-end subscription, so the later
			// receive end does not call SkipWidgetFalse again.
			SkipWidgetFalse();
			_animController.OnClick();
		}
		
		public void OnPressCard(DrawnCard drawnCard){
			selectedCardInfo = drawnCard.cardInfo;
			
			// Turns the camera off and fades the status out now. After tweenOutDuration, when the
			// status is fully hidden, it is refilled for the new card and faded back in with the
			// camera on.
			cCam.gameObject.SetActive(false);
            cardDetail.Init(selectedCardInfo,true);
			TweenAlpha.Begin( statusWidget.gameObject, tweenOutDuration, 0f ).animationCurve = animationCurve;
            LeanTween.delayedCall(tweenOutDuration,()=>{
            	creatureDetailContent.notSkillLabel.gameObject.SetActive(false);
            	setStatus(selectedCardInfo);
            	cCam.gameObject.SetActive(true);
            	UITweenManager.SimpleInAlpha( statusWidget.gameObject );
            });
		}
		
		public void SkipWidgetFalse () {
			skipWidget.gameObject.SetActive(false);
			_animController.tman.endAct_ReceiveEnd -= SkipWidgetFalse;
		}
		
		/// <summary>
		/// Shows exactly one of the two detail contents: Creature uses creatureDetailContent, and
		/// any other spell type uses cardDetailContent.
		/// </summary>
		private void setStatus( CardInfo cardInfo ){
			cardType = (CardType)cardInfo.spellType;
            if( cardType == CardType.Creature )
            {
                creatureDetailContent.gameObject.SetActive( true );
                cardDetailContent.gameObject.SetActive( false );
                creatureDetailContent.cardInfo = cardInfo;
            }
            else
            {
                cardDetailContent.gameObject.SetActive( true );
                creatureDetailContent.gameObject.SetActive( false );
                cardDetailContent.cardInfo = cardInfo;
            }
            // Reads the selectedCardInfo field rather than the argument; every caller here passes
            // that field.
            cardDetailPanel.ShowEditer( selectedCardInfo, false );
		}
		
        /// <summary>
        /// Update this instance.
        /// </summary>
        private void Update()
        {
			//S_キーで戻す(開発用)
			if (Input.GetKeyDown("s")){
				DebugModoshi();
			}
        }
		
		/// <summary>
		/// 開封カードを戻す
		/// </summary>
		private void DebugModoshi()
        {
			// Returns unless the controller and its select panel exist, a pack is being opened and
			// openCard is nonzero. Otherwise it zeroes openCard and turns every drawn card back.
			if (_animController == null)
			{
				return;
			}
			
			if (_animController.selectCardPanel == null)
			{
				return;
			}
			
			if (!_animController.selectCardPanel.openPackFlag)
			{
				return;
			}
			
			if (_animController.selectCardPanel.openCard == 0)
			{
				return;
			}
			
			_animController.selectCardPanel.openCard = 0;
			
			//パック時対象を裏へ
			foreach (var openCardEff in _animController.selectCardPanel.drawnList)
			{
				Vector3 drawnLeft = openCardEff.transform.localEulerAngles;
				// Only x and y are overwritten, so each card keeps its current z rotation.
				drawnLeft.x = 90.0f;
				drawnLeft.y = 180.0f;
				openCardEff.transform.localEulerAngles = drawnLeft;
				
				//エフェクトの親の子からCommonCardRevealを取得
				var card = openCardEff.transform.parent.gameObject;
				
				if (card != null)
				{
					// The reveal script and the animator both sit on the effect's parent. Each is
					// null-checked, so a card lacking either one is still turned back.
					var script = card.GetComponent<CommonCardReveal>();
					if (script != null)
					{
						script.stop_FX_FrameGlow_Legendary_Cre();
						script.stop_FX_FrameGlow_Rare_Cre();
						script.stop_FX_Rarity_Legendary();
						script.stop_FX_Rarity_Rare();
						script.stop_FX_Reveal_Legendary_Cre();
						script.stop_FX_Reveal_Rare_Cre();
					}
					
					//Animator
					var anime = card.GetComponent<Animator>();
					if (anime != null)
					{
						anime.SetTrigger("Trg_Null");
					}
				}
			}
		}
		#endregion
    }
}
