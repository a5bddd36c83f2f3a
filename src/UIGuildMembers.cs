/*
 * Runs the guild member list popup. Awake binds the fields and wires the close, application-list
 * and quit buttons. It also makes the grid sort with SortMembers, creates a pool from the member
 * card template, and subscribes refreshes to member, application and own-info notifications.
 * UpdateView asks GuildMgr for the member list, rebuilds the pooled cards and repositions the
 * grid. Each card's click opens the post-change view for that member.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FrameWork;

public class UIGuildMembers : UIPopView
{
    [NguiBufField(0)]
    private Transform m_btnClose;
    [NguiBufField(1)]
    private UIScrollView m_scrollview;
    [NguiBufField(2)]
    private UIGrid m_grid;
    [NguiBufField(3)]
    private Transform m_btnAgreeList;
    [NguiBufField(4)]
    private Transform m_btnQuitGuild;
    [NguiBufField(5)]
    private UILabel m_labMemberNumber;
    [NguiBufField(6)]
    private Transform m_tfMemberCard;
    [NguiBufField(7)]
    private Transform m_tfPostChange;
    [NguiBufField(8)]
    private Transform m_tfDescribe;
    [NguiBufField(9)]
    private Transform m_tfNew;

    private Utils.SimplePool<UIGuildMemberCard> m_pool;
    private int m_memberIDSelected;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(m_btnClose, (GameObject go) => gameObject.SetActive(false), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnAgreeList, delegate(GameObject go)
        {
            // Opening the application list clears the new-application flag before switching views.
            Singleton<GuildMgr>.Instance().HaveNewApply = false;
            Utils.Notify(UIGameMsgType.UINotify_Switch_GuildAgreeList, true);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnQuitGuild, QuitGuild, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_grid.sorting = UIGrid.Sorting.Custom;
        m_grid.onCustomSort = SortMembers;
        m_pool = new Utils.SimplePool<UIGuildMemberCard>(m_tfMemberCard);
        Utils.Register(UIGameMsgType.UINotify_Update_GuildMembers, this, UpdateView);
        Utils.Register(UIGameMsgType.UINotify_Update_GuildApplyNew, this, UpdateNewApply);
        Utils.Register(UIGameMsgType.UINotify_Update_GuildSelfInfo, this, UpdateMemberInfo);
    }

    /// <summary>
    /// Orders the president first, then admins, then the rest; e.g. President vs Admin gives -1.
    /// When both posts are zero, higher contribution comes first, so 80 vs 50 puts the 80 card
    /// first. Two cards with the same nonzero post compare equal and are not ordered by
    /// contribution.
    /// </summary>
    private int SortMembers(Transform a, Transform b)
    {
        GuildMember pairA = a.GetComponent<UIGuildMemberCard>().Data;
        GuildMember pairB = b.GetComponent<UIGuildMemberCard>().Data;
        if (pairA.Post != 0 || pairB.Post != 0)
        {
            if (pairA.Post == pairB.Post)
            {
                return 0;
            }
            if (pairA.Post == GuildPost.President)
            {
                return -1;
            }
            if (pairB.Post == GuildPost.President)
            {
                return 1;
            }
            if (pairA.Post == GuildPost.Admin)
            {
                return -1;
            }
            if (pairB.Post == GuildPost.Admin)
            {
                return 1;
            }
        }
        return pairB.Contribution.CompareTo(pairA.Contribution);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateView();
        UpdateMemberInfo();
        UpdateNewApply();
    }

    private void UpdateMemberInfo(System.Object obj = null)
    {
        GuildInfo info = Singleton<GuildMgr>.Instance().SelfGuildInfo;
        m_labMemberNumber.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_MEMBERS"), info.MemberNumber, info.MemberTopLimit);
    }

    private void UpdateView(System.Object obj = null)
    {
        // A null payload, as from OnEnable, shows the loading indicator; a notification payload
        // must be a bool, and its value decides whether loading is shown.
        bool isShowLoading = obj == null ? true : (bool)obj;
        GuildMember memberInfo = Singleton<GuildMgr>.Instance().SelfMemberInfo;
        // Only the president and admins see the application list button and its description.
        Utils.SetActive(m_btnAgreeList, memberInfo.Post == GuildPost.President || memberInfo.Post == GuildPost.Admin);
        Utils.SetActive(m_tfDescribe, memberInfo.Post == GuildPost.President || memberInfo.Post == GuildPost.Admin);
        Singleton<GuildMgr>.Instance().GetMembers(delegate (List<GuildMember> list)
        {
            // All pooled cards are released before rebuilding, so repeated refreshes do not
            // duplicate rows.
            m_pool.DestoryAll();
            foreach (GuildMember member in list)
            {
                UIGuildMemberCard card = m_pool.Create(member.GameID.ToString(), m_grid.transform, Vector3.zero, member.GameID.ToString());
                Utils.OnClick(card.transform, (GameObject go) =>
                {
                    // The card object is created with the member's GameID as its name, so parsing
                    // the clicked object's name gives that member's id. Clicking your own card
                    // does nothing.
                    m_memberIDSelected = Utils.TryParseInt(go.name);
                    if (Singleton<GuildMgr>.Instance().SelfMemberInfo.GameID != m_memberIDSelected)
                    {
                        Utils.SetActive(m_tfPostChange, true);
                        m_tfPostChange.GetComponent<UIGuildPostChange>().InitView(m_memberIDSelected, card.Data.Post);
                    }
                }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
                // InitView sets Data, which SortMembers reads during the Reposition below, so it
                // must run before repositioning.
                card.InitView(member);
            }
            m_grid.Reposition();
            m_scrollview.ResetPosition();
        }, isShowLoading);
    }

    private void QuitGuild(GameObject go)
    {
        // The president gets a different quit warning, and the guild is left only after the ask
        // popup is confirmed.
        string str = Singleton<GuildMgr>.Instance().SelfMemberInfo.Post == GuildPost.President ? "TIPS_GUILD_PRESIDENTQUIT" : "TIPS_GUILD_MEMBERQUIT";
        Singleton<UIPopsMgr>.Instance().CreateAskPop
        (
            str,
            () => {Singleton<GuildMgr>.Instance().QuitGuild();},
            null
        );
    }

    private void UpdateNewApply(object obj = null)
    {
        Utils.SetActive(m_tfNew, Singleton<GuildMgr>.Instance().HaveNewApply);
    }
}
