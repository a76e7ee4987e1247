/*
 * Connects to Google Play Games to unlock achievements. The inspector flag _isEnabled gates every
 * call: Start authenticates only when it is set, and a failed sign-in clears it, so later
 * achievement calls return early. UnlockAchievement reports full progress to the platform. On
 * success it asks the game server to record the same id through UpdateAchievementService.
 * ClearQuestList does this for each cleared quest's performanceId. Server errors are only logged.
 */
using UnityEngine;
using Zallezo;
using ProtocolService = Zallezo.ProtocolService;



public class PlatformServiceManager : MonoBehaviourSingleton<PlatformServiceManager> {

    [SerializeField]
    bool _isEnabled;

    bool isEnabled { get { return _isEnabled; } }

    public override void Start() {

        if ( isEnabled ) {
            AuthenticatePlatform();
        }
    }

    public void AuthenticatePlatform()
    {
        Debug.Log("AuthenticatePlatform START");

        string servicename = "PlayGames";

        // Activate runs before the flag check, so calling AuthenticatePlatform directly activates
        // Play Games even when disabled, but skips sign-in.
        GooglePlayGames.PlayGamesPlatform.Activate();

        if ( isEnabled == false ) {
            return;
        }

        // The callback is asynchronous; until it runs, isEnabled is still true, so achievement
        // reports can be sent before sign-in finishes.
        Social.localUser.Authenticate( ( bool success ) => 
        {
            if(success)
            {
                // 認証成功時の処理を書く
                Debug.Log(servicename + " Authenticate Success");
            }
            else
            {
                Debug.Log(servicename + " Authenticate Failed");
                _isEnabled = false;
            }
        });
    }

    public void UnlockAchievement(string achievementId)
    {
        if ( isEnabled == false ) {
            return;
        }

        // 100%達成＝アンロック
        Social.ReportProgress( achievementId, 100.0, ( bool success ) =>
        {
            if(success)
            {
                // 実績アンロック時の処理
                Debug.Log("Achievement: " + achievementId + " Success" );
                // The server is notified only after the platform accepted the unlock, so a failed
                // report leaves both sides unchanged.
                RequestUpdateAchievement(achievementId);
            }
            else
            {
                Debug.Log("Achievement: " + achievementId + " Failed");
            }
        });
    }

    public void ClearQuestList(QuestInfo[] clearQuestList){
        // A null list is ignored; an empty one unlocks nothing.
        if(clearQuestList == null){
            return;
        }

        if ( isEnabled == false ) {
            return;
        }

        foreach(QuestInfo info in clearQuestList){
            UnlockAchievement(info.performanceId);
        }
    
    }

    #region Request

    void RequestUpdateAchievement(string achievementId){
        ProtocolService.UpdateAchievementService service = new ProtocolService.UpdateAchievementService();
        service.request.performanceId = achievementId;
        // Only the error callback is attached, so a successful response has no handler here.
        service.onReceiveResponseError += OnReceiveResponseError;
        ProtocolManager.Request( service );
    }

    #endregion Request

    #region Response

    void OnReceiveResponseError( ProtocolService.ProtocolServiceBase service ) {
        Debug.LogError( "OnReceiveResponseError" );
    }

    #endregion Response
}
