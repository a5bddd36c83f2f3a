/*
 * Runs a leaderboard panel with five tabs. Three tabs are jackpot boards that show a pool total, a
 * countdown and last week's winner, and two are plain lists with last week's first place. A tab
 * click goes through GetRankValue, which asks RankMgr for the list; in the callback, GerRankValue
 * fills either the jackpot content or the plain content from RankMgr's Data, using pooled rows
 * that are cleared before each rebuild. m_centerButton records the shown tab and is shared by the
 * click guards, Update's countdown display and the pool refresh notification. Awake binds the UI
 * fields before building the pools, and OnEnable resets the tab so each opening reloads the first
 * board.
 */
using FrameWork;
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 排行榜界面
/// </summary>
public class Ranking : MonoBehaviour
{
    //排行榜数据
    Utils.SimplePool<RankingItemObj_CaiJin> m_pool_HasCanJin;//有彩金排行榜数据
    Utils.SimplePool<RankingItemObj> m_pool_NoCanJin;//无彩金排行榜数据
    Utils.SimplePool<Transform> m_rankAwardPool;//排行榜奖励
    Utils.SimplePool<RankDes> m_pool_RankDes;//排行榜描述

    //排行榜UI 数据
    [NguiBufField(0)]
    Transform m_RankConent_HasCanJin;
    [NguiBufField(1)]
    Transform m_RankConent_NoCanJin;
    [NguiBufField(2)]
    UIScrollView m_ScrollView_HasCanJin;
    [NguiBufField(3)]
    UIScrollView m_ScrollView_NoCanJin;
    [NguiBufField(4)]
    Transform m_Grid_HasCanJin;
    [NguiBufField(5)]
    Transform m_Grid_NoCanJin;
    [NguiBufField(6)]
    UILabel m_Title_HasCanJin;
    [NguiBufField(7)]
    UILabel m_Title_NoCanJin;
    [NguiBufField(8)]
    UIToggle m_Button1;
    [NguiBufField(9)]
    UIToggle m_Button2;
    [NguiBufField(10)]
    UIToggle m_Button3;
    [NguiBufField(11)]
    UIToggle m_Button4;
    [NguiBufField(12)]
    UIToggle m_Button5;

    //排行榜奖励显示数据
    [NguiBufField(13)]
    Transform m_rankAwardItem;
    //排行榜描述数据
    [NguiBufField(16)]
    Transform m_DesButton;
    //奢华三甲界面
    [NguiBufField(28, 17, 18)]
    UIRankTitleItem[] m_luxuryPanel;

    //数据
    [NguiBufField(19)]
    Transform m_singleRankItem;

    //Describe 上部
    [NguiBufField(20)]
    Transform m_Des;

    //Describe 上周自己奖金排行榜
    [NguiBufField(21)]
    Transform m_lastWeekSelfRank;

    /// <summary>
    /// 左上角TITLE
    /// </summary>
    [NguiBufField(22)]
    UILabel m_RankTitle;

    #region lastWeek
    //back
    [NguiBufField(23)]
    Transform m_cancel;

    //彩金排行榜
    [NguiBufField(24)]
    Transform m_canjinLabel;
    //时间
    [NguiBufField(25)]
    Transform m_Time;
    //彩金排行榜上周
    [NguiBufField(26)]
    Transform m_Last_Week_First_Has;
    //无彩金上周
    [NguiBufField(27)]
    Transform m_Last_Week_First_No;
    //上周第一头像
    [NguiBufField(29)]
    UISprite m_LastWeekPlayerIcon;
    //彩金排行榜标题
    [NguiBufField(30)]
    Transform m_CaiJinAward;
    //排行榜子项
    [NguiBufField(31)]
    Transform m_singleRankItem_CaiJin;
    //上周第一成就图片
    [NguiBufField(32)]
    UISprite m_LastWeekKuang;
    //NAME VIP
    [NguiBufField(33)]
    UILabel m_LastWeekVipLevel;
    [NguiBufField(34)]
    UILabel m_LastWeekName;
    //上周第一成就
    [NguiBufField(35)]
    UILabel m_LastWeekTitle;
    //上周获得彩金
    [NguiBufField(36)]
    UILabel m_LastWeekAward;
    //上周捕获金币
    [NguiBufField(37)]
    UILabel m_LastWeekNum;
    #endregion

