/*
 * Tracks which tutorial guides the player has already seen, syncs those flags with the server as
 * one JSON object, and plays guide pages one at a time from a queue. GetGuideStatus fetches the
 * saved object into GuideStatusJs, and JsonAnalyStatus copies it into the bool fields.
 * SetGuideStatus writes the fields back into that same object and sends it. AddQuery and
 * CheckQuery share IsPlay and m_curGuidePage, so a page queued while another is showing waits its
 * turn. On logout the saved object, the queue and IsPlay are reset, but the bool flags keep their
 * values.
 */
using UnityEngine;
using System.Collections;
using FrameWork;
using SimpleJson;
using System.Collections.Generic;

public class GuideMgr:Singleton<GuideMgr>
{
    //IsFishGuiding
    public bool IsFishGuiding = false;
    
    //玩家子弹是否引导过
    public bool IsFirstPlayer = false;
    //玩家暴击功能是否引导过
    public bool IsFirstBaoji = false;
    //玩家子弹册道具是否引导过
    public bool IsFirstFishProp = false;
    //玩家子弹册卡片是否引导过
    public bool IsFirstFishCard = false;
    //第一次进入工会
    public bool IsFirstGuild = false;
    /// <summary>
    /// IsFirstMatch and IsFirstDragon start true, and JsonAnalyStatus only re-reads them while they
    /// are still true, so once either turns false it stays false for the life of this instance.
    /// </summary>
    public bool IsFirstMatch = true;
    //玩家龙卷风是否引导过
    public bool IsFirstDragon = true;
    //玩家核弹头是否引导过
    public bool IsFirstNuclearWar = true;
    //玩家好友推荐是否引导过
    public bool IsFirstFriendRec = false;
    //玩家炸弹鱼支持时间
    public int BombFishTime = 60; 
    //玩家狂暴鱼支持时间
    public int AngryFishTime = 120;
    //玩家boss鱼支持时间
    public int PlayBossFishTime = 120;

    
    //炸弹鱼真实时间
    public int DelayFishGuideTime = 60;

    public bool IsFirstGuideBomb = false;
    public bool IsFirstGuideAngry = false;
    //第一次进入剧情副本
    public bool IsFirstGuideJuqing = false;
    //继续滚动
    public bool IsFirstPaomadeng = false;
    /// <summary>
    /// Sent to the server as its own key, and read back with false passed as the default instead of
    /// true.
    /// </summary>
    public bool NeedNewGuide = false;
    public GuidePage m_curGuidePage = GuidePage.None;
    /// <summary>
    /// Pending guide pages in arrival order; each CheckQuery call takes one from the front.
    /// </summary>
    public Queue<GuidePage> GuideQuery = new Queue<GuidePage>();
    /// <summary>
    /// True from the first AddQuery until CheckQuery finds the queue empty; while it is true, new
    /// pages only join the queue.
    /// </summary>
    public bool IsPlay = false;
    /// <summary>
    /// The object sent to and received from the server; SetGuideStatus writes into it, so keys it
    /// already holds are sent again.
    /// </summary>
    public JsonObject GuideStatusJs = new JsonObject();
    public GuideMgr()
    {
        GuideQuery = new Queue<GuidePage>();
        IsPlay = false;
        m_curGuidePage = GuidePage.None;
        GuideStatusJs = new JsonObject();
        IsFishGuiding = false;
        // Logout clears the server snapshot, the pending pages and the playing flag;
        // m_curGuidePage and the bool flags are not touched here.
        GameMgr.Instance().AddIntoLogoutDelegate(() =>
            {
                GuideStatusJs = new JsonObject();
                GuideQuery = new Queue<GuidePage>();
                IsPlay = false;
            });
    }
    
    /// <summary>
    /// Sets the flags so these guides show again and NeedNewGuide is on, then saves at once through
    /// SetGuideStatus.
    /// </summary>
    public void ClearGuide()
    {
        IsFirstPlayer = false;
        IsFirstGuideBomb = true;
        IsFirstGuideAngry = true;
        IsFirstGuideJuqing = true;
        NeedNewGuide = true;
        SetGuideStatus();
    }
    public void AddQuery(GuidePage page)
    {
        GuideQuery.Enqueue(page);
        if (!IsPlay)
        {
            IsPlay = true;
            // Auto-fire is switched off only while a game is running, before the first page is
            // shown.
            if (GameMgr.Instance().IsPlaying)
            {
                GameMgr.Instance().Notify(UIGameMsgType.UINotify_AutoFire, false);
            }            
            CheckQuery();
        }
    }

