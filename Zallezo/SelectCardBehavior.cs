/*
 * Turns press, hold and release input on a selection card into events raised through the sibling
 * DrawnCard3D, after registering itself there in Awake. Drag, click and hover do nothing.
 */
using UnityEngine;

namespace Zallezo
{
    public class SelectCardBehavior : MonoBehaviour, CardBehavior
    {
        public DrawnCard3D drawncard { get; set; }
        private Vector3 posBeforeClick;

        void Awake()
        {
            drawncard = this.GetComponent<DrawnCard3D>();
            drawncard.cardBehavior = this;
            posBeforeClick = Vector3.zero;
        }

        public void OnDrag()
        {
        }

        public void OnRelease()
        {
            DrawnCardEventArgs releaseHolderEventArgs = new DrawnCardEventArgs(DrawnCardEventType.Release, drawncard);

            drawncard.OnEvent(releaseHolderEventArgs);
        }

        public void OnPress()
        {
            posBeforeClick = transform.position;
        }

        public void OnClick()
        {
        }

        public void OnHover()
        {

        }

        public void OutHover()
        {

        }

        /// <summary>
        /// A hold counts only when the card is still at the position OnPress recorded, within a
        /// 0.001 tolerance, so a moved card raises no Hold.
        /// </summary>
        public void OnHold()
        {
            if (GameUtil.CompareVector3(posBeforeClick, transform.position, 0.001f))
            {
                DrawnCardEventArgs releaseHolderEventArgs = new DrawnCardEventArgs(DrawnCardEventType.Hold, drawncard);
                drawncard.OnEvent(releaseHolderEventArgs);
            }
        }
    }
}