    //离开时间
    int m_byjyCaiJinTime;//捕鱼精英
    /// <summary>
    /// Like the line above, these hold remaining seconds from the server's remainTime. Update
    /// counts all three down at once, not only the visible board.
    /// </summary>
    int m_jjdrCaiJinTime;//竞技达人
    int m_jndfCaiJinTime;//技能得分

    [NguiBufField(38)]
    Transform m_RankDes;

    [NguiBufField(39)]
    Transform m_RankDesGird;


    /// <summary>
    /// 成就图片
    /// </summary>
    [NguiBufField(40)]
    UISprite m_AchievePicture_hasCaiJin;
    /// <summary>
    /// 上周第一百分之几
    /// </summary>
    [NguiBufField(41)]
    UILabel m_LastWeekPrecent;
    /// <summary>
    /// 上周玩家头像
    /// </summary>
    [NguiBufField(42)]
    UISprite m_LastWeekPalyerIcon_NoCaiJin;
    /// <summary>
    /// 上周成就头像
    /// </summary>
    [NguiBufField(43)]
    UISprite m_LastWeekAchieveKuang_NoCaiJin;

    [NguiBufField(44)]
    UILabel m_NoChampion;

    [NguiBufField(45)]
    Transform m_Show;

    /// <summary>
    /// Values 1 to 5 stand for the five tab buttons in order, and 5 requests RANKBUTTON6. OnEnable
    /// sets 0 so the first tab's guard lets a fresh request through.
    /// </summary>
    int m_centerButton = 1;//默认切换到捕鱼精英榜

    /// <summary>
    /// 当前彩金总量
    /// </summary>
    ulong m_BYJY_caiJinZongLiang;
    /// <summary>
    /// Pool totals per jackpot board, set by GerRankValue and updated by RefreshCaiJinPool. Only
    /// the total for the visible tab is drawn.
    /// </summary>
    ulong m_JJDR_caiJinZongLiang;
    ulong m_JNDF_CaiJinZongLiang;
    /// <summary>
    /// For each board, the fraction of a second left before the next countdown step. It starts at 1
    /// and is set back to 1 after each step.
    /// </summary>
    float m_byjyPerSecond = 1;
    float m_jjdrPerSecond = 1;
    float m_jndfPerSecond = 1;

    /// <summary>
    /// 设置排行榜的名字
    /// </summary>
    /// <param name="s"></param>
    public void SetRankingName(string s)
    {
        m_RankTitle.text = s;
    }

