/*
 * Classifies each drag on a 3D card by direction and forwards it as a Drag event to the owning
 * DrawnCard3D, which is cached in Awake. The last delta, the dragged object and the direction are
 * kept in static fields shared by every instance.
 */
using UnityEngine;

namespace Zallezo
{
    // 3Dカードのイベント受信クラスです。
    // バトルの内容には影響しません。
    public class CardEvent3D : MonoBehaviour
    {
        DrawnCard3D drawnCard;
        public static DragType dragType;
        public static Vector2 currentDelta;
        public static GameObject currentObj;

        // カードのイベント発火高速化のため、起動時にキャッシュだけ作っておきます。
        public virtual void Awake()
        {
            drawnCard = GetComponentInParent<DrawnCard3D>();
        }

        // ドラッグ時の処理を行います。
        public virtual void OnDrag(Vector2 delta)
        {
            currentDelta = delta;
            currentObj = gameObject;

            // The angle from straight up ranges from 0 to 180: up to 45 counts as Up, above 135 as
            // Down, and anything between as LeftRight. Example: delta (1, 0) gives 90, so
            // LeftRight.
            float angle = Vector2.Angle(delta, Vector2.up);

            if (angle <= 45)
            {
                dragType = DragType.Up;
            }
            else if (45 < angle && angle <= 135)
            {
                dragType = DragType.LeftRight;
            }
            else
            {
                dragType = DragType.Down;
            }

            DrawnCardEventArgs e = new DrawnCardEventArgs(DrawnCardEventType.Drag, drawnCard);
            drawnCard.OnEvent(e);
        }
    }
}
