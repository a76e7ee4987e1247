/*
 * Receives push-notification callbacks: a non-empty message is shown with DialogBelt, and a launch
 * from a notification is recorded as a GrowthPush event.
 */
using UnityEngine;
using Zallezo;

public class NotificationCenter : MonoBehaviour {

    void Start() {

    }

    void Update() {

    }

    public void OnReceiveMessage(string message)
    {
        //プッシュ通知の受信通知を受け取る
        Debug.Log("on receive message");

        // Null or empty messages return before GrowthPush.ResetNtf, so nothing is shown and
        // nothing is reset.
        if(string.IsNullOrEmpty(message))
        {
            return;
        }

        string body = string.Empty;

        body = message;

        DialogBelt.Create(body);

        GrowthPush.ResetNtf();
    }

    public void OnDidLaunch(string message)
    {
        Debug.Log("message " + message);
        //通知センターから通知をタップ
        GrowthPushManager.SetEvent("OnTap Notifications");
        
    }
}
