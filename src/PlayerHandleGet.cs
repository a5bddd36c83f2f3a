/*
 * Reports a player action to the Android side as JSON through SDKManager; nothing is sent in test
 * or QA mode, or unless the game has its own reporting and VersionSwitch's GetHandle is set.
 */
using SimpleJson;


public class PlayerHandleGet : MonoSingleton<PlayerHandleGet>
{

    public void UpLoad(EN_PLAYER_HANDLE_TYPE type, string keyWord)
    {
        if (MonoSingleton<SDKManager>.Instance().IsTest || MonoSingleton<SDKManager>.Instance().IsQA)
        {
            return;
        }
        if (MonoSingleton<SDKManager>.Instance().GAME_HAS_OWN_REPORT && Singleton<VersionSwitch>.Instance().GetHandle)
        {
            JsonObject js = new JsonObject();
            js["type"] = type.ToString();
            // Falls back to 1000 as the uid when no Self player exists yet.
            js["uid"] = Singleton<GameMgr>.Instance().Self==null?1000: Singleton<GameMgr>.Instance().Self.Uid;
            js["data"] = keyWord;
            js["curscene"] = Singleton<GameMgr>.Instance().CurScene.ToString();
            MonoSingleton<SDKManager>.Instance().CallAndroid("doReporterSend", js.ToString());
        }
        
    }

    
}
