namespace Zallezo
{
    public class SocketSendId
    {
        /// <summary>
        /// These numbers are shared with the server protocol and must not be renumbered.
        /// </summary>
        public static readonly int Mulligan = 9;
        public static readonly int Spell = 10;
        public static readonly int Attack = 11;
        public static readonly int ChampionAbility = 12;
        public static readonly int ActivatedAbility = 13;
        public static readonly int TurnEnd = 14;
        public static readonly int Discard = 15;
        public static readonly int AbilityTarget = 16;
        public static readonly int Concede = 17;
        public static readonly int FocusHand = 18;
        public static readonly int FocusPermanent = 19;
        public static readonly int FocusHistory = 20;

        /*
        Mulligan:
            - id 通常は自分
            - activation 選択したカードのobjectIdList; arrayof(uint16)
        Spell:
            - id カードのobjectId
            - activation 対象者 null or opp or yours
            - activation2 対象ユニット ユニットのexecuteTargetId
            - activation3 対象のカテゴリ
        Attack:
            - id 攻撃するユニットのexecuteTargetId
            - activation 攻撃先のカテゴリー opp or yours
            - activation2 攻撃先のユニットのexecuteTargetId (防御地点の場合はexecuteTargetId ユニットがいなければnull)
            - activation3 null
        ChampionAbility:
            - id 通常は自分
            - activation null
            - activation2 null
            - activation3 null
        ActivatedAbility:
            - id 誰が使用するか(ユニットのexecuteTargetId)
            - activation に発動するアクティベートのindex使うと思われる
            - activation２ targetId
            - activation3 targetのカテゴリ
        TurnEnd:
            - id 通常は自分
            - activation null
            - activation2 null
            - activation3 null
        Discard:
            - activation2 cardのobjectId
        AbilityTarget:
        Concede:
            - activation id
        */
    }
}
