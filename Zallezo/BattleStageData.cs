/*
 * Holds the client-side state of one battle: two players, whose turn it is, and the cards and
 * permanents the player may currently pick. BattleStageData owns one BattleStagePlayer for the
 * local side and one for the opponent. Most lookups by id ask the local player first and fall back
 * to the opponent, so an id found on both sides resolves to the local one. InitData must run
 * before side-based lookups, because both players start with side 0. BattleStagePlayer.Release and
 * ReleasePermanentStatus return 3D objects to pools on the battle stage that SubSceneManager
 * exposes.
 */
using UnityEngine;
using System.Collections.Generic;
using Zallezo;

namespace Zallezo
{
    public class BattleStageData
    {
        public BattleStagePlayer you;
        public BattleStagePlayer opponent;
        /// <summary>
        /// Compared with you.side by isMyTurn.
        /// </summary>
        public int currentSide;
        public int turnTime;
        public int remainTurnTime;
        public int remainLibraryNum;
        public int pre_seqId;

        public bool isBattleStart;

        /// <summary>
        /// These three lists are public and only read here; CheckClickable matches cards by dcid
        /// and permanents by pid.
        /// </summary>
        public List<DrawCardInfo> selectableCardList = new List<DrawCardInfo>();
        public List<PermanentInfo> selectablePermanentList = new List<PermanentInfo>();
        public List<DrawCardInfo> playableCardList = new List<DrawCardInfo>();

        public BattleStageData()
        {
            you = new BattleStagePlayer();
            opponent = new BattleStagePlayer();
        }

        public bool isMyTurn
        {
            get
            {
                return currentSide == you.side;
            }
        }

        public int myChampionBeforeHp{ get; set; }
        public int opChampionBeforeHp{ get; set; }

        public void InitData(ServerToClientParam param)
        {
            you.side = param.side;
            // Any side value other than 1 gives the opponent side 1. For example, 2 gives 1 and 3
            // also gives 1.
            opponent.side = (param.side == 1) ? 2 : 1;
            // you.side must be assigned first, because BattleStagePlayer.InitData copies the side
            // into pid.
            you.             InitData(param.GetPlayerBySide(you.side));
            opponent.InitData(param.GetPlayerBySide(opponent.side));
        }

        public DrawnPermanent GetPermanent(int pid)
        {
            // On a hit the player's lookup runs twice. A champion match is checked before the
            // permanents list inside the player.
            if (you.GetPermanent(pid) != null) return you.GetPermanent(pid);
            return opponent.GetPermanent(pid);
        }

        public DrawnPermanent GetPermanentByDcid(int dcid)
        {
            if (you.GetPermanentByDcid(dcid) != null) return you.GetPermanentByDcid(dcid);
            return opponent.GetPermanentByDcid(dcid);
        }

        public List<DrawnPermanent> GetAllPermanents()
        {
            var ret = new List<DrawnPermanent>();
            ret.AddRange(you.GetAllPermanents());
            ret.AddRange(opponent.GetAllPermanents());
            return ret;
        }

        public List<DrawnPermanent> GetPermanentList(List<int> pidList)
        {
            var ret = new List<DrawnPermanent>();
            // Unlike the DrawCardInfo overload, an unknown pid adds a null entry, so the result
            // always has the same length and order as pidList.
            foreach (int pid in pidList) ret.Add(GetPermanent(pid));
            return ret;
        }

        public List<DrawnPermanent> GetPermanentList(List<DrawCardInfo> dciList)
        {
            var ret = new List<DrawnPermanent>();
            foreach (DrawCardInfo dc in dciList)
            {
                var p = GetPermanentByDcid(dc.dcid);
                if (p != null)
                {
                    ret.Add(p);
                }
            }
            // Entries whose dcid matches no permanent on either side are skipped, so the result
            // can be shorter than dciList.
            return ret;
        }

        public PermanentInfo GetEnchant(int pid)
        {
            if (you.GetEnchant(pid) != null) return you.GetEnchant(pid);
            return opponent.GetEnchant(pid);
        }

        public PermanentInfo GetEnchantByDcid(int dcid)
        {
            if (you.GetEnchantByDcid(dcid) != null) return you.GetEnchantByDcid(dcid);
            return opponent.GetEnchantByDcid(dcid);
        }

        public BattleStagePlayer GetPlayer(int side)
        {
            if (side == you.side) return you;
            if (side == opponent.side) return opponent;
            // Returns null for a side that matches neither player. For example, side 0 after
            // InitData has set sides 1 and 2.
            return null;
        }

        public BattleStagePlayer GetEnemyPlayer(int side)
        {
            if (side == you.side) return opponent;
            if (side == opponent.side) return you;
            return null;
        }

        public DrawnCard GetHandsCard(int dcid)
        {
            if (you.GetHandsCard(dcid) != null) return you.GetHandsCard(dcid);
            return opponent.GetHandsCard(dcid);
        }

