/*
 * Shows one guild room invitation and, when clicked, joins the invited room. InitView stores the
 * message and fills the portrait, frame, post marks, name and content; Goto then picks the join
 * path by room type.
 */
using System;
using UnityEngine;
using FrameWork;

/// <summary>
/// 公会邀请消息控件
/// </summary>

public class UIGuildInviteMessage : MonoBehaviour
{
    [NguiBufField(0)]
    private UISprite m_spHeadPortrait;
    [NguiBufField(1)]
    private UISprite m_spHeadFrame;
    [NguiBufField(2)]
    private Transform m_tfPresident;
    [NguiBufField(3)]
    private Transform m_tfAdmin;
    [NguiBufField(4)]
    private UILabel m_labNickName;
    [NguiBufField(5)]
    private UILabel m_labContent;

    private GuildMessage m_message;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(transform, Goto, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    private void Goto(UnityEngine.Object obj)
    {
        //龙窝
        if (m_message.RoomType == 1)
        {
            Singleton<DragonNestMgr>.Instance().CheckLimit(m_message.Token, (DragonNestType)(1 - m_message.TableType), CheckRoomMeth.JoinRoom, null);
        }
        else if (m_message.RoomType == 0)
        {
            // For the player's own invitation, the token is used directly as the invite code; for
            // anyone else's, it is passed to the room-number input view. Room types other than 0
            // and 1 do nothing.
            if (m_message.Userid == Singleton<GameMgr>.Instance().Self.Uid)
            {
                Singleton<InviteRoomMgr>.Instance().InviteCode = m_message.Token;
                Singleton<InviteRoomMgr>.Instance().OnRequestJoinRoom(65535, string.Empty);
            }
            else
            {
                MonoSingleton<UIMgr>.Instance().OpenInviteRoomInputNo(m_message.Token, 65535, string.Empty);
            }
        }
    }

    public void InitView(GuildMessage message)
    {
        m_message = message;
        m_spHeadPortrait.spriteName = message.HeadPortrait;
        m_spHeadFrame.spriteName = message.HeadFrame;
        Utils.SetActive(m_tfPresident, message.Post == GuildPost.President);
        Utils.SetActive(m_tfAdmin, message.Post == GuildPost.Admin);
        m_labNickName.text = Singleton<ServerSwitch>.Instance().ShowPresidentName ? message.NickName : Localization.Get("TEXT_PLAYERNICKNAME", message.Userid);
        m_labContent.text = message.Content;
    }
}
