/*
 * Holds the current boss-room state in one shared singleton: the alive flag, award, rank, score,
 * part number, time left and boss id.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class BossRoomMgr : Singleton<BossRoomMgr>
{
    private bool m_isBossAlive;  //boss是否活着
    private int m_bossRoomAward;
    private int m_bossRoomRank;
    private int m_bossRoomScore;
    private int m_partNum;//Boss部分编号
    private int m_bossLeftTime;//boss战剩余时间
    private int m_bossId;  
    public BossRoomMgr()
    {
        // On logout only the alive flag and the award are reset; rank, score, time left, part
        // number and boss id keep their values.
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(delegate { IsBossAlive = false; BossRoomAward = 0; });
    }

    public int PartNum
    {
        get { return m_partNum; }
        set { m_partNum = value; }
    }

    public int CurBossId
    {
        get { return m_bossId; }
        // Every assignment broadcasts UINotify_Init_BossMsg, even when the id is unchanged.
        set { m_bossId = value; Utils.Notify(UIGameMsgType.UINotify_Init_BossMsg, null); }
    }

    public int BossRoomAward
    {
        get { return m_bossRoomAward; }
        set { m_bossRoomAward = value; }
    }
    public int BossRoomRank
    {
        get { return m_bossRoomRank; }
        set { m_bossRoomRank = value; }
    }
    public int BossRoomScore
    {
        get { return m_bossRoomScore; }
        set { m_bossRoomScore = value; }
    }

    public int BossRoomTime
    {
        get { return m_bossLeftTime; }
        // Every assignment, even with an unchanged value, starts a BOSSROOM clock with the new
        // value and raises UINotify_Init_Time.
        set
        {
            m_bossLeftTime = value;
            Clock.CreateClock(EN_CLOCK_TYPE.BOSSROOM, m_bossLeftTime, null);
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Init_Time, null);
        }
    }

    public bool IsBossAlive
    {
        get { return m_isBossAlive; }
        set { m_isBossAlive = value; }
    }

    public bool isCreating { get; internal set; }
}
