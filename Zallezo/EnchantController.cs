/*
 * Keeps the on-screen enchant slots for both sides in step with the battle data and plays their
 * activation effects. UpdateEnchant shows as many slots, in list order, as a side has enchant
 * entries and clears the rest. ActivateEnchant then animates the last filled slot of whichever
 * side owns the given pid, so the order of the two slot lists decides which slot stands for which
 * entry. EnchantPlayLight spotlights the affected permanents and restores the lighting after a
 * fixed delay.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
    /// <summary>
    /// エンチャントの発動Effect処理を管理する
    /// </summary>
    public class EnchantController : MonoBehaviour
    {
        private BattleStage _stage;

        private int yourEnchantCount;

        private int opponentEnchantCount;

        /// <summary>
        /// Scene
        /// </summary>
        public BattleStage stage
        {
            get
            {
                if(_stage == null)
                    _stage = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage;
                return _stage;
            }
        }

        /// <summary>
        /// 自分側のエンチャントの並び順
        /// </summary>
        public List<DrawnEnchant> yourEnchantList = new List<DrawnEnchant>();

        /// <summary>
        /// 相手側のエンチャントの並び順
        /// </summary>
        public List<DrawnEnchant> opponentEnchantList = new List<DrawnEnchant>();

        /// <summary>
        /// 未使用のエンチャントアイコンの暗さ
        /// </summary>
        public float brightnessInActivate = 0.1f;

        /// <summary>
        /// 現在のエンチャント状態を更新する
        /// </summary>
        /// <param name="battleData"></param>
        public void UpdateEnchant(BattleStageData battleData)
        {
            //自分前
            int index = 0;
            for (int i = 0; i < this.yourEnchantList.Count; i++)
            {
                // The faction comes from the stage's own battle data, not from the battleData
                // argument.
                this.yourEnchantList[i].factionType = this.stage.battleData.you.champion.championInfo.faction;
            }
            // Example: with four slots and two entries, slots one and two are shown and slots
            // three and four are removed; index counts from one, so it is compared with Count
            // directly.
            foreach (var dm in this.yourEnchantList)
            {
                index++;
                if (index > battleData.you.enchantParamList.Count)
                {
                    dm.RemoveEnchant();
                }
                else if (index <= battleData.you.enchantParamList.Count)
                {
                    // true marks your side; the opponent loop passes false.
                    dm.ShowEnchant(true);
                }
            }

            //相手前
            index = 0;
            for (int i = 0; i < this.opponentEnchantList.Count; i++)
            {
                this.opponentEnchantList[i].factionType = this.stage.battleData.opponent.champion.championInfo.faction;
            }
            foreach (var dm in this.opponentEnchantList)
            {
                index++;
                if (index > battleData.opponent.enchantParamList.Count)
                {
                    dm.RemoveEnchant();
                }
                else if (index <= battleData.opponent.enchantParamList.Count)
                {
                    dm.ShowEnchant(false);
                }
            }
        }

        /// <summary>
        /// 指定したエンチャントを発動する
        /// </summary>
        /// <param name="battleData"></param>
        /// <param name="pid"></param>
        /// <param name="mid"></param>
        public DrawnEnchant ActivateEnchant(BattleStageData battleData, int pid, int mid)
        {
            DrawnEnchant de = null;
            var isYou = true;

            // Your side is checked first, so a pid present on both sides activates your slot.
            if (battleData.you.enchantParamList.Exists(_ => _.pid == pid))
            {
                // Uses the slot at Count - 1, the last one UpdateEnchant shows: with three entries
                // this is index 2, wherever the pid sits in the list.
                de = this.yourEnchantList[battleData.you.enchantParamList.Count - 1];
                isYou = true;
            }
            else if(battleData.opponent.enchantParamList.Exists(_ => _.pid == pid))
            {
                de = this.opponentEnchantList[battleData.opponent.enchantParamList.Count - 1];
                isYou = false;
            }

            // A pid found on neither side activates nothing and returns null.
            if (de != null)
            {
                de.ActivateEnchant(isYou);
            }
            return de;
        }

        /// <summary>
        /// 全ての表示をクリアする
        /// </summary>
        public void ClearAll()
        {
            foreach(var item in this.yourEnchantList)
            {
                item.RemoveEnchant();
            }
            foreach(var item in this.opponentEnchantList)
            {
                item.RemoveEnchant();
            }
        }

        /// <summary>
        /// エンチャントの情報表示開始処理
        /// </summary>
        public void OnPressEnchant()
        {
            this.stage.ShowEnchantInfoes(true);
        }

        /// <summary>
        /// エンチャントの情報表示終了処理
        /// </summary>
        public void OnReleaseEnchant()
        {
            this.stage.ShowEnchantInfoes(false);
        }

        /// <summary>
        /// エンチャント発動アイコンをライトで照らしてアピールする
        /// </summary>
        /// <param name="cardList"></param>
        public void EnchantPlayLight(List<DrawCardInfo> cardList)
        {
            foreach(var dc in cardList)
            {
                // Cards whose dcid has no permanent on the field are skipped.
                DrawnPermanent dp = this.stage.battleData.GetPermanentByDcid(dc.dcid);
                if(dp != null)
                {
                    LightManager.AddPointUpObject(dp.gameObject);
                }
            }

            // Dims the main light to brightnessInActivate over 0.5 seconds so the spotlit
            // permanents stand out, then restores all lighting three seconds later.
            LightManager.ChangeMainBrightness(brightnessInActivate, 0.5f);
            LeanTween.delayedCall(3.0f,()=>
            {
                LightManager.ResetAllBrightness(0.5f);
            });
        }
    }
}
