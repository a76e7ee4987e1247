/*
 * Shows a replay's deck lists in a scrolling grid and switches between your side and the
 * opponent's. InitUI reads replayYourSide from battleInfo to pick which entries of
 * replayGeneral.players belong to each side, then shows your list. Each list is built once,
 * champion first and then the deck cards, and kept for reuse. Each switch clears the grid, spawns
 * one prefab per card stacked downward, and scrolls the bar back to the start.
 */
using UnityEngine;
using System.Collections.Generic;
  
namespace Zallezo
{
    public class DialogReplayDeckCard : DialogBase
    {
        public GameObject grid;
        public GameObject prefab;
        public UIScrollBar bar;
        public GLStandardButton closeButton;

        /// <summary>
        /// Records which side is on screen. Both Create methods return early when their side is
        /// already shown, so repeated clicks never rebuild the grid. It starts false, so the first
        /// call from InitUI gets through.
        /// </summary>
        private bool isUser;
        private int replayYourSide;
        /// <summary>
        /// Both sides start at 0, and InitUI sets exactly one of them to 1. If replayYourSide is 1,
        /// the enemy is player 1 and you are player 0; for any other value, you are player 1 and
        /// the enemy is player 0.
        /// </summary>
        private int playerSide;
        private int enemySide;

        private List<int> userCardList = new List<int>();
        private List<int> enemyCardList = new List<int>();

        /// <summary>
        /// Each card moves this far in y from the prefab's own position, times its index. For
        /// example, the fourth card (index 3) sits 450 units lower.
        /// </summary>
        private int displacePosition = -150;
        

        public override void InitUI()
        {
            replayYourSide = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.replayYourSide;

            if (replayYourSide == 1)
            {
                enemySide = 1;
            }
            else
            {
                playerSide = 1;
            }

            CreatePlayerDeckCardList();
        }


        static public void Create()
        {
            var data               = new DialogData();
            data.type    = DialogType.DialogReplayDeckCard;
            MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data);
        }

        public void OnClickClose()
        {
            Complate();
        }

        /// <summary>
        /// Closes this dialog type through DialogManager, passing false.
        /// </summary>
        public static void Complate()
        {
            MonoBehaviourSingleton<DialogManager>.Instance.Complete(DialogType.DialogReplayDeckCard, false);
        }


        public void CreatePlayerDeckCardList()
        {
            if (isUser == true) return;

            isUser = true;
            GridRemoveAll();

            // Filled only while empty, so later switches reuse the cached list rather than reading
            // the replay again.
            if (userCardList == null || userCardList.Count == 0)
            {
                userCardList.Add(MonoBehaviourSingleton<ApplicationModel>.Instance.replayGeneral.players[playerSide].championMid);
                for (int i = 0; i < MonoBehaviourSingleton<ApplicationModel>.Instance.replayGeneral.players[playerSide].cardList.Count; i++)
                {
                    userCardList.Add(MonoBehaviourSingleton<ApplicationModel>.Instance.replayGeneral.players[playerSide].cardList[i]); 
                }
            }

            CreateChild(userCardList);
        }

        public void CreateEnemyDeckCardList()
        {
            if (isUser == false) return;

            isUser = false;
            GridRemoveAll();

            if (enemyCardList == null || enemyCardList.Count == 0)
            {
                enemyCardList.Add(MonoBehaviourSingleton<ApplicationModel>.Instance.replayGeneral.players[enemySide].championMid);
                for (int i = 0; i < MonoBehaviourSingleton<ApplicationModel>.Instance.replayGeneral.players[enemySide].cardList.Count; i++)
                {
                    enemyCardList.Add(MonoBehaviourSingleton<ApplicationModel>.Instance.replayGeneral.players[enemySide].cardList[i]);
                }
            }

            CreateChild(enemyCardList);
        }

        void CreateChild(List<int> cardlist)
        {
            for (var i = 0; i < cardlist.Count; i++)
            {
                var obj = NGUITools.AddChild(grid.gameObject, prefab);

                var x = obj.transform.localPosition;
                x.y += i * displacePosition;
                obj.transform.localPosition = x;

                var child = obj.GetComponent<ReplayDeckCardOperation>();
                child.CardParamSet(cardlist[i]);
            }

            // Run after every refill, so each switch starts with the list scrolled back to its
            // first position.
            bar.value = 0;
        }


        /// <summary>
        /// Unity's Destroy takes effect at the end of the frame, so the old children still exist
        /// while the new cards are added in the same call.
        /// </summary>
        void GridRemoveAll()
        {
            foreach(Transform child in grid.transform)
            {
                Destroy(child.gameObject);
            }
        }


    }
}
