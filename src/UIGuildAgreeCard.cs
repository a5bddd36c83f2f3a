/*
 * Shows one guild join request card with the applicant's portrait, frame, VIP level, name, level
 * and game ID. Its refuse and agree buttons send the decision to GuildMgr by the stored member's
 * GameID. InitView must set Data before either button is used. Each reply shows the server message
 * and asks the agree list to refresh.
 */
using UnityEngine;
using FrameWork;

/// <summary>
/// 请求加入用户卡
/// </summary>
public class UIGuildAgreeCard : MonoBehaviour {
    [NguiBufField(0)]
    private UISprite m_spHeadPortrait;

    [NguiBufField(1)]
    private UISprite m_spHeadFrame;

    [NguiBufField(2)]
    private UILabel m_labVipLevel;

    [NguiBufField(3)]
    private UILabel m_labNickname;

    [NguiBufField(4)]
    private UILabel m_labLevel;

    [NguiBufField(5)]
    private UILabel m_labGameID;

    [NguiBufField(6)]
    private Transform m_btnRefuse;

    [NguiBufField(7)]
    private Transform m_btnAgree;

    public GuildMember Data;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        // 拒绝
        Utils.OnClick(m_btnRefuse, DoRefuse, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        // 同意
        Utils.OnClick(m_btnAgree, DoAgree, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    public void InitView(GuildMember member)
    {
        Data = member;

        m_spHeadPortrait.spriteName = member.HeadPortrait;
        m_spHeadFrame.spriteName = member.HeadFrame;
        m_labVipLevel.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_USERVIP"), member.VipLevel);
        // When the server switch hides names, the nickname label shows a localized string built
        // from the GameID instead.
        m_labNickname.text = Singleton<ServerSwitch>.Instance().ShowPresidentName ? member.NickName : string.Format( Localization.Get("TEXT_PLAYERNICKNAME"), member.GameID);
        m_labLevel.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_USERLEVEL"), member.Level);
        m_labGameID.text = member.GameID.ToString();
    }

    void DoRefuse(GameObject go)
    {
        ApplyHandle(false);
    }

    void DoAgree(GameObject go)
    {
        ApplyHandle(true);
    }

    /// <summary>
    /// 处理请求
    /// </summary>
    void ApplyHandle(bool result)
    {
        // The result flag is true for agree and false for refuse.
        Singleton<GuildMgr>.Instance().ApplyHandle(Data.GameID, result, res =>
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(res.message);
            // The refresh notice goes out whatever the result; only result 0 also marks the member
            // list for reloading.
            Utils.Notify(UIGameMsgType.UINotify_Update_GuildAgreeList);
            if (res.result == 0)
            {
                UIGuildAgreeList.isNeedUpdateMemberList = true;
            }
        });
    }
}
