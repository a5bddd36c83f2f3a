/*
 * Shows the end-of-match results of a dragon nest: one row per player in a grid, plus a detail
 * panel for the local player with rank, score, awards and bullets. InitView drives it all: it
 * clears the row pool, builds a UIDragonNestCountItem for each entry, and fills the self panel
 * when an entry's Id matches the local Uid. It then starts a countdown and schedules the
 * owner-award banner. Countdown ticks arrive off the main thread and go through Loom to SetCD,
 * which updates the confirm label and quits the room at zero. Confirm, back and timeout all end in
 * the same StopTimer-then-QuitRoom path.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDragonNestCount : UIPopView
{
    [NguiBufField(0)]
    Transform m_tf;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    [NguiBufField(1)]
    Transform m_btnBack;

    /// <summary>
    /// 效验码Grid
    /// </summary>
    [NguiBufField(2)]
    UIGrid m_tfGrid;

    /// <summary>
    /// 确认按钮
    /// </summary>
    [NguiBufField(3)]
    Transform m_btnEnsure;

    /// <summary>
    /// 玩家排名Sp
    /// </summary>
    [NguiBufField(4)]
    Transform m_tfPlayerRank;
    /// <summary>
    /// 排名1
    /// </summary>
    [NguiBufField(5)]
    Transform m_tfRankTop1;
    /// <summary>
    /// 排名2
    /// </summary>
    [NguiBufField(6)]
    Transform m_tfRankTop2;
    /// <summary>
    /// 排名3
    /// </summary>
    [NguiBufField(7)]
    Transform m_tfRankTop3;
    /// <summary>
    /// 玩家排名
    /// </summary>
    [NguiBufField(8)]
    UILabel m_labRank;

    /// <summary>
    /// 玩家头像图片
    /// </summary>
    [NguiBufField(9)]
    UISprite m_spPlayerIcon;
    /// <summary>
    /// 玩家VIP图片
    /// </summary>
    [NguiBufField(11)]
    UISprite m_spVipIcon;
    /// <summary>
    /// 玩家名字
    /// </summary>
    [NguiBufField(14)]
    UILabel m_labPayerName;
    /// <summary>
    /// 玩家战绩
    /// </summary>
    [NguiBufField(15)]
    UILabel m_labBreaking;
    /// <summary>
    /// 玩家奖励UIGrid
    /// </summary>
    [NguiBufField(16)]
    UIGrid m_gridAward;
    /// <summary>
    /// 玩家奖励Sp
    /// </summary>
    [NguiBufField(18)]
    Transform m_tfAwardNone;
    /// <summary>
    /// 玩家子弹Sp
    /// </summary>
    [NguiBufField(19)]
    Transform m_tfBulletNone;
    /// <summary>
    /// 玩家子弹
    /// </summary>
    [NguiBufField(20)]
    UIGrid m_gridBullet;
    /// <summary>
    /// 子弹物品
    /// </summary>
    [NguiBufField(21)]
    Transform m_tfBullet;
    /// <summary>
    /// 子弹图片
    /// </summary>
    [NguiBufField(22)]
    UISprite m_spBulletIcon;
    /// <summary>
    /// 子弹数量
    /// </summary>
    [NguiBufField(23)]
    UILabel m_labBulletNum;
    /// <summary>
    /// 子弹物品
    /// </summary>
    [NguiBufField(24)]
    Transform m_tfBullet1;
    /// <summary>
    /// 子弹图片
    /// </summary>
    [NguiBufField(25)]
    UISprite m_spBullet1Icon;
    /// <summary>
    /// 子弹数量
    /// </summary>
    [NguiBufField(26)]
    UILabel m_labBullet1Num;

    /// <summary>
    /// 效验码项
    /// </summary>
    [NguiBufField(27)]
    Transform m_tfCountItem;
    /// <summary>
    /// 奖励物品
    /// </summary>
    [NguiBufField(28)]
    Transform m_tfAwardItem;

    /// <summary>
    /// 倒计时
    /// </summary>
    [NguiBufField(29)]
    UILabel m_labEnsure;

    /// <summary>
    /// 龙穴之王
    /// </summary>
    [NguiBufField(30)]
    UILabel m_labOwner;
    /// <summary>
    /// 龙穴之王
    /// </summary>
    [NguiBufField(31)]
    Transform m_tfOwner;

    /// <summary>
    /// Row pool cloned from m_tfCountItem; the two item pools both clone m_tfAwardItem, one for the
    /// self panel's awards and one for its bullets.
    /// </summary>
    Utils.SimplePool<UIDragonNestCountItem> m_pool;
    Utils.SimplePool<UIItemInfo> m_bulletAwardPool;
    Utils.SimplePool<UIItemInfo> m_awardPool;

    float m_timeClock;
    /// <summary>
    /// Seconds left before the results close themselves; SetCD decrements it before displaying, so
    /// the first tick shows 29.
    /// </summary>
    int m_cutDown = 30;

    void Awake()
    {
        // Binds the NguiBufField-tagged fields first, because the pools and click handlers below
        // read them.
        NguiBuf.Instance.DeSerilize(this, this.gameObject);
        m_pool            = new Utils.SimplePool<UIDragonNestCountItem>(this.m_tfCountItem);
        m_bulletAwardPool = new Utils.SimplePool<UIItemInfo>(this.m_tfAwardItem);
        m_awardPool       = new Utils.SimplePool<UIItemInfo>(this.m_tfAwardItem);

        Utils.OnClick(m_btnBack, OnClickBack, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnEnsure, OnClickEnsure, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void OnClickEnsure(GameObject go = null)
    {
        // Stops the countdown registered in InitView, then leaves the room; the timeout in SetCD
        // and the back path both land here.
        Singleton<TimeClock>.Instance().StopTimer(this);
        Singleton<GameMgr>.Instance().QuitRoom();
    }

    void OnClickBack(GameObject go)
    {
        Singleton<TimeClock>.Instance().StopTimer(this);
        OnBackEvent(go);
    }

    /// <summary>
    /// Back goes through OnClickEnsure, so dismissing the view also quits the room rather than only
    /// closing the popup.
    /// </summary>
    protected override void OnBackEvent(object obj)
    {
        OnClickEnsure();
        base.OnBackEvent(obj);
    }

    public void InitView(List<DragonNestCountInfo> list)
    {
        var selfInfo = Singleton<GameMgr>.Instance().Self;
        // Clears the rows from an earlier InitView call before rebuilding.
        m_pool.DestoryAll();
       
        for (int index = 0; index < list.Count; ++index)
        {
            // The local player's entry fills the detail panel and still gets a normal row below.
            if (list[index].Id == Singleton<GameMgr>.Instance().Self.Uid)
            {
                SetSelf(list[index]);
            }

            // Rows are named and keyed by their list index.
            var countItem = m_pool.Create(index.ToString(), m_tfGrid.transform, Vector3.zero, index.ToString());
            countItem.InitData(list[index]);
        }
        m_tfGrid.Reposition();
        // Timer callbacks come from a System.Timers thread, which is why they go through
        // CallInForeground before any NGUI widget is touched.
        Singleton<TimeClock>.Instance().AddTimer(this, new System.Timers.ElapsedEventHandler(CallInForeground), m_cutDown, true);
        Singleton<TimeClock>.Instance().StartTimer(this);
        // The owner banner is hidden now and revealed 0.22 s later by OwnerAwardActive; Invoke
        // finds that method by its name string, so renaming it breaks the call.
        Utils.SetActive(this.m_tfOwner,false);
        Invoke("OwnerAwardActive", 0.22f);
    }
    public void OwnerAwardActive()
    {
        List<Item> OwnerAward = new List<Item>();
        OwnerAward = Singleton<DragonNestMgr>.Instance().OwnerAward;
        string ownerAwardStr = string.Empty;
        // Adds one "name x amount " chunk per owner award, e.g. two items give "NameAx10 NameBx5 "
        // with a trailing space; an empty list leaves the label blank.
        for (int i = 0; i < OwnerAward.Count; i++)
        {
            ownerAwardStr = ownerAwardStr + FrameWork.TemplateMgr<ItemTemplateMgr,ItemTemplate>.Dic[OwnerAward[i].ItemTemplateId].Name + "x" + Utils.FormartGoldNum(OwnerAward[i].Num) + " ";
        }
        m_labOwner.text = ownerAwardStr;
        Utils.SetActive(this.m_tfOwner, true);
    }
    private void CallInForeground(System.Object sender, System.Timers.ElapsedEventArgs args)
    {
        // Runs on the timer thread; SetCD must run on Unity's main thread because it edits a
        // UILabel.
        Loom.CallInForeground(SetCD, null);
    }

    void SetCD(SimpleJson.JsonObject data)
    {
        m_cutDown--;
        m_labEnsure.text = string.Format(Localization.Get("TEXT_GRAGONCOUNT_BUTTON_CONFIRM"), m_cutDown);

        // At zero the view closes itself exactly as if confirm had been pressed.
        if (m_cutDown <= 0)
        {
            OnClickEnsure();
        }
    }

    void SetSelf(DragonNestCountInfo info)
    {
        // Ranks 1 to 3 show a medal and hide the number; e.g. rank 5 hides all three medals and
        // shows the label "5".
        Utils.SetActive(m_tfRankTop1, info.Rank == 1);
        Utils.SetActive(m_tfRankTop2, info.Rank == 2);
        Utils.SetActive(m_tfRankTop3, info.Rank == 3);

        m_labRank.text = info.Rank.ToString();
        Utils.SetActive(m_labRank, info.Rank > 3);
        // Title selects an achievement template whose FaceIcon goes in the VIP slot; without a
        // template that slot is hidden.
        var achieveTempate = FrameWork.TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[info.Title];
        if (achieveTempate != null)
        {
            m_spVipIcon.spriteName = achieveTempate.FaceIcon;
        }
        else
        {
            Utils.SetActive(m_spVipIcon, false);
        }
        // The portrait comes from the local player's own Icon, not from info.
        m_spPlayerIcon.spriteName = Utils.GetFaceId(Singleton<GameMgr>.Instance().Self.Icon);
        m_labPayerName.text = info.Name;

        m_labBreaking.text = info.Score.ToString();

        // The "none" placeholder and the award content are toggled on opposite conditions.
        Utils.SetActive(m_tfAwardNone, info.Award.Count <= 0);
        Utils.SetActive(m_tfAwardItem, info.Award.Count > 0);
        m_awardPool.DestoryAll();
        if (info.Award.Count > 0)
        {
            for (int i = 0; i < info.Award.Count; i++)
            {
                var itemInfo = m_awardPool.Create(i.ToString(), m_gridAward.transform, Vector3.zero, i.ToString());
                itemInfo.InitData(info.Award[i]);
            }

            m_gridAward.Reposition();
        }
        // The bullet placeholder shows only when the bullet list is empty.
        Utils.SetActive(m_tfBulletNone, info.Bullet.Count <= 0);

       
           
        if (info.Bullet.Count > 0)
        {
            for (int i = 0; i < info.Bullet.Count; ++i)
            {
                var itemInfo = m_bulletAwardPool.Create(i.ToString(), m_gridBullet.transform, Vector3.zero, i.ToString());
                itemInfo.InitData(info.Bullet[i]);
            }
            m_gridBullet.Reposition();
        }
    }
}