    /// <summary>
    /// Moves to the next page or ends the run. Pages 29, 30 and 31 are dequeued without any
    /// notification. GetHuafei_50 sends only its own switch message. FishCard_9 opens the bomb
    /// select with 3 before the usual guide switch.
    /// </summary>
    public void CheckQuery()
    {
        if (GuideQuery.Count > 0)
        {
            m_curGuidePage = GuideQuery.Dequeue();
            if (m_curGuidePage == GuidePage.GetHuafei_50)
                Utils.Notify(UIGameMsgType.UINotify_Switch_FifHuaJuan, true);
            else if (m_curGuidePage == GuidePage.FishCard_9)
            {
                Utils.Notify(UIGameMsgType.UINotify_Open_BombSelect, 3);
                Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide, Vector3.zero);
            }
            else if (m_curGuidePage != GuidePage.FishBomb_29 && m_curGuidePage != GuidePage.FishAngry_30 && m_curGuidePage != GuidePage.FishJuqing_31)
            {
                Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide, Vector3.zero);
            }
        }
        else
        {
            // With the queue empty, the run ends and the next AddQuery starts a new one.
            IsPlay = false; 
            m_curGuidePage = GuidePage.None;
        }
    }


    /// <summary>
    /// Reads every value from GuideStatusJs, not from the js argument, so GuideStatusJs must be set
    /// first, as GetGuideStatus does just before calling this.
    /// </summary>
    public void JsonAnalyStatus(JsonObject js)
    {
        IsFirstPlayer = Utils.GetBool(GuideStatusJs, "IsFirstPlayer", true);
        IsFirstBaoji = Utils.GetBool(GuideStatusJs, "IsFirstBaoji", true);
        IsFirstFishProp = Utils.GetBool(GuideStatusJs, "IsFirstFishProp", true);
        IsFirstFishCard = Utils.GetBool(GuideStatusJs, "IsFirstFishCard", true);
        IsFirstGuild = Utils.GetBool(GuideStatusJs, "IsFirstGuild", true);
        if (IsFirstDragon)
            IsFirstDragon = Utils.GetBool(GuideStatusJs, "IsFirstDragon", true);
        IsFirstNuclearWar = Utils.GetBool(GuideStatusJs, "IsFirstNuclearWar", true);
        IsFirstFriendRec = Utils.GetBool(GuideStatusJs, "IsFirstFriendRec", true);
        IsFirstGuideBomb = Utils.GetBool(GuideStatusJs, "IsFirstGuideBomb", true);
        IsFirstGuideAngry = Utils.GetBool(GuideStatusJs, "IsFirstGuideAngry", true);
        IsFirstGuideJuqing = Utils.GetBool(GuideStatusJs, "IsFirstGuideJuqing", true);
        IsFirstPaomadeng = Utils.GetBool(GuideStatusJs, "IsFirstPaomadeng", true);
        NeedNewGuide = Utils.GetBool(GuideStatusJs, "NeedNewGuide", false);
        if (IsFirstMatch)
            IsFirstMatch = Utils.GetBool(GuideStatusJs, "IsFirstMatch", true);
    }

    public void CallFish(FishType fishId)
    {
        // The request is sent only when the fish type exists in the fish template table. The
        // response is ignored.
        if (TemplateMgr<FishTemplateMgr, FishTemplate>.Dic.CheckID((int)fishId))
        {
            JsonObject js = new JsonObject();
            js["tableID"] = GameMgr.Instance().TableId;
            js["roomID"] = GameMgr.Instance().RoomId;
            js["fishType"] = (int)fishId;
            Net.Instance().Request("gameFrame.gmHandler.callFishByType", js, null, false);
        }
    }

    public void GetGuideStatus()
    {
        Net.Instance().Request(RequestPro.GetGuideStatus, new JsonObject(), js =>
          {
              NGUIDebug.Log("GetSelfGuide " + js);
              // Missing result is read as -1. Only 0 goes on to parse "data", and a null data
              // object leaves the current flags unchanged.
              int result = Utils.GetInt(js, "result", -1);
              if (result == 0)
              {
                  JsonObject json = Utils.GetJson(js, "data");
                  if (json != null)
                  {
                      GuideStatusJs = Utils.GetJson(json, "GuideStatus");
                      JsonAnalyStatus(Utils.GetJson(json, "GuideStatus"));
                  }
              }
          });
    }

    /// <summary>
    /// Copies each flag into GuideStatusJs, wraps it under the "GuideStatus" key, and sends it. The
    /// reply is not checked, so the local flags stay as set even if the save fails.
    /// </summary>
    public void SetGuideStatus()
    {
        JsonObject js = new JsonObject();
        GuideStatusJs["IsFirstPlayer"] = IsFirstPlayer;
        GuideStatusJs["IsFirstBaoji"] = IsFirstBaoji;
        GuideStatusJs["IsFirstFishCard"] = IsFirstFishCard;
        GuideStatusJs["IsFirstGuild"] = IsFirstGuild;
        GuideStatusJs["IsFirstDragon"] = IsFirstDragon;
        GuideStatusJs["IsFirstNuclearWar"] = IsFirstNuclearWar;
        GuideStatusJs["IsFirstFishProp"] = IsFirstFishProp;
        GuideStatusJs["IsFirstFriendRec"] = IsFirstFriendRec;
        GuideStatusJs["IsFirstGuideBomb"] = IsFirstGuideBomb;
        GuideStatusJs["IsFirstGuideAngry"] = IsFirstGuideAngry;
        GuideStatusJs["IsFirstGuideJuqing"] = IsFirstGuideJuqing;
        GuideStatusJs["IsFirstPaomadeng"] = IsFirstPaomadeng;
        GuideStatusJs["NeedNewGuide"] = NeedNewGuide;
        GuideStatusJs["IsFirstMatch"] = IsFirstMatch;
        js.Add("GuideStatus", GuideStatusJs);
        Net.Instance().Request(RequestPro.SetGuideStatus, js, js0 =>
        {
        });
    }
}
