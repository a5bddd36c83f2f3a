/*
 * Schedules local Android notifications at startup: NotificationMgr supplies one-off and repeating
 * times with matching messages, and each time still in the future is sent to the Android side as a
 * JSON request through SDKManager.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

public class AndroidPushNotification : MonoSingleton<AndroidPushNotification>
{
    
    void Awake()
    {
        DontDestroyOnLoad(this);
        StartAndroidNotificator();
    }

    void StartAndroidNotificator()
    {
        List<string> Messages = new List<string>();
        // Messages is filled by ref in step with the returned times, so Messages[i] is the text
        // for dateTimes[i].
        List<DateTime> dateTimes = NotificationMgr.Instance().CaculateOnceTime(ref Messages);
        // The id runs on across both loops and advances only for sent entries, so three one-off
        // times with one already past get ids 0 and 1, and the repeating ones start at 2.
        int indentify = 0;
        for (int i = 0; i < dateTimes.Count; ++i )
        {
            // Seconds from now, truncated toward zero, so 90.7 seconds becomes 90; times already
            // passed give zero or less and are skipped.
            int delayed =(int)(dateTimes[i]-DateTime.Now).TotalSeconds;
            if (delayed > 0)
            {
                JsonObject json = new JsonObject();
                
                json["id"] = indentify++;
                json["title"] = SDKManager.Instance().GAME_NAME;
                json["content"] = Messages[i];
                json["delayed"] = delayed;
                SDKManager.Instance().CallAndroid("doNotiferSend", json.ToString());
            }
            
        }

        Messages.Clear();
        dateTimes = NotificationMgr.Instance().CaculateLoopTime(ref Messages);
        for (int i = 0; i < dateTimes.Count; ++i)
        {
            int delayed = (int)(dateTimes[i] - DateTime.Now).TotalSeconds;
            if (delayed > 0)
            {
                JsonObject json = new JsonObject();

                json["id"] = indentify++;
                json["title"] = SDKManager.Instance().GAME_NAME;
                json["content"] = Messages[i];
                json["delayed"] = delayed;
                SDKManager.Instance().CallAndroid("doNotiferSend", json.ToString());
            }

        }
    }


}
