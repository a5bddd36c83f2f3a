/*
 * Entry screen for the dragon nest mode. Its buttons send notifications that open the nest list,
 * the ranking or the creation popup, and another button opens a rules popup. Awake queues the
 * first dragon tutorial page once. Closing the screen destroys the nest background UI and resumes
 * the tutorial if it was on one of the dragon pages.
 */
using FrameWork;
using UnityEngine;

public class UIDragonNestEntry : UIPopView
{
    /// <summary>
    /// 召唤龙按钮
    /// </summary>
    [NguiBufField(0)]
    Transform m_tfCallDragon;

    /// <summary>
    /// 进入龙穴
    /// </summary>
    [NguiBufField(1)]
    Transform m_tfEnterNest;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    [NguiBufField(2)]
    Transform m_tfClose;

    /// <summary>
    /// 排行按钮
    /// </summary>
    [NguiBufField(3)]
    Transform m_tfRank;

    /// <summary>
    /// 规则说明
    /// </summary>
    [NguiBufField(4)]
    Transform m_tfRuleBtn;
    GuideMgr m_guideMgr;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, this.gameObject);
        m_guideMgr = Singleton<GuideMgr>.Instance();

        Utils.OnClick(m_tfClose, go => { OnBackEvent(this); }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_tfEnterNest, go => { Utils.Notify(UIGameMsgType.UINotify_Switch_DragonNestList, true); }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_tfCallDragon, OnCreateNest, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_tfRank, go => { Utils.Notify(UIGameMsgType.UINotify_Switch_DragonNestRank, true); }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_tfRuleBtn, go =>
        {
            Singleton<UIPopsMgr>.Instance().ShowDragonRuleDescribe(string.Empty, "TEXT_NEST_RULE_1");
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        // Clearing IsFirstDragon before queueing Dragon_17 means later Awake calls skip this
        // block.
        if (m_guideMgr.NeedNewGuide && m_guideMgr.IsFirstDragon)
        {
            m_guideMgr.IsFirstDragon = false;
            m_guideMgr.SetGuideStatus();
            m_guideMgr.AddQuery(GuidePage.Dragon_17);

        }
    }

    protected override void OnBackEvent(object obj)
    {
        base.OnBackEvent(obj);
        // The background UI is destroyed after the base back handling.
        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIDRAGONNESTBG);

        // 退出召唤龙穴界面，继续显示新手引导
        if (m_guideMgr.m_curGuidePage == GuidePage.Dragon_17 ||
            m_guideMgr.m_curGuidePage == GuidePage.Dragon_18||
            m_guideMgr.m_curGuidePage == GuidePage.Dragon_19)
        {
            m_guideMgr.CheckQuery();
            Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide, null);
        }
    }
    /// <summary>
    /// 创建Obj
    /// </summary>
    /// <param name="obj"></param>
    void OnCreateNest(UnityEngine.Object obj)
    {
        // Nothing happens if the room limit check fails.
        if (Singleton<RoomMgr>.Instance().CheckRoomLimits(FrameWork.GameType.DragonNest_Room))
        {
            Singleton<DragonNestMgr>.Instance().GetSelfCreateNest((isExit,selfNestInfo) =>
            {
                var num = Singleton<Bag>.Instance().GetItemNum(4207);
                // Creation opens if the bag holds at least seven of item 4207, or if the player
                // already has a nest, which the creation popup then simply shows; otherwise a
                // one-button notice appears.
                if (num >= 7 || isExit)
                {
                    Utils.Notify(UIGameMsgType.UINotify_Switch_DragonNestCreate, true);
                }
                else
                {
                    PopObj popObj = new PopObj();
                    popObj.Type = PopType.Button1PopView;
                    popObj.TitleKey = "TEXT_NEST_POP_1";
                    popObj.TextKey = "TEXT_NEST_POP_2";
                    Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
                }
            });
        }
        
    }
}
