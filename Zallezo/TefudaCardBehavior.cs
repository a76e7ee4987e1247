/*
 * Moves one hand card within its parent CustomCardGrid3D according to a CardState. Setting
 * posInGrid calls MoveTo, which picks an animation by state: an InStart card flies in from the
 * grid's start point through FirstMove and ActionAfterFirstMove, and a mulligan card flies in
 * through MulliganMove. A resumed card snaps into place, and a card in hand or ready for play
 * tweens back to its slot. Both entry animations end in OnMoveComplete, which turns InFirstMove
 * into InHand. The non-empty pointer callbacks wrap a DrawnCardEventArgs and pass it to the
 * attached DrawnCard3D.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	public class TefudaCardBehavior : MonoBehaviour, CardBehavior {
		 
		CustomCardGrid3D _grid;
		Vector2 _posInGrid;
		Vector3 _localScale;
		List<Vector3> _listScreenPoint;
		bool _isInPlayArea;
		
		CardState _state;
		Vector3 _standardPos;
		/// <summary>
		/// Set in OnDestroy; after that, MoveTo does nothing.
		/// </summary>
		public bool isBeDestroyed;
		private bool _visible = true;

		public GameObject particle;

		public CardState state {
			get { 
				return _state;
			}
			set {
				_state = value;
			}
		}
		public DrawnCard3D drawncard{ get; set; }

		public bool IsInPlayArea {
			get {
				return _isInPlayArea;
			}
			set {
				_isInPlayArea = value ;
				// The particle is shown exactly while the card is in the play area.
				particle.SetActive (_isInPlayArea);
			}
		}

		public Vector2 posInGrid {
			set {
				_posInGrid = value;
				// Every assignment, even of the same value, calls MoveTo with the new slot
				// position.
				MoveTo (standardPos);
			}
			get {
				return _posInGrid;
			}
		}
		public Vector3 standardPos {
			get {
				if (state == CardState.InReadyForPlay) {
					// A card ready for play sits half a cell higher; with a cellHeight of 0.2 it
					// rises 0.1 above its slot.
					return _grid.GetPositionAt (_posInGrid) + Vector3.up*_grid.cellHeight/2;
				} else {
					return _grid.GetPositionAt (_posInGrid);
				}
			}
		}

		public bool visible {
			get { return _visible; }
			set {
				_visible = value;
				drawncard.widgets.gemBody.gameObject.SetActive(_visible);
			}
		}

		float diff = 0.001f/100f;

		void Awake()
		{
			_grid = GetComponentInParent<CustomCardGrid3D>();
			// Keeps the prefab scale that the entry animations grow back to from zero.
			_localScale = transform.localScale;
			_state = CardState.InStart;
			_listScreenPoint = new List<Vector3> ();
			drawncard = this.gameObject.GetComponent<DrawnCard3D> ();
			drawncard.cardBehavior = this;

			// The particle is taken from the card's part_playing object and replaces any value set
			// in the inspector.
			particle = drawncard.part_playing.gameObject;
		}

		public void OnHold(){
		}

		public void OnClick(){
		}

		public void OnDrag(){
		}
		public void OnRelease()
		{
            DrawnCardEventArgs arg = new DrawnCardEventArgs (DrawnCardEventType.Release, drawncard);
            drawncard.OnEvent (arg);
		}

		public void OnHover()
		{
            DrawnCardEventArgs arg = new DrawnCardEventArgs (DrawnCardEventType.OnHover, drawncard);
            drawncard.OnEvent (arg);
		}

		public void OutHover()
		{
            DrawnCardEventArgs arg = new DrawnCardEventArgs (DrawnCardEventType.OutHover, drawncard);
            drawncard.OnEvent (arg);
		}
	
		public void OnPress()
		{
			DrawnCardEventArgs arg = new DrawnCardEventArgs (DrawnCardEventType.Press, drawncard);
			drawncard.OnEvent (arg);
		}
		public void OnTouchUp()
		{
            DrawnCardEventArgs arg = new DrawnCardEventArgs (DrawnCardEventType.TouchUp, drawncard);
            drawncard.OnEvent (arg);
		}

        void MoveTo (Vector3 pos) {

			if (isBeDestroyed) return;

			// Hand and ready cards cancel running tweens, reset scale to 1 and rotation to zero
			// over 0.1 seconds, and move to pos over 0.5 seconds; the move is skipped when no
			// TweenManager3D exists.
			if (_state == CardState.InHand || _state == CardState.InReadyForPlay) {
				// レンジ外だった時,ないし、キャンセルだった時
				LeanTween.cancel (gameObject);
				LeanTween.scale (gameObject, new Vector3 (1f, 1f, 1f), 0.1f);
                LeanTween.rotateLocal(this.gameObject, Vector3.zero, 0.1f);
                if(MonoBehaviourSingleton<TweenManager3D>.Instance != null) {
				    LeanTween.moveLocal(this.gameObject, pos, 0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1)
				   .setOnComplete(OnMoveComplete);
                }
			} else if (_state == CardState.InStart) {
				state = CardState.InFirstMove;
				// Coroutines run only on active objects, so the entry animation starts only when
				// the card is active in the hierarchy.
				if (!isBeDestroyed && gameObject.activeInHierarchy) {
					StartCoroutine (FirstMove ());
				}
			} else if (_state == CardState.Resume) {
				//  レジューム時
				this.gameObject.transform.localPosition = pos;
				this.gameObject.transform.localEulerAngles = Vector3.zero;
				// After one second the resumed card becomes InHand, so later moves tween.
				LeanTween.delayedCall( 1f, delegate () { _state = CardState.InHand; });
			}
			else if (_state == CardState.InMulliganStart) {
				state = CardState.InFirstMove;
				if (!isBeDestroyed && gameObject.activeInHierarchy) {
					MulliganMove ();
				}
			}
        }

        IEnumerator FirstMove () {
            // Without a start point the card enters from local (1.7, 0, 0), plus the -0.01 z
            // offset.
            Vector3 startPoint = _grid.startPoint != null 
                ? _grid.startPoint.localPosition 
                : new Vector3(1.7f, 0, 0);
            transform.localPosition = startPoint + new Vector3(0f, 0f, -0.01f);
            transform.localScale = Vector3.zero;
            transform.localEulerAngles = new Vector3(0, 0, 0);

            yield return new WaitForSeconds(0.2f);
            LeanTween.scale(gameObject, _localScale, 0.2f)
				.setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);

			Vector3 plus = new Vector3(0f, 0.02f, 0.04f);

            // standardPos is read on every update, so the card follows its slot if posInGrid
            // changes mid-flight; it ends 0.02 up and 0.04 along z from the slot.
            LeanTween.value(gameObject, 0f, 1f, 0.7f)
				.setOnUpdate((float val) => {
					this.gameObject.transform.localPosition = Vector3.Lerp(startPoint, standardPos + plus, val);
				})
				.setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1)
				.setOnComplete(OnFirstMoveFinish);

        }

		private void MulliganMove ()
		{
			Vector3 startPoint = _grid.startPoint != null 
				? _grid.startPoint.localPosition 
				: new Vector3(1.7f, 0, 0);
			transform.localPosition = startPoint + new Vector3(0f, 0f, -0.01f);
			transform.localScale = Vector3.zero;
			transform.localEulerAngles = new Vector3(0, 0, 0);

			// Same entry as FirstMove, but run through a delayed call instead of a coroutine and
			// landing directly on the slot.
			LeanTween.delayedCall( 0.2f, () => {
				LeanTween.scale(gameObject, _localScale, 0.2f)
					.setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);

				LeanTween.value(gameObject, 0f, 1f, 0.7f)
					.setOnUpdate((float val) => {
						this.gameObject.transform.localPosition = Vector3.Lerp(startPoint, standardPos, val);
					})
					.setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1)
					.setOnComplete(OnMoveComplete);
			});

		}

        void OnFirstMoveFinish () {
            StartCoroutine(ActionAfterFirstMove());
        }

        IEnumerator ActionAfterFirstMove () {

			var startPoint = this.gameObject.transform.localPosition;

			yield return new WaitForSeconds(0.4f);
			
			// Settles from the overshoot point to the slot over one second using PutGemCurve.
			LeanTween.value(gameObject, 0f, 1f, 1f)
				.setOnUpdate((float val) => {
					this.gameObject.transform.localPosition = Vector3.Lerp(startPoint, standardPos, val);
				})
				.setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.PutGemCurve)
				.setOnComplete(OnMoveComplete);

			// The gem-set sound plays 0.4 seconds into the settle, and only for the local player's
			// cards.
			yield return new WaitForSeconds(0.4f);
			if (isYourSide) {
				MonoBehaviourSingleton<SoundManager>.Instance.PlaySE (SePattern.GLB14_Gem_Set, SePlayType.Once);
			}
		}

        void OnDestroy () {
            isBeDestroyed = true;
            _grid.RemoveChild(this);
		}
		void OnMoveComplete () {
			// Only the entry move changes state; tweens that end in other states leave it
			// unchanged.
			if (state == CardState.InFirstMove) {
				state = CardState.InHand;
			}
		}

		public void ReturnToHand() {
			ReturnToHand(true);
		}

		public void ReturnToHand(bool isNeedReposition) {

		// Only a ready-for-play card returns; cards in other states are left alone.
		if (_state != CardState.InReadyForPlay) {
			return;
		}
		_state = CardState.InHand;
		IsInPlayArea = false;
		// The state changes first, so standardPos gives the unlifted slot.
		if(isNeedReposition){
			MoveTo(standardPos);
		}
		}
	
		public void MoveToReadyPosition ( float height )
		{
			// The particle turns on even for an InActive card, which then keeps its state; height
			// is not used, and the card is not moved here.
			IsInPlayArea = true;
			if(state == CardState.InActive) return;

			_state = CardState.InReadyForPlay;
		}
		
		void OnMoveToReady () {
			_state = CardState.InReadyForPlay;
			_listScreenPoint.Clear ();
		}
        
        bool isYourSide {
            get {
                // Without a grid or a scene, the card counts as the opponent's.
                if (_grid == null) return false;
                if (_grid.scene == null) return false;
                if (drawncard.side == _grid.scene.you.side) return true;
                return false;
            }
        }


	}

}
