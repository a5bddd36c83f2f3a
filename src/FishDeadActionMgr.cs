/*
 * Stores per-action data from the server, keyed by EN_FISH_DEAD_ACTION, and drives the late-action
 * request. Refresh empties the store and, for each entry in the "actions" array equal to
 * PLAY_ACTION_1001, requests that action's data with type 1. When the reply arrives it opens the
 * UIPrecious view with the returned info and posts the auto-fire notification with false.
 * GetActionResult sends the same request with type 2 and no reply handler. The constructor
 * registers DeleteAll on logout, so stored actions do not carry over into the next session.
 */
using UnityEngine;
using FrameWork;
using SimpleJson;

public class FishDeadActionMgr : GameData<FishDeadActionMgr, EN_FISH_DEAD_ACTION, SimpleJson.JsonObject>
{
	public FishDeadActionMgr()
	{
		// Registered once per instance, so every logout empties the store.
		Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(() => { DeleteAll();});
	}

	public override void Refresh(JsonObject js)
	{
		DeleteAll();
		Utils.GetArray(js, "actions").ForEach(a => 
		{
			// Entries with any other id are skipped, so they are neither requested nor stored.
			if(Utils.TryParseInt(a) == (int)EN_FISH_DEAD_ACTION.PLAY_ACTION_1001)//如果数据库里存的特殊动画刷新只播放这一个
			{
				GetActionData((EN_FISH_DEAD_ACTION)Utils.TryParseInt(a), json => 
				{
					MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPRECIOUS).GetComponent<UIPrecious>().Init(json);
                    Utils.Notify(FrameWork.UIGameMsgType.UINotify_AutoFire, false);
				});
			}
		});
	}
			
	public void GetActionData(EN_FISH_DEAD_ACTION type,System.Action<JsonObject> cb)//1播放具体动画，2播放结束
	{
		JsonObject root = new JsonObject();
		root["actionId"] = (int)type;
		root["type"] = 1;
		root["roomID"] = Singleton<GameMgr>.Instance().RoomId;
		root["tableID"] = Singleton<GameMgr>.Instance().TableId;
		root["chairID"] = Singleton<GameMgr>.Instance().Self.ChairId;
		MonoSingleton<Net>.Instance().Request(RequestPro.dealLateAction, root, js =>
		{
			switch (Utils.GetInt(js, "code", -1))
			{
				// The stored key comes from the reply's actionId, not from the requested type; a
				// reply without actionId is stored under -1.
				case 0:
					Add((EN_FISH_DEAD_ACTION)Utils.GetInt(js, "actionId", -1), Utils.GetJson(js, "info"));
                    if(cb != null)
                        cb(Utils.GetJson(js, "info"));
					break;
				// A non-zero or missing code (default -1) shows the data-error popup, stores
				// nothing and never calls cb.
				default:
					Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_DATA_ERROR");
					break;
			}
		}, false, true);
	}

    public void GetActionResult(EN_FISH_DEAD_ACTION type, System.Action<JsonObject> cb)//1播放具体动画，2播放结束
    {
        JsonObject root = new JsonObject();
        root["actionId"] = (int)type;
        root["type"] = 2;
        root["roomID"] = Singleton<GameMgr>.Instance().RoomId;
        root["tableID"] = Singleton<GameMgr>.Instance().TableId;
        root["chairID"] = Singleton<GameMgr>.Instance().Self.ChairId;
        // No callback is passed, so the reply to the type-2 request is not handled here.
        MonoSingleton<Net>.Instance().Request(RequestPro.dealLateAction, root, null,true,true);
    }
}
