/*
 * Runs a two-tab ranking panel. InitView stores the id and requests the activity info. The
 * callback sets the logo, time and rule, and fills the fixed rows of tab 0 from rankList. The same
 * list is converted to ActiveMgr.RankItem for the UIActiveRank in tab 1, together with the
 * player's own scores and rank. OnEnable only resets to tab 0, so the data appears only after
 * InitView is called, which UIActivePage does after showing the page.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;

public class UIActiveFisherEliteRank : UIActiveBase
{
    #region 1029

    [SerializeField]
    private UITexture m_texLogo;  //活动Logo
    [SerializeField]
    private UILabel m_labTime;//活动时间

    [SerializeField]
    private Transform m_trDaLaoBtn;
    [SerializeField]
    private Transform m_trDaLaoBtnSelect;

    [SerializeField]
    private Transform m_trEliteBtn;
    [SerializeField]
    private Transform m_trEliteBtnSelect;

    /// <summary>
    /// Tabs are switched by activating or deactivating these transforms. Index 0 is the first tab
    /// and index 1 is the second.
    /// </summary>
    [SerializeField]
    private Transform[] m_trList;

    //第一个界面
    [SerializeField]
    private UIActiveFishScoreRank0Item[] m_rtList;

    //第二个界面
    [SerializeField]
    private UILabel m_labScoreToday;
    [SerializeField]
    private UILabel m_labScoreTotal;
    [SerializeField]
    private UILabel m_labAaward;
    [SerializeField]
    private UILabel m_labRank;
    [SerializeField]
    private UIActiveRank m_rank;
    #endregion

    /// <summary>
    /// Default id, replaced by InitView before any request is made.
    /// </summary>
    private int activityID = 102901;
    private void Awake()
    {
        Utils.OnClickNoScale(m_trDaLaoBtn, (go) => { Show(0); }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClickNoScale(m_trEliteBtn, (go) => { Show(1); }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    private void OnEnable()
    {
        // Only switches tabs; no data is requested here.
        Show(0);
    }

    public override void InitView(int activeId)
    {
        activityID = activeId;
        Init(activeId);
    }
    public void Init(int activeId)
    {
        //初始化页面
        Singleton<ActiveMgr>.Instance().GetActiveInfo(activeId, (o) =>
        {
            if (o == null) return;
            ActiveInfo1029 info = ActiveInfo1029.CreateFromJsonObject(o);

            LuaUtils.AddNetPic(m_texLogo.transform, info.logoImage);
            m_labTime.text = info.activeTime;
            SetRule(info.desc);
            InitRank0(info.rankList);
            // The same rankList feeds both tabs: raw for the fixed rows, and converted for the
            // ranking list.
            InitRank1(ActiveInfo1029.RankListItem.CreatActiveMgrRankItemFromList(info.rankList), info.selfRankInfo);
        });
    }

    private void Show(int index)
    {
        if (index == 0)
        {
            Utils.SetActive(m_trList[0], true);
            Utils.SetActive(m_trList[1], false);

            Utils.SetActive(m_trDaLaoBtn, false);
            Utils.SetActive(m_trDaLaoBtnSelect, true);

            Utils.SetActive(m_trEliteBtn, true);
            Utils.SetActive(m_trEliteBtnSelect, false);
        }
        else
        {
            Utils.SetActive(m_trList[1], true);
            Utils.SetActive(m_trList[0], false);

            Utils.SetActive(m_trDaLaoBtn, true);
            Utils.SetActive(m_trDaLaoBtnSelect, false);

            Utils.SetActive(m_trEliteBtn, false);
            Utils.SetActive(m_trEliteBtnSelect, true);
        }
    }

    /// <summary>
    /// A null or empty list returns before touching any row, so the rows keep their earlier
    /// content. With more rows than items, the extra rows are also left untouched; for example, 3
    /// rows and 2 items leaves row 3 as it was.
    /// </summary>
    private void InitRank0(List<ActiveInfo1029.RankListItem> infoList)
    {
        if (infoList == null || infoList.Count == 0)
        {
            Debug.Log("排行数据为空");
            return;
        }
        for (int i = 0; i < m_rtList.Length; i++)
        {
            if (i < infoList.Count)
            {
                m_rtList[i].Init(infoList[i]);
            }
        }
    }

    private void InitRank1(List<ActiveMgr.RankItem> rankList, ActiveInfo1029.SelfRankInfo mineRank)
    {
        m_rank.Init(rankList, true);
        m_labScoreToday.text = mineRank.dailyScore.ToString();
        m_labScoreTotal.text = mineRank.totalScore.ToString();
        // A selfRank of -1 shows the localized not-ranked text; any other value is shown as a
        // number.
        m_labRank.text = mineRank.selfRank == -1 ? Localization.Get("TEXT_ACTIEVEFISHSCORE_TIP2") : mineRank.selfRank.ToString();
    }
}
