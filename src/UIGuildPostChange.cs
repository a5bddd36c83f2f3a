/*
 * Builds a small action menu for one guild member, where the buttons shown depend on the viewer's
 * own post and the target's post. Awake binds every button to a confirmation prompt whose accept
 * callback calls GuildMgr and hides the menu when it finishes. InitView must run before any button
 * is used, because it stores the target uid that the promote and kickout callbacks read. It then
 * resizes the backing sprite to fit however many buttons remain visible.
 */
using UnityEngine;

public class UIGuildPostChange : MonoBehaviour
{
    [NguiBufField(0)]
    private UISprite m_spBaseplate;
    [NguiBufField(1)]
    private Transform m_collider;
    [NguiBufField(2)]
    private UIGrid m_grid;
    [NguiBufField(3)]
    private Transform m_btnTransfer;
    [NguiBufField(4)]
    private Transform m_btnPromote;
    [NguiBufField(5)]
    private Transform m_btnDemote;
    [NguiBufField(6)]
    private Transform m_btnKickout;
    /// <summary>
    /// Target member's uid, set by InitView and read later by the promote and kickout callbacks.
    /// </summary>
    private int m_uid;

    /// <summary>
    /// Binds the widgets first, because every Utils.OnClick call below needs the fields that
    /// NguiBuf fills in.
    /// </summary>
    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, base.gameObject);
        Utils.OnClick(m_collider, (go) =>
        {
            this.OnClose();
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnTransfer, (go) =>
        {
            // The transfer, demote and kickout paths each ask for confirmation before the request,
            // and pass OnClose as the completion callback so the menu hides afterwards.
            Singleton<UIPopsMgr>.Instance().CreateAskPop("TIPS_GUILD_PERSIDENT_TRANSFER", delegate
            {
                Singleton<GuildMgr>.Instance().PresidentTransfer(this.OnClose);
            }, null);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnPromote, (go) =>
        {
            Singleton<UIPopsMgr>.Instance().CreateAskPop("TIPS_GUILD_ADMIN_PROMOTE", delegate
            {
                Singleton<GuildMgr>.Instance().AdminPromote(m_uid, this.OnClose);
            }, null);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnDemote, (go) =>
        {
            Singleton<UIPopsMgr>.Instance().CreateAskPop("TIPS_GUILD_ADMIN_DEMOTE", delegate
            {
                Singleton<GuildMgr>.Instance().AdminDemote(this.OnClose);
            }, null);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnKickout, (go) =>
        {
            Singleton<UIPopsMgr>.Instance().CreateAskPop("TIPS_GUILD_MEMBER_KICKOUT", delegate
            {
                Singleton<GuildMgr>.Instance().MemberKickout(m_uid, this.OnClose);
            }, null);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    public void InitView(int uid, GuildPost post)
    {
        m_uid = uid;
        // Only the president changes posts: with an Admin target the president sees transfer and
        // demote, and with any other target sees promote. Both president and admin see kickout
        // unless the target is the president.
        GuildMember self = Singleton<GuildMgr>.Instance().SelfMemberInfo;
        Utils.SetActive(m_btnTransfer, self.Post == GuildPost.President && post == GuildPost.Admin);
        Utils.SetActive(m_btnPromote, self.Post == GuildPost.President && post != GuildPost.Admin);
        Utils.SetActive(m_btnDemote, self.Post == GuildPost.President && post == GuildPost.Admin);
        Utils.SetActive(m_btnKickout, (self.Post == GuildPost.President || self.Post == GuildPost.Admin) && post != GuildPost.President);
        // Reposition comes before the count, so the grid lays out only the active buttons and the
        // sprite height can match them.
        m_grid.Reposition();
        int count = 0;
        foreach (Transform t in m_grid.GetChildList())
        {
            if (t.gameObject.activeInHierarchy)
                count++;
        }
        // If no action is allowed, for example an admin viewer with a president target, the menu
        // hides itself straight away.
        if (count == 0)
            OnClose();
        // Each hidden button takes 63 off a full height of 310. With 2 visible buttons that is 310
        // - 2*63 = 184, and with all 4 visible it stays 310.
        m_spBaseplate.height = 310 - Mathf.Clamp(4 - count, 0, 4) * 63;
    }

    private void OnClose()
    {
        Utils.SetActive(this.transform, false);
    }
}
