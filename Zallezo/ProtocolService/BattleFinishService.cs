/*
 * Reports the battle named by battleId to api/BattleEnd/. On top of the common reply fields, the
 * reply carries the win flag, the earlier rating and refreshed user, champion and quest data.
 */
namespace Zallezo.ProtocolService
{
    /* 対戦終了通信 */
    public class BattleFinishService : ProtocolServiceBase
    {
        public override string url { get { return "api/BattleEnd/"; } }

        public class Request : ProtocolRequest
        {
            public string battleId; //戦闘ID
        }
        public class Response : ProtocolResponse
        {
            public int winFlag; /* 勝者フラグ 1:勝利	2:敗北 */
            public int beforeRating; /* 終了前のレーティング */
            public UserInfo userInfo; /* ゲーム内ユーザー情報 */
            public UserChampionInfo userChampionInfo; /* プレイヤーの経験値情報 */
            public QuestInfo[] clearQuestList; /* クリアしたクエスト情報 */
        }

        public Request request = new Request();
        public Response response = new Response();

        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>
        /// The setter stores the value only when it is this service's Response; any other type
        /// leaves response null.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response;} set { response = value as Response; } }
    }
}