    void Awake()
    {
        // The NguiBufField fields are read on the following lines, so they have to be bound before
        // anything else runs.
        NguiBuf.Instance.DeSerilize(this, this.gameObject);
        // Each pool clones the template transform it is given and later creates items by name,
        // parent and position.
        m_pool_HasCanJin = new Utils.SimplePool<RankingItemObj_CaiJin>(m_singleRankItem_CaiJin);
        m_pool_NoCanJin = new Utils.SimplePool<RankingItemObj>(m_singleRankItem);
        m_rankAwardPool = new Utils.SimplePool<Transform>(m_rankAwardItem);
        m_pool_RankDes = new Utils.SimplePool<RankDes>(m_RankDes);

        Utils.OnClick(m_cancel, OnCancel, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_Button1.transform, Button_1_OnClick, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_Button2.transform, Button_2_OnClick, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_Button3.transform, Button_3_OnClick, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_Button4.transform, Button_4_OnClick, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_Button5.transform, Button_5_OnClick, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_DesButton, OpenDescribe, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        // The description button is hidden only when the language file setting equals this value.
        Utils.SetActive(m_DesButton, FrameWork.Define.LAUGUAGEFILE != "Language_xj");
        // Keeps the jackpot totals current while the panel exists; see RefreshCaiJinPool.
        Utils.Register(UIGameMsgType.UINotify_RefreshCaiJinPool, this, RefreshCaiJinPool);
    }

    private void OnEnable()
    {
        //推送堆栈
        MonoSingleton<BackEventMgr>.Instance().PushStack(this.transform, Ranking_BackMessageEvent);
        //选择捕鱼精英
        this.m_Button1.value = true;
        // Setting 0 instead of 1 stops Button_1_OnClick from returning early, so the first board
        // is requested each time the panel is shown.
        this.m_centerButton = 0;
        // The last-week pop-up starts hidden; GerRankValue shows it again only when getAwardStatus
        // is 0.
        this.m_lastWeekSelfRank.gameObject.SetActive(false);
        Button_1_OnClick(null);
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    void Update()
    {
        // A board ticks only while its time is positive. The accumulator falls by the frame time,
        // and the step runs on the first frame it drops below zero. The overshoot is dropped when
        // it is reset to 1, so at 60 frames per second one step takes about 60 to 61 frames.
        if (m_byjyCaiJinTime > 0)
        {
            if (m_byjyPerSecond >= 0)
            {
                m_byjyPerSecond -= Time.deltaTime * 1;
            }
            else
            {
                m_byjyPerSecond = 1;
                m_byjyCaiJinTime--;
                // Only the visible board's digits are redrawn; hidden boards keep counting without
                // display.
                if (m_centerButton == 1)
                {
                    ShowTime(m_byjyCaiJinTime);
                }
            }
        }
        if (m_jjdrCaiJinTime > 0)
        {
            if (m_jjdrPerSecond >= 0)
            {
                m_jjdrPerSecond -= Time.deltaTime * 1;
            }
            else
            {
                m_jjdrPerSecond = 1;
                m_jjdrCaiJinTime--;
                if (m_centerButton == 2)
                {
                    ShowTime(m_jjdrCaiJinTime);
                }
            }
        }
        if (m_jndfCaiJinTime > 0)
        {
            if (m_jndfPerSecond >= 0)
            {
                m_jndfPerSecond -= Time.deltaTime * 1;
            }
            else
            {
                m_jndfPerSecond = 1;
                m_jndfCaiJinTime--;
                // Tab 5 is the board requested as RANKBUTTON6.
                if (m_centerButton == 5)
                {
                    ShowTime(m_jndfCaiJinTime);
                }
            }
        }
    }

    #region 点击相应方法
    /// <summary>
    /// Returns the toggle to the first tab and hides the panel; OnEnable reloads the data the next
    /// time the panel opens.
    /// </summary>
    void OnCancel(object obj)
    {
        m_Button1.value = true;
        this.gameObject.SetActive(false);
    }
    void Button_1_OnClick(object obj)
    {
        // Clicking the tab already shown does nothing. m_centerButton changes right after the
        // request is sent, before the response arrives in the callback.
        if (m_centerButton == 1)
        {
            return;
        }
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerClickButtonEvents("排行榜之【捕鱼精英榜】");
        GetRankValue(EN_RANKLSITTYPE.RANKBUTTON1, true);
        m_centerButton = 1;
    }
    void Button_2_OnClick(object obj)
    {
        if (m_centerButton == 2)
        {
            return;
        }
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerClickButtonEvents("排行榜之【竞技达人榜】");
        GetRankValue(EN_RANKLSITTYPE.RANKBUTTON2, true);
        m_centerButton = 2;
    }
    void Button_3_OnClick(object obj)
    {
        if (m_centerButton == 3)
        {
            return;
        }
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerClickButtonEvents("排行榜之【财富排行榜】");
        GetRankValue(EN_RANKLSITTYPE.RANKBUTTON3, false);
        m_centerButton = 3;
    }
    void Button_4_OnClick(object obj)
    {
        if (m_centerButton == 4)
        {
            return;
        }
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerClickButtonEvents("排行榜之【等级排行榜】");
        GetRankValue(EN_RANKLSITTYPE.RANKBUTTON4, false);
        m_centerButton = 4;
    }
    void Button_5_OnClick(object obj)
    {
        if (m_centerButton == 5)
        {
            return;
        }
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerClickButtonEvents("排行榜之【技能得分榜】");
        // The fifth tab maps to RANKBUTTON6, not RANKBUTTON5.
        GetRankValue(EN_RANKLSITTYPE.RANKBUTTON6, true);
        m_centerButton = 5;
    }
    #endregion

    /// <summary>
    /// 向网络获取数据
    /// </summary>
    /// <param name="rankType"></param>
    void GetRankValue(EN_RANKLSITTYPE rankType, bool hasCanJin = false)
    {
        // The lambda captures rankType and hasCanJin so that GerRankValue knows which board and
        // which layout to build when the response arrives.
        Singleton<RankMgr>.Instance().getRankListInfo(rankType, (requestRank res) => { GerRankValue(res, rankType, hasCanJin); }, false);
    }   
    /// <summary>
    /// 请求排行榜数据
    /// </summary>
    /// <param name="rankType"></param>
    /// <param name="hasCanJin"></param>
    void GerRankValue(requestRank rankMsg, EN_RANKLSITTYPE rankType, bool hasCanJin, bool refresh = false)
    {
        // Jackpot boards show the jackpot content and hide the plain one, and plain boards do the
        // reverse. Both layouts read the list and last week's champion from RankMgr's Data for
        // this type; only the player's own rank, own value and pool figures come from rankMsg.
        if (hasCanJin)
        {
            Utils.SetActive(m_RankConent_HasCanJin, true);
            Utils.SetActive(m_RankConent_NoCanJin, false);
            // RankDicInfo holds several strings per type, and the one at index 1 is used as the
            // title.
            m_Title_HasCanJin.text = Singleton<RankMgr>.Instance().RankDicInfo[rankType][1];
            WrapInit_Clone(m_Grid_HasCanJin.transform, Singleton<RankMgr>.Instance().Data[rankType].rankItems, (int)rankType, m_pool_HasCanJin, rankMsg.awardPoolValue,rankMsg.selfRank, (long)rankMsg.selfValue);
            m_ScrollView_HasCanJin.ResetPosition();
            LastWeekWrapInit(Singleton<RankMgr>.Instance().Data[rankType].lastWeekChampion, (int)rankType, rankMsg.lastWeekPoolValue);
            // Only the three jackpot types store their countdown and pool total, which Update and
            // RefreshCaiJinPool then work from.
            if (rankType == EN_RANKLSITTYPE.RANKBUTTON1)
            {
                m_byjyCaiJinTime = rankMsg.remainTime;
                m_BYJY_caiJinZongLiang = rankMsg.awardPoolValue;
                ShowCaiJin(m_BYJY_caiJinZongLiang);
            }
            else if (rankType == EN_RANKLSITTYPE.RANKBUTTON2)
            {
                m_jjdrCaiJinTime = rankMsg.remainTime;
                m_JJDR_caiJinZongLiang = rankMsg.awardPoolValue;
                ShowCaiJin(m_JJDR_caiJinZongLiang);
            }
            else if (rankType == EN_RANKLSITTYPE.RANKBUTTON6)
            {
                m_jndfCaiJinTime = rankMsg.remainTime;
                m_JNDF_CaiJinZongLiang = rankMsg.awardPoolValue;
                ShowCaiJin(m_JNDF_CaiJinZongLiang);
            }
            CaiJinLastWeekRank(Singleton<RankMgr>.Instance().Data[rankType].lastWeekChampion, rankMsg.lastWeekPoolValue, rankType);
            // A getAwardStatus of 0 opens the pop-up listing the player's own results from last
            // week. Any other value leaves the pop-up hidden.
            int getAwardStatus = Convert.ToInt32(rankMsg.message["getAwardStatus"]);
            if (getAwardStatus == 0)
            {

                Debuger.Log("奖励领取");
                //本周最后结算奖励
                SelfLastWeekRank(rankMsg.message["selfLastWeekRank"] as List<object>);
            }
        }
        else//无彩金排行榜
        {
            Utils.SetActive(m_RankConent_HasCanJin, false);
            Utils.SetActive(m_RankConent_NoCanJin, true);
            m_Title_NoCanJin.text = Singleton<RankMgr>.Instance().RankDicInfo[rankType][1];
            WrapInit(m_Grid_NoCanJin.transform, Singleton<RankMgr>.Instance().Data[rankType].rankItems, (int)rankType, m_pool_NoCanJin, rankMsg.selfRank, (long)rankMsg.selfValue);
            m_ScrollView_NoCanJin.ResetPosition();
            RankItem currentRankItem = Singleton<RankMgr>.Instance().Data[rankType].lastWeekChampion;
            // The rank template's AwardTitleName selects the achievement whose name and frame
            // describe the champion's title.
            RankTemplate rankTemplate = TemplateMgr<RankTemplateMgr, RankTemplate>.Dic[(int)rankType];

            // CheckTextVip chooses between the champion's real name and a localized placeholder
            // built from the UID. LastWeekWrapInit makes the same choice.
            if (Utils.CheckTextVip())
            {
                m_Last_Week_First_No.Find("Name").GetComponent<UILabel>().text = currentRankItem.Name;
            }
            else
            {
                m_Last_Week_First_No.Find("Name").GetComponent<UILabel>().text = Localization.Get("TEXT_PLAYERNICKNAME", currentRankItem.UID);
            }
            m_LastWeekPalyerIcon_NoCaiJin.spriteName = Utils.GetFaceId(currentRankItem.FaceID);
            AchieveTemplate achieveTemplate = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[rankTemplate.AwardTitleName];
            // With no matching achievement, the title text is cleared and the divider line is
            // hidden. The frame sprite keeps whatever value it had before.
            if (null == achieveTemplate)
            {
                m_Last_Week_First_No.Find("Title").GetComponent<UILabel>().text = string.Empty;
                Utils.SetActive(m_Last_Week_First_No.Find("Line"), false);
            }
            else
            {
                m_Last_Week_First_No.Find("Title").GetComponent<UILabel>().text = string.Format(Localization.Get("TEXT_RANK_11"), achieveTemplate.Name);
                Utils.SetActive(m_Last_Week_First_No.Find("Line"), true);
                m_LastWeekAchieveKuang_NoCaiJin.spriteName = achieveTemplate.FaceIcon;
            }
        }
    }
    #region 排行榜详细描述
    void OpenDescribe(object obj)
    {
        // Opening the description also selects the first tab's toggle.
        m_Button1.value = true;
        m_Des.gameObject.SetActive(true);
        Transform desCancel = m_Des.Find("Cancel");
        // The close handler is assigned again on each opening, replacing the earlier one.
        UIEventListener.Get(desCancel.gameObject).onClick = DesCancel;
        OpenRankDescribe(string.Empty);
    }
    /// <summary>
    ///  描述排行榜详细数据
    /// </summary>
    /// <param name="obj"></param>
    void OpenRankDescribe(object obj)
    {
        // Entries are stacked downward. Each one is placed at the running height, which then drops
        // by that entry's height plus a 10-unit gap, so heights 100 and 80 give positions 0, -110
        // and -200.
        int height = 0;
        // Clearing first keeps repeated openings from stacking duplicate entries.
        m_pool_RankDes.DestoryAll();
        var dic = TemplateMgr<RankTemplateMgr, RankTemplate>.Dic.GetTotalDic;
        foreach (var current in dic)
        {
            RankDes desItem = m_pool_RankDes.Create(current.TemplateID.ToString(), m_RankDesGird, new Vector3(0, height, 0), null);
            desItem.setRankDesInfo(current.TemplateID);
            height -= desItem.Height + 10;
        }
        m_RankDesGird.parent.GetComponent<UIScrollView>().ResetPosition();
    }
    void DesCancel(object obj)
    {
        m_Des.gameObject.SetActive(false);
        // Closing returns to the first board; the click guard skips the request if that board is
        // already shown.
        Button_1_OnClick(string.Empty);
    }

    #endregion

    /// <summary>
    /// 显示上周自己的累积奖池排行
    /// </summary>
    /// <param name="m_lastWeekAwardList"></param>
    void SelfLastWeekRank(List<object> m_lastWeekAwardList)
    {
        // Binds the confirm button, clears previous award rows, then adds one row per entry.
        UIEventListener.Get(m_lastWeekSelfRank.Find("Ensure_Button").gameObject).onClick = this.CloseLastWeekRank;
        m_rankAwardPool.DestoryAll();
        m_lastWeekSelfRank.gameObject.SetActive(true);
        UIGrid grid = m_lastWeekSelfRank.Find("Grid").GetComponent<UIGrid>();
        foreach (var award in m_lastWeekAwardList)
        {
            JsonObject awardDic = (JsonObject)award;
            int rankListId = Utils.GetInt(awardDic, "rankListId");
            //奖励框的Key 都是以rank的策划表ID 作为key
            if (TemplateMgr<RankTemplateMgr, RankTemplate>.Dic.CheckID(rankListId))
            {
                // Entries whose rankListId has no rank template are skipped, so the grid may hold
                // fewer rows than the list has entries.
                Transform awardT = m_rankAwardPool.Create(rankListId.ToString(), grid.transform, Vector3.zero, null);
                RankTemplate rankTemplate = TemplateMgr<RankTemplateMgr, RankTemplate>.Dic[rankListId];
                awardT.Find("RankName").GetComponent<UILabel>().text = rankTemplate.RankName;
                awardT.Find("PaiMing").GetComponent<UILabel>().text = string.Format(Localization.Get("TEXT_RANK_12"), Utils.GetString(awardDic, "rank"));
                awardT.Find("CaiJinNum").GetComponent<UILabel>().text = Utils.GetString(awardDic, "gainFromAwardPool");
            }
        }
        // Reposition lays out the rows, which were all created at the zero position.
        grid.Reposition();
    }
    void CloseLastWeekRank(object obj)
    {
        m_lastWeekSelfRank.gameObject.SetActive(false);
    }

    #region 彩金排行榜倒计时
    void ShowTime(int time)
    {
        // Negative times are ignored, and nothing is drawn while the countdown object is inactive.
        if (time < 0)
            return;
        if (!m_Time.gameObject.activeSelf)
            return;
        // Each digit goes to its own label. For example, 93784 seconds is 1 day, 2 h, 3 min and 4
        // s, giving day 1, hours 0 and 2, minutes 0 and 3, and seconds 0 and 4. Days use a single
        // label that holds all their digits.
        TimeSpan ts = TimeSpan.FromSeconds(time);
        m_Time.Find("Tian/1").GetComponent<UILabel>().text = ts.Days + "";
        m_Time.Find("Shi/2").GetComponent<UILabel>().text = ((int)ts.Hours / 10) + "";
        m_Time.Find("Shi/1").GetComponent<UILabel>().text = ((int)ts.Hours % 10) + "";
        m_Time.Find("Fen/2").GetComponent<UILabel>().text = ((int)ts.Minutes / 10) + "";
        m_Time.Find("Fen/1").GetComponent<UILabel>().text = ((int)ts.Minutes % 10) + "";
        m_Time.Find("Miao/2").GetComponent<UILabel>().text = ((int)ts.Seconds / 10) + "";
        m_Time.Find("Miao/1").GetComponent<UILabel>().text = ((int)ts.Seconds % 10) + "";
    }

    void ShowCaiJin(ulong caiJinNum)
    {
        // D10 left-pads the value to ten digits, and label i shows the i-th character from the
        // right. For example, 12345 becomes 0000012345, so label 1 gets 5, label 5 gets 1, and
        // labels 6 to 10 get 0. A value with more than ten digits gives a longer string, and its
        // first ten characters are shown.
        string caiJinStr = string.Format("{0:D10}", caiJinNum);
        for (int i = 1; i <= 10; i++)
        {
            m_canjinLabel.Find(i.ToString()).Find("Number").GetComponent<UILabel>().text = caiJinStr[10 - i] + "";
        }
    }
    /// <summary>
    /// 彩金排行榜上周第一
    /// </summary>
    /// <param name="jMsg"></param>
    void CaiJinLastWeekRank(RankItem jMsg, ulong poolNumber, EN_RANKLSITTYPE rankType)
    {
        // AwardRate["1-1"] is used as a fraction: the text shows it times 100, and the pool times
        // it, floored. With 0.3 and a pool of 1000000, that gives 30 and 300000.
        CaiJinTemplate caiJinT = TemplateMgr<CaiJinTemplateMgr, CaiJinTemplate>.Dic[(int)rankType];
        m_Last_Week_First_Has.Find("Name").GetComponent<UILabel>().text = string.Format(Localization.Get("TEXT_RANK_13"), jMsg.Name);
        m_Last_Week_First_Has.Find("CaiJin").GetComponent<UILabel>().text = string.Format(Localization.Get("TEXT_RANK_14"), caiJinT.AwardRate["1-1"] * 100, Utils.NumberNormalize(Mathf.FloorToInt(poolNumber * caiJinT.AwardRate["1-1"])));
        RankTemplate rankTemplate = TemplateMgr<RankTemplateMgr, RankTemplate>.Dic[(int)rankType];
        AchieveTemplate achieveTemplate = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[rankTemplate.AwardTitleName];
        if (null != achieveTemplate)
        {
            m_Last_Week_First_Has.Find("ChengHao").GetComponent<UILabel>().text = string.Format(Localization.Get("TEXT_RANK_15"), achieveTemplate.Name);
        }
        else
        {
            m_Last_Week_First_Has.Find("ChengHao").GetComponent<UILabel>().text = "TEXT_RANK_16";
        }
    }
    #endregion

    /// <summary>
    /// 比赛的总金币 改变
    /// </summary>
    void RefreshCaiJinPool(object msg)
    {
        // Only these two pool keys are read. Each key present updates its stored total, and the
        // digits are redrawn only when that board is the visible tab.
        JsonObject jMsg = (JsonObject)msg;
        if (jMsg.ContainsKey("goalRankAwardPool"))
        {
            m_BYJY_caiJinZongLiang = Utils.GetULong(jMsg, "goalRankAwardPool");
            if (m_centerButton == 1)
            {
                ShowCaiJin(m_BYJY_caiJinZongLiang);
            }
        }
        if (jMsg.ContainsKey("medalRankAwardPool"))
        {
            m_JJDR_caiJinZongLiang = Utils.GetULong(jMsg, "medalRankAwardPool");
            if (m_centerButton == 2)
            {
                ShowCaiJin(m_JJDR_caiJinZongLiang);
            }
        }
    }
    /// <summary>
    /// Registered with BackEventMgr in OnEnable; it does the same as the cancel button.
    /// </summary>
    void Ranking_BackMessageEvent(object ob)
    {
        m_Button1.value = true;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 排行榜信息
    /// </summary>
    void WrapInit(Transform parent, List<RankItem> rankList, int type, Utils.SimplePool<RankingItemObj> pools,int selfRank, long selfValue)
    {
        // Clears the previous rows, then puts the player's own row at the top with zero-based rank
        // selfRank - 1. The list rows follow 66 units apart: index 0 at -66, index 1 at -132.
        pools.DestoryAll();
        FrameWork.Player player = Singleton<GameMgr>.Instance().Self;
        // The player's own row combines local player data with selfValue from the response.
        RankItem myselft = new RankItem(player.Icon, player.NickName, player.VIP, selfValue, player.Title);
        myselft.UID = player.Uid;
        RankingItemObj item = pools.Create("myself", parent, new Vector3(0, 0, 0), null);
        item.SetItemInfo((selfRank - 1), myselft, type, true);
        for (int i = 0; i < rankList.Count; i++)
        {
            RankingItemObj item0 = pools.Create(i.ToString(), parent, new Vector3(0, (-i - 1) * 66, 0), null);
            item0.SetItemInfo(i, rankList[i], type, false);
        }
        parent.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// 排行榜信息
    /// </summary>
    void WrapInit_Clone(Transform parent, List<RankItem> rankList, int type, Utils.SimplePool<RankingItemObj_CaiJin> pools, ulong m_awardPoolValue, int selfRank, long selfValue)
    {
        pools.DestoryAll();
        // The three top-place panels show only as many places as the list holds; with two entries,
        // the third panel is hidden.
        m_luxuryPanel[0].CheckActive(rankList.Count > 0);
        m_luxuryPanel[1].CheckActive(rankList.Count > 1);
        m_luxuryPanel[2].CheckActive(rankList.Count > 2);

        FrameWork.Player player = Singleton<GameMgr>.Instance().Self;
        RankItem myselft = new RankItem(player.Icon, player.NickName, player.VIP, selfValue, player.Title);
        myselft.UID = player.Uid;
        RankingItemObj_CaiJin item = pools.Create("myself", parent, new Vector3(0, 0, 0), null);
        item.SetItemInfo((selfRank - 1), myselft, type, m_awardPoolValue, true);
        for (int i = 0; i < rankList.Count; i++)
        {
            RankingItemObj_CaiJin item0 = pools.Create(i.ToString(), parent, new Vector3(0, (-i - 1) * 66, 0), null);
            item0.SetItemInfo(i, rankList[i], type, m_awardPoolValue, false);
            // The first three entries also fill the top-place panels.
            if (i <= 2)
                m_luxuryPanel[i].Init(i, rankList[i], type, m_awardPoolValue);
        }

        parent.parent.GetComponent<UIScrollView>().ResetPosition();
    }
    /// <summary>
    /// 显示上周第一
    /// </summary>
    void LastWeekWrapInit(RankItem rankItem, int type, ulong m_lastWeekPoolValue)
    {
        // The champion's Title picks an achievement. With no match, both the frame and the
        // achievement picture are hidden, and the title label keeps its earlier text.
        AchieveTemplate achieveTemplate = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[rankItem.Title];
        if (null == achieveTemplate)
        {
            Utils.SetActive(m_LastWeekKuang, false);
            Utils.SetActive(m_AchievePicture_hasCaiJin, false);
        }
        else
        {
            Utils.SetActive(m_LastWeekKuang, true);
            m_LastWeekKuang.spriteName = achieveTemplate.FaceIcon;
            m_LastWeekTitle.text = achieveTemplate.Name;

            Utils.SetActive(m_AchievePicture_hasCaiJin, true);
            m_AchievePicture_hasCaiJin.spriteName = achieveTemplate.iconName;
        }

        CaiJinTemplate caiJinT = TemplateMgr<CaiJinTemplateMgr, CaiJinTemplate>.Dic[type];
        m_LastWeekPlayerIcon.spriteName = Utils.GetFaceId(rankItem.Icon);
        m_LastWeekVipLevel.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_10"), rankItem.Vip);
        if (Utils.CheckTextVip())
        {
            m_LastWeekName.text = rankItem.Name;
        }
        else
        {
            m_LastWeekName.text = Localization.Get("TEXT_PLAYERNICKNAME", rankItem.UID);
        }
        // Last week's award is the last-week pool times the AwardRate fraction, floored, the same
        // as in CaiJinLastWeekRank.
        m_LastWeekAward.text = Utils.NumberNormalize(Mathf.FloorToInt(m_lastWeekPoolValue * caiJinT.AwardRate["1-1"]));
        m_LastWeekPrecent.text = string.Format("   {0}%", caiJinT.AwardRate["1-1"] * 100);
        m_LastWeekNum.text = Utils.NumberNormalize(rankItem.ItemNum);
        // Exactly one of the champion view and the no-champion label is shown, chosen by comparing
        // the name with a localized string.
        Utils.SetActive(m_Show, rankItem.Name != Localization.Get("TEXT_RANK_17"));
        Utils.SetActive(m_NoChampion, rankItem.Name == Localization.Get("TEXT_RANK_17"));
    }
}
