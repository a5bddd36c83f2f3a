/*
 * Holds grand prix room state: rank, top score, champion, remaining time, challenge count, award
 * and over flag. The setters of RoomRank, RoomTopScore and CurRoomLeftTime notify the UI through
 * GameMgr, while the other properties only store values.
 */
using UnityEngine;
using FrameWork;

public class GrandPrixMgr :Singleton<GrandPrixMgr>
{
    int m_roomRank;
    int m_roomTopScore;
    int m_roomLeftTime;
    int m_chips;
    int m_championScore;
    string m_championName;
    int m_challengeNum;
    SimpleJson.JsonObject m_award;
    bool m_isover;
    /// <summary>
    /// Writes the backing fields directly, so one rank notification is sent for all four values
    /// instead of one per setter.
    /// </summary>
    public void InitRank(int championScore, string championName, int roomRank, int topScore)
    {
        m_championScore = championScore;
        m_championName = championName;
        m_roomRank = roomRank;
        m_roomTopScore = topScore;
        GameMgr.Instance().Notify(UIGameMsgType.UINotify_Change_Rank, null);
    }

    public SimpleJson.JsonObject Award
    {
        get { return m_award; }
        set { m_award = value; }
    }
    public int ChallengeNum
    {
        get { return m_challengeNum; }
        set
        {
            m_challengeNum = value;
        }
    }
    public string ChampionName
    {
        get { return m_championName; }
        set { m_championName = value; }
    }
    public bool IsOver
    {
        get { return m_isover; }
        set { m_isover = value; }
    }
    public int ChampionScore
    {
        get { return m_championScore; }
        set { m_championScore = value; }
    }
    public int CurRoomLeftTime
    {
        get { return m_roomLeftTime; }
        set
        {
            m_roomLeftTime = value;
            // Every assignment creates the GRANDPRXIX clock from the new value, read back through
            // the singleton, before the time notification.
            Clock.CreateClock(EN_CLOCK_TYPE.GRANDPRXIX, GrandPrixMgr.Instance().CurRoomLeftTime);
            GameMgr.Instance().Notify(UIGameMsgType.UINotify_Init_Time, null);
        }
    }
    public int RoomRank
    {
        get { return m_roomRank; }
        set
        {
            m_roomRank = value;
            GameMgr.Instance().Notify(UIGameMsgType.UINotify_Change_Rank, null);
        }
    }
    public int RoomTopScore
    {
        get { return m_roomTopScore; }
        set
        {
            m_roomTopScore = value;
            GameMgr.Instance().Notify(UIGameMsgType.UINotify_Change_Rank, null);
        }
    }
}
