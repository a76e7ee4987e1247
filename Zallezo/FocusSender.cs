/*
 * Collects focus changes as type and id pairs and sends them to the server in batches every
 * TimeToSend seconds through the stage's keep-active send.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
    /// <summary>
    /// フォーカス情報をサーバに送るクラス
    /// </summary>
    public class FocusSender : MonoBehaviourExtends
    {
        [HideInInspector]
        public BattleStage scene;

        public float TimeToSend = 0.2f;

        private float sendTimer = 0;
        
        private List<TargetInfo> focusList = new List<TargetInfo>();
        private TargetInfo previousTarget = new TargetInfo();

        public void Init(BattleStage scene)
        {
            this.scene = scene;
        }

        void Update()
        {
            if (scene == null)
            {
                return;
            }

            if (focusList.Count == 0)
            {
                return;
            }

            // The timer only runs while something is queued, so a batch goes out TimeToSend
            // seconds after queuing starts.
            sendTimer += Time.deltaTime;
            if (sendTimer >= TimeToSend)
            {
                sendTimer = 0;
                SendFocus();
            }
        }

        public void SetFocus(int type, int id)
        {
            // Only consecutive repeats are dropped: A, A, B queues A and B, but A, B, A queues all
            // three.
            if (previousTarget.targetType == type && previousTarget.targetId == id)
            {
                return;
            }
            var t = new TargetInfo();
            t.targetType = type;
            t.targetId = id;

            previousTarget.targetType = type;
            previousTarget.targetId = id;

            focusList.Add(t);
        }

        private void SendFocus()
        {
            //focus送信
            var p = new ClientToServerParam(ClientToServerHeader.Focus);
            p.targetInfoList.AddRange(new List<TargetInfo>(focusList));

            scene.SendKeepActive(p);
            // Cleared after sending, so each queued focus change is sent once.
            focusList.Clear();
        }
    }
}
