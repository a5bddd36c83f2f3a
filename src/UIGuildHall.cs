/*
 * Drives the guild hall panel, which shows the guild summary, currency labels, the player's
 * contribution, and buttons whose state depends on rank and puzzle lock. Awake binds the fields
 * and wires the close, detail-toggle and treasure buttons. It also subscribes the refresh methods
 * to notifications for money, diamond, own guild info and new applications. OnEnable calls those
 * same methods directly so the panel is current each time it is shown. It then registers a
 * back-event handler that hides the panel.
 */
using System;
using UnityEngine;
using FrameWork;

public class UIGuildHall : MonoBehaviour
{
    [NguiBufField(0)]
    private Transform m_tfClose;
    [NguiBufField(1)]
    private Transform m_tfGuildInfo;
    [NguiBufField(2)]
    private Transform m_tfGuildDetail;
    [NguiBufField(3)]
    private Transform m_tfShowDetail;
    [NguiBufField(4)]
    private UILabel m_labMoney;
    [NguiBufField(5)]
    private UILabel m_labDiamond;
    [NguiBufField(6)]
    private UILabel m_labContribution;
    [NguiBufField(7)]
    private Transform m_btnSetting;
    [NguiBufField(8)]
    private Transform m_btnPromotion;
    [NguiBufField(9)]
    private Transform m_btnUpgrade;
    [NguiBufField(10)]
    private Transform m_btnTreasure;
    [NguiBufField(11)]
    private Transform m_btnExchange;
    [NguiBufField(12)]
    private Transform m_tfNew;

    private GuildMember m_memberInfo;
    private GuildInfo m_guildInfo;
    private Player m_player;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_player = Singleton<GameMgr>.Instance().Self;
        Utils.OnClick(m_tfClose, (GameObject go) => gameObject.SetActive(false), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // The detail view toggles on its current activeInHierarchy state, and OnEnable resets it
        // to hidden on each show.
        Utils.OnClick(m_tfShowDetail, (GameObject go) => Utils.SetActive(m_tfGuildDetail, !m_tfGuildDetail.gameObject.activeInHierarchy), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnTreasure, (GameObject go) => Singleton<InviteRoomMgr>.Instance().CheckRoomExist(false), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_Change_Money, this, OnChangeMoney);
        Utils.Register(UIGameMsgType.UINotify_Change_Diamond, this, OnChangeDiamond);
        Utils.Register(UIGameMsgType.UINotify_Update_GuildSelfInfo, this, UpdateGuildSelfInfo);
        Utils.Register(UIGameMsgType.UINotify_Update_GuildApplyNew, this, UpdateNewApply);
    }

    private void OnEnable()
    {
        UpdateGuildSelfInfo();
        UpdateNewApply();
        OnChangeMoney();
        OnChangeDiamond();
        Utils.SetActive(m_tfGuildDetail, false);
        // Pushing this transform onto the back-event stack lets the back action hide the panel the
        // same way the close button does.
        MonoSingleton<BackEventMgr>.Instance().PushStack(transform, delegate(System.Object go)
        {
            Utils.SetActive(transform, false);
        });
    }

    /// <summary>
    /// The default null parameter lets this method serve both as a notification handler and as a
    /// direct call from OnEnable.
    /// </summary>
    private void UpdateGuildSelfInfo(System.Object obj = null)
    {
        m_memberInfo = Singleton<GuildMgr>.Instance().SelfMemberInfo;
        m_guildInfo = Singleton<GuildMgr>.Instance().SelfGuildInfo;
        m_tfGuildInfo.GetComponent<UIGuildInfo>().InitView(m_guildInfo);
        //是会长可设置
        Utils.SetActive(m_btnSetting, m_memberInfo.Post == GuildPost.President);
        Utils.SetActive(m_btnUpgrade, m_memberInfo.Post == GuildPost.President);
        Utils.SetActive(m_btnPromotion, m_memberInfo.Post == GuildPost.President);
        m_labContribution.text = m_memberInfo.Contribution.ToString();
        //加锁状态
        Utils.SetActive(m_btnExchange.Find("Lock"), m_guildInfo.IsPuzzleLocked);
        m_btnExchange.GetComponent<UITexture>().color = m_guildInfo.IsPuzzleLocked ? Define.Gray : Color.white;
    }

    private void OnChangeMoney(System.Object obj = null)
    {
        m_labMoney.text = Utils.FormartGoldNum(m_player.Money);
    }

    private void OnChangeDiamond(System.Object obj = null)
    {
        m_labDiamond.text = Utils.FormartGoldNum(m_player.Diamond);
    }

    private void UpdateNewApply(System.Object obj = null)
    {
        Utils.SetActive(m_tfNew, Singleton<GuildMgr>.Instance().HaveNewApply);
    }
}
