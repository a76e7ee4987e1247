/*
 * Result dialog shown when a battle ends: Create opens it through DialogManager, and
 * BattleFinishInit then fills it from the BattleStage. The champion's card image is requested by
 * id, the name label is set, and the picture is tinted with the win or lose colour. After 0.7
 * seconds the matching container is shown and its Animator state is played. The empty InitUI means
 * none of the base name-keyed text, colour or click wiring happens for this dialog.
 */
using UnityEngine;

namespace Zallezo
{		    
    public class DialogBattleFinish : DialogBase
    {
        [SerializeField]
        public ColorSet colorSet;
        
        [SerializeField]
        public Widgets wgt;
        
        public UITexture championImage;
        
        private BattleStage              battleStage;

		//---------------------------------------------------------------------------
		public static void Create(BattleStage battleStage)
		{
			// Only the type is set; no text, event or colour entries are given, because InitUI is
			// overridden to do nothing.
			DialogData data  = new DialogData();
			data.type        = DialogType.DialogBattleFinish;

			// ダイアログを立ち上げ、インスタンスを取得する
			DialogBattleFinish dlg = MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true) as DialogBattleFinish;
            // BattleFinishInit runs after OpenDialog returns, so battleStage is set only from this
            // point on.
            dlg.BattleFinishInit(battleStage);
		}

        //---------------------------------------------------------------------------
        public static void Complete()
        {
            // Completes by DialogType rather than through an instance reference.
            MonoBehaviourSingleton<DialogManager>.Instance.Complete(DialogType.DialogBattleFinish, true);
        }

    	public override void InitUI()
    	{
    	}

        // リザルトの初期化
        //---------------------------------------------------------------------------
        public void BattleFinishInit(BattleStage battleStage)
        {
            this.battleStage = battleStage;
            
            // 画像
            SetImage(this.battleStage.you.champion.championInfo.mid);

            // 文字
            wgt.aspiroiNameLabel.text = this.battleStage.you.champion.name;

            // Only an isWinFlag of exactly 1 counts as a win; any other value takes the lose
            // branch.
            if (this.battleStage.binfo.isWinFlag == 1) {
                championImage.color = colorSet.win;
                // The container is activated inside the delayed call, so it stays hidden for the
                // first 0.7 seconds while the tinted image is already shown.
                LeanTween.delayedCall(0.7f, () => {
                   wgt.winContainer.SetActive(true);
                   wgt.winContainer.GetComponent<Animator>().Play("BattleWin");
                           });
            } else {
                championImage.color = colorSet.lose;
                LeanTween.delayedCall(0.7f, () => {
                   wgt.loseContainer.SetActive(true);
                   wgt.loseContainer.GetComponent<Animator>().Play("BattleLose");
                           });
            }
            
            //アニメーションが設定されていれば動かす
            if (uiList.Count > 0)
            {
	            // StandardRectTweenIn also records uiList in UITweenManager, so a later
	            // StandardRectTweenOut animates these entries out.
	            UITweenManager.Instance.StandardRectTweenIn(uiList);
            }
        }
        
        /// <summary>
        /// 画像のセット
        /// </summary>
        /// <param name="mid"></param>
        protected virtual void SetImage(int mid)
        {
	        AssetsBundleObj  abo    = MonoBehaviourSingleton<AssetsBundleObj>.Instance;
	        // The bundle path is built from the id, for example mid 12 gives Image/card/card_12.
	        // This GameObject is passed along to LoadTextureBundle.
	        string           bundle = "Image/card/card_" + mid;
			abo.LoadTextureBundle(bundle, this.gameObject);
        }

        /// <summary>
        /// Texture overload that places a loaded texture on championImage.
        /// </summary>
        protected void SetImage(Texture2D texture)
        {
                championImage.mainTexture = texture;
        }	

        /// <summary>
        /// 色情報
        /// </summary>
        [System.Serializable]
        public class ColorSet
        {
            public Color lose;
            public Color win;
        }
        
        [System.Serializable]
        public class Widgets
        {
            public GameObject winContainer;
            
            public GameObject loseContainer;
            
            public UILabel aspiroiNameLabel;
        }
    }
}
