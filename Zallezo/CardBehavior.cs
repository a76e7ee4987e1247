/*
 * Input callbacks that a card handler implements, plus a read-write drawncard property of type
 * DrawnCard3D.
 */
using Zallezo;

namespace Zallezo
{
	public interface CardBehavior
	{
		DrawnCard3D drawncard
		{
			get;
			set;
		}

		void OnDrag();

		void OnRelease();

		void OnHover();

		void OutHover();

		void OnHold();

		void OnClick();

		void OnPress();
	}
}
