/*
 * Popup for a received invitation. InitView stores the invite and shows the inviter's name.
 * Confirm quits the current room, and its callback then sits the player down with the stored
 * invite. Both buttons send the switch-invited message.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class UINineTwInvited : UIPopView
{
    [NguiBufField(new int[] { 0 })] private UILabel m_labTip1;

    [NguiBufField(new int[] { 1 })] private Transform m_tfEnsure;

    [NguiBufField(new int[] { 2 })] private Transform m_tfCancel;

    NineRoomInviteInfo m_inviteInfo;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        Utils.OnClick(m_tfCancel, delegate(GameObject go){
            Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_NineTwInvited, null);
        },EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_tfEnsure, delegate(GameObject go) {

            // 先退出当前房间，再响应邀请
            MonoSingleton<NetMgr>.Instance().OnQuitFromRoom(() => {
                // 可以开始挑战
                Singleton<NineTowerMgr>.Instance().RequestSitdownOwnFromMes(m_inviteInfo);
            }, true);

            // Sent right after OnQuitFromRoom is called, not from its callback.
            Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_NineTwInvited, null);
        },EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    public void InitView(NineRoomInviteInfo _inviteInfo) {
        m_inviteInfo = _inviteInfo;

        // The name text is built by GetTextVipName from the inviter's uid and nickname.
        m_labTip1.text = string.Format("[00FF18FF]{0}邀请您共闯", Utils.GetTextVipName(_inviteInfo.Uid, _inviteInfo.NickName));
    }
}
