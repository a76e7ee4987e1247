/*
 * Turns input on a 3D drawn card into dragging and DrawnCardEventArgs events sent through
 * DrawnCard3D.OnEvent. Press records the start position and drag follows the pointer. Release
 * fires OnTarget when isCanAction holds and otherwise tweens the card back, then always fires
 * Release. isMoving blocks dragging and position capture during the return tween.
 */
using UnityEngine;

namespace Zallezo
{
	public class DeckCardBehavior : MonoBehaviour, CardBehavior
	{
		public DeckEditor deckEditor;

		/// <summary>
		/// Lifts the dragged card 0.03 units on y above the pointer point.
		/// </summary>
		private Vector3 buffer = new Vector3(0f, 0.03f, 0f);

		private bool _isNearMirror;

		private bool isMoving;

		private bool _isCanAction;

		private bool isDrag;

		private Vector3 localPosBeforeTocuh = Vector3.zero;

		private Vector3 worldPosBeforeTouch = Vector3.zero;

		public DrawnCard3D drawncard
		{
			get;
			set;
		}

		public bool isCardOnDetail
		{
			get;
			set;
		}

		/// <summary>
		/// Shows or hides part_playing only when the value actually changes.
		/// </summary>
		public bool isCanAction
		{
			get
			{
				return _isCanAction;
			}
			set
			{
				if (_isCanAction == value)
				{
					return;
				}
				_isCanAction = value;
				drawncard.part_playing.gameObject.SetActive(_isCanAction);
			}
		}

		public event DeckCardBehavior.OnCardRelease onTarget;

		private void Awake()
		{
			drawncard = base.GetComponent<DrawnCard3D>();
			deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;
			// Registers itself on the card so the drawn card can reach this behavior.
			drawncard.cardBehavior = this;
		}

		private void Update()
		{
			UpdatePosition();
		}

		private void UpdatePosition()
		{
		}

		public void OnDrag()
		{
			if (isMoving)
			{
				return;
			}
			// Uses the parent's screen depth so the pointer maps onto the parent's depth plane.
			Vector3 vector = Camera.main.WorldToScreenPoint(base.transform.parent.position);
			Vector3 b = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, vector.z));
			base.transform.position = b + this.buffer;
		}

		public void OnRelease()
		{
			isDrag = false;
			drawncard.part_playing.gameObject.SetActive(false);
			if (isCanAction)
			{
				// OnTarget is sent before Release, so handlers see the target event first.
				DrawnCardEventArgs e = new DrawnCardEventArgs(DrawnCardEventType.OnTarget, this.drawncard);
				this.drawncard.OnEvent(e);
			}
			else
			{
				MoveTobefore();
			}
			DrawnCardEventArgs e2 = new DrawnCardEventArgs(DrawnCardEventType.Release, this.drawncard);
			this.drawncard.OnEvent(e2);
		}

		public void MoveTobefore()
		{
			isMoving = true;
			LeanTween.moveLocal(base.gameObject, localPosBeforeTocuh, 0.7f);
            // The delayed call lasts as long as the 0.7 s tween, so dragging stays blocked until
            // the card is back.
            LeanTween.delayedCall(0.7f, () => {
                isMoving = false; });
		}

		public void FinishMove()
		{
			isMoving = false;
		}

		public bool isMovingCard()
		{
			return isMoving;
		}

		public void OnHover()
		{
		}

		public void OutHover()
		{
		}

		public void OnHold()
		{
			// A hold counts only if the card sits within 1e-5 of where the press left it, so a
			// drag that has moved the card is not treated as a hold.
			bool flag = GameUtil.CompareVector3(worldPosBeforeTouch, base.transform.position, 1E-05f);
			if (flag)
			{
				DrawnCardEventArgs e = new DrawnCardEventArgs(DrawnCardEventType.Hold, this.drawncard);
				this.drawncard.OnEvent(e);
			}
		}

		public void OnClick()
		{
			DrawnCardEventArgs e = new DrawnCardEventArgs(DrawnCardEventType.Click, this.drawncard);
			this.drawncard.OnEvent(e);
		}

		public void OnPress()
		{
			// A press during the return tween keeps the old start position and raises no drag
			// flag, but still sends Press.
			if (!isMoving)
			{
				localPosBeforeTocuh = base.transform.localPosition;
				worldPosBeforeTouch = base.transform.position;
				isDrag = true;
			}
			DrawnCardEventArgs e = new DrawnCardEventArgs(DrawnCardEventType.Press, this.drawncard);
			this.drawncard.OnEvent(e);
		}

		public delegate void OnCardRelease(DrawnCard dc);
	}
}
