namespace Zallezo
{
    /// <summary>
    /// Shared header fields in every response. result and status are cast to ProtocolResultCode and
    /// ProtocolStatusCode by ProtocolManager.
    /// </summary>
    public class ProtocolResponse
    {
    	public int result; // 通信処理結果
    	public int status; // 処理結果
    	public int date; // サーバー日時(UNIX)
    	public string session; // セッションID
    	public int userId; // ユーザーID 存在しない場合は0
    	public int maintenanceFlag; // 次回メンテ情報 1=メンテ1時間前 2=メンテ10分前 3=メンテ開始
        public int masterVersion; // マスターバージョン
        public string examServerHost; //bo2検証鯖のホスト名
        public int examServerPort; //bo2検証鯖のポート
    }
}
