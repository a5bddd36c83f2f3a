/*
 * Lists recommended guilds page by page, lets the player search for one guild by a six-character
 * ID, and applies to the selected guild. Both the recommend reply and the search reply go through
 * RefreshList. RefreshList rebuilds the pooled cards, selects the first card and broadcasts its
 * data on the recommend update message. UpdateGuildDetail listens to that message, and card clicks
 * send it too, so the detail panel and the apply target follow the latest selection. InitView
 * resets paging and loads the first page.
 */
using System.Collections.Generic;
using FrameWork;
using UnityEngine;

/// <summary>
/// 申请联盟无会员资格者，显示接下来被推荐的联盟列表集合。
///
/// </summary>
public class UIGuildApply : MonoBehaviour 
{
    [NguiBufField(0)] UIScrollView m_scrollview;
    [NguiBufField(1)] UIGrid m_grid;
    [NguiBufField(2)] Transform m_tfGuildInfo;
    [NguiBufField(3)] UIInput m_inputSearch;
    [NguiBufField(4)] Transform m_tfSearch;
    [NguiBufField(5)] Transform m_tfRefresh;
    [NguiBufField(6)] Transform m_tfGuildCard;
    [NguiBufField(7)] Transform m_tfApplySingle;
    Utils.SimplePool<UIGuildApplyCard> m_pool;
    GuildInfo m_guildSelected;

    /// <summary>
    /// Index of the next page to request. InitView resets it, and so does reaching the end of the
    /// list on refresh.
    /// </summary>
    int m_pageCount=0;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        Utils.SetActive(m_tfGuildInfo, false);
        // The detail panel and the apply button stay hidden until a non-empty list arrives.
        Utils.SetActive(m_tfApplySingle, false);

        // 给界面上按钮绑定对应的执行函数
        Utils.OnClick(m_tfRefresh, delegate {
            // GuildConfig.CheckOperateInterval gates both refresh and search.
            if (!GuildConfig.CheckOperateInterval()) return;
            GetRecommendNextPage(true);
        });

        Utils.OnClick(m_tfSearch, OnSearch);
        Utils.OnClick(m_tfApplySingle, ApplySingle);

        Utils.Register(UIGameMsgType.UINotify_Update_GuildRecommend, this, UpdateGuildDetail);

        m_pool = new Utils.SimplePool<UIGuildApplyCard>(m_tfGuildCard);
    }

    /// <summary>
    /// 在外面调用打开界面的接口
    /// </summary>
    public void InitView()
    {
        m_pageCount = 0;
        GetRecommendNextPage(false);
    }

    void GetRecommendNextPage(bool isPageEnd = false)
    {
        GuildMgr.Instance().GetRecommend(m_pageCount, delegate(List<GuildInfo> list)
        {
            if (list == null || list.Count == 0)
            {
                // An empty page wraps back to the first page only when the refresh button asked
                // for it. On the first load nothing is requested again.
                if (!isPageEnd) return;

                // 当翻到了页面的未尾，重置到第一页
                m_pageCount = 0;
                GetRecommendNextPage(false);
            }

            RefreshList(list);
        });

        // The counter is advanced right after the request is sent, not in the callback.
        m_pageCount++;
    }

    void UpdateGuildDetail(object obj)
    {
        m_guildSelected = (GuildInfo) obj;

        // 是否显示会长的宣言
        if (!ServerSwitch.Instance().OpenGuildDec)
        {
            // When the server switch hides declarations, the received info gets a fixed
            // placeholder text before it is shown.
            m_guildSelected.Declaration = "这会长很懒，什么也没留下";
        }

        m_tfGuildInfo.GetComponent<UIGuildInfo>().InitView(m_guildSelected);
    }

    /// <summary>
    /// 搜索联盟
    /// </summary>
    private void OnSearch(GameObject go)
    {
        var num = m_inputSearch.value;

        // Input must be exactly six characters. Anything else shows a hint and sends no request.
        if (string.IsNullOrEmpty(num) || num.Length != 6)
        {
            UIPopsMgr.Instance().CreateNormalPop("POPS_GUILD_SEARCH_01");
            return;
        }

        if (!GuildConfig.CheckOperateInterval()) return;

        GuildMgr.Instance().SearchGuildByID(Utils.TryParseInt(num), delegate(List<GuildInfo> list)
        {
            if (list == null || list.Count == 0)
            {
                UIPopsMgr.Instance().CreateNormalPop("POPS_GUILD_SEARCH_02");
            }

            RefreshList(list);
        });
    }

    void RefreshList(List<GuildInfo> list)
    {
        m_pool.DestoryAll();

        Utils.SetActive(m_tfGuildInfo, (list != null && list.Count > 0));
        Utils.SetActive(m_tfApplySingle, (list != null && list.Count > 0));

        if (list == null) return;
        if (list.Count == 0) return;

        for (var i = 0; i < list.Count; i++)
        {
            // Cards are keyed "0", "1" and so on by position, so the first one can be found again
            // under "0" below.
            m_pool.Create(i.ToString(), m_grid.transform, new Vector3(0, 0, 0), i.ToString()).InitView(list[i]);
        }

        m_grid.Reposition();
        m_scrollview.ResetPosition();
        // This is reached only with at least one card, so the "0" key exists. Turning its toggle
        // on and broadcasting its data sets m_guildSelected through UpdateGuildDetail.
        m_pool.Dic["0"].transform.GetComponent<UIToggle>().value = true;
        Utils.Notify(UIGameMsgType.UINotify_Update_GuildRecommend, m_pool.Dic["0"].Data);
    }

    private void ApplySingle(GameObject go)
    {
        // Sends a one-element array holding the guild last chosen through the recommend message.
        GuildMgr.Instance().ApplyToJoin(new[] { m_guildSelected.ID });
    }
}
