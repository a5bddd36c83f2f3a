/*
 * Keeps per-session achievement title state and shows achievement broadcast pops one at a time
 * from a queue. AddQuery enqueues an entry and calls CheckQuery only when nothing is showing. Each
 * later CheckQuery shows the next entry, and only a call on an empty queue clears IsPlay. A logout
 * delegate registered in the constructor replaces every collection and resets both flags.
 */
using UnityEngine;
using System.Collections;
using FrameWork;
using SimpleJson;
using System.Collections.Generic;


public class TitleOnlineQueryMgr : Singleton<TitleOnlineQueryMgr>
{

    /// <summary>        
    /// 第一个是成就1，2个都是成就2        
    /// </summary>        
    public Queue<JsonObject> AchieveTitleQuery = new Queue<JsonObject>(); // 成就系统任务        
    public Dictionary<int, bool> SBDTitleSatus = new Dictionary<int, bool>() { { 1, false }, { 2, false } };  // 是否已经弹出当前服务器的“武林盟主”和“富甲天下”称号  <achievementID,是否弹出>    
    public JsonArray SBDAchie = new JsonArray();
    bool IsPlay = false;
    Dictionary<int, JsonArray> CurSBDAchieve = new Dictionary<int, JsonArray>();

    public bool PauseCheckSelf = false; //是否暂停自己的判断

    public TitleOnlineQueryMgr()
    {
        //添加一个在退出登陆时调用的函数
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(() =>
        {
            CurSBDAchieve = new Dictionary<int, JsonArray>();
            SBDTitleSatus = new Dictionary<int, bool>() { { 1, false }, { 2, false } };
            SBDAchie = new JsonArray();
            AchieveTitleQuery = new Queue<JsonObject>();
            PauseCheckSelf = false;
            IsPlay = false;
        });
    }

    public void CheckSBDTitleSatus()
    {
        if (Singleton<GameMgr>.Instance().Self != null)
        {
            if (!PauseCheckSelf)
            {
                if (CurSBDAchieve.ContainsKey(Singleton<GameMgr>.Instance().Self.Uid))
                {

                    // Set first, so this check runs once per session until the logout reset clears
                    // it.
                    PauseCheckSelf = true;
                    SBDAchie = CurSBDAchieve[Singleton<GameMgr>.Instance().Self.Uid];
                    // A two-element array marks both titles; otherwise the first element picks
                    // one. Example: [2] sets SBDTitleSatus[1] to false and SBDTitleSatus[2] to
                    // true.
                    SBDTitleSatus[1] = SBDAchie.Count == 2 || Utils.TryParseInt(SBDAchie[0]) == 1;
                    SBDTitleSatus[2] = SBDAchie.Count == 2 || Utils.TryParseInt(SBDAchie[0]) == 2;
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_RefreshSBDAchieveBroadCastPop, null);
                }
            }
        }

    }

    /// <summary>    
    /// 成就    
    /// </summary>    
    public void AddQuery(JsonObject json)
    {
        AchieveTitleQuery.Enqueue(json);

        if (!IsPlay)
        {
            IsPlay = true;
            CheckQuery();
        }
    }

    public void CheckQuery()
    {
        if (AchieveTitleQuery.Count > 0)
        {
            JsonObject obj = AchieveTitleQuery.Dequeue();
            // An entry without achievementID is dropped without a pop, and IsPlay stays set.
            if (obj.ContainsKey("achievementID"))
            {
                Singleton<UIPopsMgr>.Instance().CreateAchieveBroadCastPop(obj);

            }
        }
        else
        {
            IsPlay = false;
        }
    }

}