        /// <summary>
        /// Searches hands before permanents and the local player before the opponent. Enchantments
        /// and the graveyard are not searched, so a dcid found only there gives null.
        /// </summary>
        public BattleStagePlayer GetOwnerPlayerOfDcid(int dcid)
        {
            if (you.GetHandsCard(dcid) != null) return you;
            if (opponent.GetHandsCard(dcid) != null) return opponent;
            if (you.GetPermanentByDcid(dcid) != null) return you;
            if (opponent.GetPermanentByDcid(dcid) != null) return opponent;
            return null;
        }

        /// <summary>
        /// A card is clickable only if its dcid is in both playableCardList and selectableCardList.
        /// </summary>
        public bool CheckClickable(DrawnCard dc){
            if(!playableCardList.Exists(a => a.dcid == dc.dcid))return false;
            if(!selectableCardList.Exists(a => a.dcid == dc.dcid))return false;
            return true;
        }
        public bool CheckClickable(DrawnPermanent dp){
            if(!selectablePermanentList.Exists(a => a.pid == dp.pid))return false;
            return true;
        }
    }

    /// <summary>
    /// Holds one side's battle state: identity, life, mana, champion, hand, permanents,
    /// enchantments and graveyard.
    /// </summary>
    public class BattleStagePlayer
    {
        public int uid;
        public int side;
        public string name;
        public int pid;
        public int lp;
        public int mana;
        public int manaMax;
        public bool isNpc;

        public DrawnChampion champion;

        public List<DrawnCard>       hands = new List<DrawnCard>();
        public List<DrawnPermanent>  permanents = new List<DrawnPermanent>();
        public List<PermanentInfo>   enchantParamList = new List<PermanentInfo>();
        public List<DrawCardInfo>    graveyard = new List<DrawCardInfo>();

        public BattleStagePlayer()
        {
            side = 0;
            pid = 0;
            // Life is 30 until InitData copies the server value.
            lp = 30;
        }

        public void InitData(PlayerInfo info)
        {
            // pid is set from side rather than from info, so it is 1 or 2 after
            // BattleStageData.InitData.
            pid  = side;
            lp   = info.lp;
            uid  = info.uid;
        }

        /// <summary>
        /// Only DrawnCreature entries in permanents get their models destroyed and pooled. All four
        /// lists are then cleared.
        /// </summary>
        public void Release()
        {
            var battleStage = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage;
            if (champion != null)
            {
                champion.DestroyModel();
                battleStage.stage3D.pools.championPool.ReturnObject(champion.gameObject);
            }
            foreach (DrawnPermanent p in permanents)
            {
                if (p is DrawnCreature)
                {
                    p.DestroyModel();
                    battleStage.stage3D.pools.creaturePool.ReturnObject(p.gameObject);
                }
            }
            permanents.Clear();
            enchantParamList.Clear();
            graveyard.Clear();
			hands.Clear();
        }

        /// <summary>
        /// Returns each creature's status UI to the battle stage's statusPool. The permanents list
        /// itself is left unchanged.
        /// </summary>
        public void ReleasePermanentStatus()
        {
            var battleStage = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage;
            foreach (DrawnPermanent p in permanents)
            {
                if (p is DrawnCreature)
                {
                    battleStage.pools.statusPool.ReturnObject(p.statusUI.gameObject);
                }
            }
        }

        /// <summary>
        /// When visible is false, mana is set to the maximum instead of the current count. For
        /// example, with num 3 and max 5, visible gives mana 3 and hidden gives mana 5.
        /// </summary>
        public void UpdateMana(ManaInfo info, bool visible = true)
        {
            if (visible)    mana = info.num;
            else            mana = info.max;
            manaMax = info.max;
        }

        public DrawnPermanent GetPermanent(int pid)
        {
            // The champion is matched first. It is not stored in permanents, but this lookup still
            // returns it.
            if ( champion != null && pid == champion.pid ) return champion;
            return permanents.Find(a => a.pid == pid);
        }

        public DrawnPermanent GetPermanentByDcid(int dcid)
        {
            if ( champion != null && dcid == champion.dcid ) return champion;
            return permanents.Find(a => a.dcid == dcid);
        }

        public List<DrawnPermanent> GetAllPermanents()
        {
            var ret = new List<DrawnPermanent>();
            // The champion comes first in the result when present.
            if ( champion != null ) ret.Add(champion);
            ret.AddRange(permanents);
            return ret;
        }

        public PermanentInfo GetEnchant(int pid)
        {
            return enchantParamList.Find(a => a.pid == pid);
        }

        public PermanentInfo GetEnchantByDcid(int dcid)
        {
            return enchantParamList.Find(a => a.dcid == dcid);
        }

        public DrawnCard GetHandsCard(int dcid)
        {
            return hands.Find(a => a.dcid == dcid);
        }

        public int GetCreatureNum()
        {
            // Counts permanents whose permanentType is 1, then adds one whether or not a champion
            // is set. For example, two such permanents give 3.
            return permanents.FindAll(a => a.permanentType == 1).Count + 1;
        }
    }
}
