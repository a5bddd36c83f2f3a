/*
 * Caches the broadcast record fetched from the server and filters live broadcast pushes during
 * fishing. GetBroadcastRecord fills BroadcastFirst and BroadcastRecoList, and logout replaces both
 * with empty objects rather than null. CheckPaomadeng decides which incoming pushes reach its
 * callback.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;
using FrameWork;

public class BroadcastRecordMgr : Singleton<BroadcastRecordMgr> {
    public List<int> ItemList1 = new List<int> { 1001, 1002 };
    public List<int> ItemList2 = new List<int> { 4021, 4022, 4014, 2001 };

    public BroadcastItem BroadcastFirst;
    /// <summary>
    /// Null until the first successful request, and an empty list after logout.
    /// </summary>
    public List<BroadcastItem> BroadcastRecoList;
    public BroadcastRecordMgr() {
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(Dologout);
    }

    private void Dologout() {
        BroadcastFirst = new BroadcastItem();
        BroadcastRecoList = new List<BroadcastItem>();
    }

    public void GetBroadcastRecord(Action<bool> action = null) {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetBroadcastRecord, new JsonObject(), (JsonObject js) => {
            GetBroadcastRecordInfo info = new GetBroadcastRecordInfo(js);
            // On a non-zero result the server message is shown in a popup and action is not called
            // at all, not even with false.
            if (info.result == 0) {
                BroadcastFirst = info.broadcastFirst;
                BroadcastRecoList = info.broadcastRecoList;
                if (action != null)
                    action(true);
            } else {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(info.message);
            }
        });
    }

    #region 公共数据
    public void CheckPaomadeng(JsonObject jo, Action<bool, BroadPopInfo> action) {
        if (Singleton<GameMgr>.Instance().CurScene == EN_SCENE_TYPE.FISHING) {
            BroadPopInfo info = BroadPopInfo.CreateFromJsonObject(Utils.GetInt(jo, "type", -1), Utils.GetJson(jo, "data"));
            // Only these four loop types, and only in the fishing scene, reach action. Any other
            // push returns without a callback.
            if (info.loopType == 200
                || info.loopType == 201
                || info.loopType == 202
                || info.loopType == 124
                ) {
                action(true, info);
            }
        }
    }
    #endregion
}
