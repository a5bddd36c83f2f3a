/*
 * Hides the main-screen red-packet entry when the server reports it closed, and otherwise asks
 * RedPacketForNewMgr to fetch mission data.
 */
using System;
using UnityEngine;

public class UIRedPacketOnMain : UIOpenHelper
{
    protected override void Onload()
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetRedPacketData, null,
    (obj) =>
    {
        // A non-zero or missing result leaves the entry unchanged and requests nothing.
        if (Utils.GetInt(obj, MessageKey.result, -1) == 0)
        {
            // Only isClosed equal to 1 hides it; a missing value (-1) falls through to the mission
            // request.
            if (Utils.GetInt(Utils.GetJson(obj, MessageKey.data), "isClosed", -1).Equals(1))
            {
                this.gameObject.SetActive(false);
            }else
                Singleton<RedPacketForNewMgr>.Instance().RequestMissionData();
        }
    }, true, true, string.Empty, null, 60);
    }
}
