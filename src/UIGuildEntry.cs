/*
 * Runs the guild entry popup, which switches between an apply page and a create page. Each page is
 * driven by its own child component. Awake binds the fields and wires the close and tab clicks. On
 * the first guild visit during the new-player guide, it queues the guild guide step. Closing the
 * popup while the guide is on one of its three guild steps advances the guide. SetPage depends on
 * Awake having already cached both page components.
 */
using System;
using UnityEngine;
using FrameWork;

public class UIGuildEntry : UIPopView
{
    public enum PageType
    {
        APPLY,
        CREATE
    }

    [NguiBufField(0)]
    private Transform m_tfClose;
    [NguiBufField(1)]
    private UIToggle m_tfApply;
    [NguiBufField(2)]
    private Transform m_tfCreate;
    [NguiBufField(3)]
    private Transform m_pageApply;
    [NguiBufField(4)]
    private Transform m_pageCreate;

    private GuideMgr m_guideMgr;
    private UIGuildApply m_gaGuildApply;
    private UIGuildCreate m_gaGuildCreate;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_guideMgr = Singleton<GuideMgr>.Instance();
        Utils.OnClick(m_tfClose, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_tfApply.transform, (GameObject o) => SetPage(PageType.APPLY), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_tfCreate, (GameObject o) => SetPage(PageType.CREATE), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // The flag is cleared and saved before the step is queued, so the guide step is queued on
        // the first visit only.
        if (m_guideMgr.NeedNewGuide && m_guideMgr.IsFirstGuild)
        {
            m_guideMgr.IsFirstGuild = false;
            m_guideMgr.SetGuideStatus();
            m_guideMgr.AddQuery(GuidePage.Guild_14);
        }
        m_gaGuildApply = m_pageApply.GetComponent<UIGuildApply>();
        m_gaGuildCreate = m_pageCreate.GetComponent<UIGuildCreate>();
    }
    protected override void OnBackEvent(System.Object obj)
    {
        base.OnBackEvent(obj);
        if (m_guideMgr.m_curGuidePage == GuidePage.Guild_14 ||
            m_guideMgr.m_curGuidePage == GuidePage.Guild_15 ||
            m_guideMgr.m_curGuidePage == GuidePage.Guild_16)
        {
            m_guideMgr.CheckQuery();
            Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide, null);
        }
    }

    public void SetPage(PageType pageType)
    {
        // Only the requested page stays active; e.g. CREATE hides the apply page and shows the
        // create page.
        Utils.SetActive(m_pageApply, pageType == PageType.APPLY);
        Utils.SetActive(m_pageCreate, pageType == PageType.CREATE);
        switch (pageType)
        {
            case PageType.APPLY:
                m_gaGuildApply.InitView();
                // Setting the toggle keeps the apply tab highlighted when SetPage is called from
                // code rather than by a click.
                m_tfApply.value = true;
                break;
            case PageType.CREATE:
                m_gaGuildCreate.InitView();
                break;
        }
    }
}
