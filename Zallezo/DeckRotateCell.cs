using UnityEngine;

namespace Zallezo
{
    /// <summary>
    /// ローテーションセルのクラス
    /// </summary>
    public class DeckRotateCell : MonoBehaviour
    {
		/// <summary>
		/// Called once per Rotate, after rotateTime, whether the flip was caused by Add or by
		/// Remove; a Remove on an already empty cell calls it without a flip.
		/// </summary>
		public delegate void OnRotateFinish();
		public OnRotateFinish onRotateFinish;

        /// <summary>
        /// Cell内のState、裏か表か
        /// </summary>
        public enum CellState
        {
            None = 0,
            Front = 1,
            Behind,
        }

        /// <summary>
        /// 表側のGameObject
        /// </summary>
        public GameObject front;

        /// <summary>
        /// 裏側のGameObject
        /// </summary>
        public GameObject behind;

        /// <summary>
        /// ローテーションにかける時間
        /// </summary>
        public float rotateTime = 0.5f;

        /// <summary>
        /// 現在表おもては
        /// </summary>
        private CellState _current = CellState.Front;

        /// <summary>
        /// 現在生成に存在しているかどうか
        /// </summary>
        private bool isEmpty = true;

        /// <summary>
        /// 現在表示されているCardのプレハブの参照
        /// </summary>
        private CommonCard _commonCard;

        /// <summary>
        /// このCell内で 次に外を向く CellState
        /// </summary>
        private CellState _next
        {
            get { return _current == CellState.Front ? CellState.Behind : CellState.Front; }
        }

        /// <summary>
        /// いま外を向いているGameObjectへの参照
        /// </summary>
        private GameObject shownSide
        {
            get { return _current == CellState.Front ? front : behind; }
        }

        /// <summary>
        /// いま外を向いていないGameObjectへの参照
        /// </summary>
        private GameObject hiddenSide
        {
            // Always the side opposite shownSide; a new card is built here and shown by turning
            // the cell 180 degrees.
            get { return _next == CellState.Front ? front : behind; }
        }

        /// <summary>
        /// Cellが現在持つカードのmid（カードが無い場合は0）
        /// </summary>
        public int mid
        {
            get 
            {
                // Zero means an empty cell, so cards with mid 0 cannot be told apart from an empty
                // cell.
                if (_commonCard != null)
                    return _commonCard.drawnCard.mid; 
                return 0;
            }
        }
        #region Add
        /// <summary>
        /// 渡されたオブジェクトを、いま外を向いていない側に置き、
        /// 回転させて表に出す。
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public GameObject Add(GameObject obj, DrawnCard returnedDC = null)
        {
            isEmpty = false;

            // Clears whatever was left on the hidden side before the new card is placed there.
            DestroyHiddenCard();

            // 外を向いていない側にカードを追加する
            var gemGo = NGUITools.AddChild(hiddenSide, obj);
            _commonCard = gemGo.GetComponent<CommonCard>();

            // 回転の予約があったらキャンセルする
            LeanTween.cancel(gameObject);

            if (returnedDC != null)
            {
                LeanTween.moveY(returnedDC.gameObject,0.03f,0.03f);
                // For a returned card, the flip waits 0.05 seconds while the old card rises, then
                // the new card starts from the old card's position and the old card's parent is
                // destroyed.
                LeanTween.delayedCall (0.05f, () => 
                    {
                        Rotate ();
                        // 戻ってきたカードの位置から移動させ、元のカードを破棄する
                        if (returnedDC != null && gemGo != null)
                        {
                            gemGo.transform.position=returnedDC.transform.position;
                            gemGo.transform.rotation=returnedDC.transform.rotation;
                            LeanTween.move (gemGo, gameObject.transform.position, 0.5f).setEase (MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
                            LeanTween.rotateAround (gemGo, new Vector3 (0, 0, 1), 0f, rotateTime).setEase (LeanTweenType.easeOutBack);
                            Destroy (returnedDC.transform.parent.gameObject);
                        }
                    });
            }
            else
                Rotate();

            return gemGo;
        }
        #endregion
        #region Remove
        /// <summary>
        /// CardPlacement（外枠）を残して中身のカードだけ消し、emptyにする。
        /// </summary>
        public void Remove()
        {
            // An empty cell has nothing to turn: it reports at once, unless its last flip is
            // still under way and will report when it ends.
            if (isEmpty)
            {
                if (!LeanTween.isTweening(gameObject) && onRotateFinish != null) onRotateFinish();
                return;
            }

            isEmpty = true;

            DestroyHiddenCard();
            _commonCard = null;

            // 回転の予約があったらキャンセルする
            LeanTween.cancel(gameObject);

            Rotate();
        }
        #endregion
        #region Rotate (via LeanTween)
        /// <summary>
        /// 回転させる
        /// </summary>
        public void Rotate()
        {
            Animation anim = gameObject.GetComponent<Animation>();
            if (anim != null)
                anim.Play();

            // The angle is snapped to 0 or 180 first, so a flip cut short by cancel still ends at
            // a whole side.
            float rotStart = _current == CellState.Front ? 0 : 180;
            transform.localEulerAngles = new Vector3(0, 0, rotStart);
            LeanTween.rotateAround(gameObject, new Vector3(0, 0, 1), 
                180, rotateTime).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);

            // 状態更新
            _current = _next;            

			// Tied to gameObject so LeanTween.cancel(gameObject) can drop it; after the flip the
			// side now turned away is cleared.
			LeanTween.delayedCall(gameObject, rotateTime, () => 
			{
				// ひっそり出しているカードの除去
				DestroyHiddenCard();

				// 終了の通知
				if (onRotateFinish != null) onRotateFinish();
			});
        }
        #endregion

		/// <summary>
		/// ひっそり出しているカードを除去する
		/// </summary>
		public void DestroyHiddenCard()
		{
			GameObject hiddenSide = _next == CellState.Front ? front : behind;
			ExtensionMethod.RemoveAllChild(hiddenSide.transform);
		}
    }
}
