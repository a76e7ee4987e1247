/*
 * Moves an eye icon on the UI layer over a queue of game objects, one at a time, and hides itself
 * when the queue runs dry. SetTargetList appends targets and activates the icon; each frame
 * UpdateTarget advances through the queue on a timer and UpdatePosition maps the current target's
 * position from the game camera into the UI camera.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
    /// <summary>
    /// キャラクターの上に付加する目アイコン
    /// </summary>
    public class EyeIcon : MonoBehaviourExtends
    {
        Camera mGameCam = null;
        Camera mUICam = null;

        private float timer = 0;
        public float TimeToNext = 0.2f;
        public float TimeToDisable = 1.0f;

        public class FocusTargetInfo
        {
            public GameObject target = null;
            public int targetType = 0;  //キャラor召喚獣or入力リクエスト
            public Bounds targetBounds = new Bounds();
        }

        /// <summary>
        /// 表示対象のGameObjectのリスト
        /// </summary>
        private List<FocusTargetInfo> targetList = new List<FocusTargetInfo>();
        /// <summary>
        /// A class instance, so clearing its target when hiding also clears the target of the entry
        /// the caller passed in.
        /// </summary>
        private FocusTargetInfo currentTargetInfo = new FocusTargetInfo();


        public void Update()
        {
            UpdateTarget();
            UpdatePosition();
        }

        /// <summary>
        /// リスト内での表示ターゲットに更新処理
        /// </summary>
        private void UpdateTarget()
        {
            // With no current target the first queued one is taken, or the update ends if none
            // wait.
            if (currentTargetInfo.target == null)
            {
                if (targetList.Count == 0)
                {
                    return;
                }
                currentTargetInfo = targetList[0];
                targetList.Remove(currentTargetInfo);
            }

            timer += Time.deltaTime;

            //一定時間経ったらリストの先頭のターゲットに切り替え
            if (timer > TimeToNext && targetList.Count > 0)
            {
                // Switches only while more targets wait, so the last target keeps accumulating
                // time.
                currentTargetInfo = targetList[0];
                targetList.Remove(currentTargetInfo);
                timer = 0;
            }

            //一定時間たったら非表示に
            if (timer > TimeToDisable)
            {
                // With defaults 0.2 and 1.0, queued targets change every 0.2 seconds and the last
                // stays until 1.0, then the icon deactivates and Update stops until SetTargetList
                // reactivates it.
                timer = 0;
                currentTargetInfo.target = null;
                this.gameObject.SetActive(false);
            }
        }
        
        /// <summary>
        /// 目のアイコンの位置更新
        /// </summary>
        private void UpdatePosition()
        {
            if (currentTargetInfo.target == null) return;

            if (currentTargetInfo.targetType == 0)
            {
                //キャラの位置を基準に調整
                var tempPos = mGameCam.WorldToViewportPoint(currentTargetInfo.target.transform.position);
                // Projects the top-centre point of targetBounds, which the icon's height offset is
                // scaled from.
                var tempBoundsMax = mGameCam.WorldToViewportPoint(
                    new Vector3(currentTargetInfo.targetBounds.center.x, currentTargetInfo.targetBounds.max.y, currentTargetInfo.targetBounds.center.z));

                var wpos = mUICam.ViewportToWorldPoint(tempPos);
                var wBoundMax = mUICam.ViewportToWorldPoint(tempBoundsMax);

                gameObject.transform.position = new Vector3(wpos.x, wpos.y + wBoundMax.y * 0.075f, 0);
            }
            else if (currentTargetInfo.targetType == 1)
            {
                //召喚獣の位置を基準に調整
                var bpos = new Vector3((currentTargetInfo.target.transform.position.x - 10) * 1.4f, currentTargetInfo.target.transform.position.y, currentTargetInfo.target.transform.position.z);
                // The game camera sees the x-adjusted point, and the result is moved to z zero and
                // raised 0.25 units on the UI side.
                var tempPos = mGameCam.WorldToViewportPoint(bpos);
                var wpos = mUICam.ViewportToWorldPoint(tempPos);
                wpos.z = 0;
                gameObject.transform.position = wpos + Vector3.up * 0.25f;
            }
        }

        private void UpdateRotation()
        {
        }

        public void SetTargetList(List<FocusTargetInfo> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Each pass overwrites both cameras, so they come from the last entry's layer; an
                // empty list keeps the previous cameras.
                mGameCam = NGUITools.FindCameraForLayer(list[i].target.gameObject.layer);
                mUICam = NGUITools.FindCameraForLayer(this.gameObject.layer);
            }

            targetList.AddRange(list);
            this.gameObject.SetActive(true);
        }
    }
}
