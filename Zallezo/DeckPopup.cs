/*
 * Slides a popup along world z over 0.5 seconds between a shown and a hidden position, and turns
 * its arrow button to match once the slide ends. isMoving stays true from Move until then.
 */
using UnityEngine;

namespace Zallezo
{
    public class DeckPopup : MonoBehaviour
    {
        public Transform arrowBtn;
        public bool isMoving { get; private set;}

        void Start()
        {
            isMoving = false;
        }

        /// <summary>
        /// 毎フレーム呼ばれる
        /// </summary>
        void Update()
        {

        }

		/// <summary>
		/// 画面表示移動用
		/// </summary>
        public void Move(bool isShow)
        {
            isMoving = true;

            // Shown means z -0.046 with the arrow at y -90; hidden means z -0.104 with the arrow
            // at y 90.
            float z = isShow ? -0.046f : -0.104f;
            Vector3 rot = isShow ? new Vector3(90, -90, 0) : new Vector3(90, 90, 0); 

            LeanTween.moveZ(gameObject, z, 0.5f).
            setOnComplete(()=>
            {
                // 矢印の表示も反転させる。
                arrowBtn.localEulerAngles = rot;
                isMoving = false;
            });
        }
    }
}
