/*
 * Share button whose New marker reflects claimable invite reward boxes. Invite details are
 * requested on Awake and on each enable. When the details message arrives, CheckInviteNew
 * broadcasts a flush message, and OnFlush applies it to the marker while active. A click reports a
 * button event and requests the invite home page.
 */
using System;
using UnityEngine;
using SimpleJson;
using FrameWork;

/// <summary>
/// 分享
/// </summary>
public class UIShareButton : MonoBehaviour {
    private Transform m_tansform;
    private Transform m_newMark;

    #region Function

    #region Unity
    private void Awake()
    {
        m_tansform = transform;
        m_newMark = m_tansform.Find("New");
        Utils.OnClick(m_tansform, OnOpenInviteFriendView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Flush_Share_New, this, OnFlush);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_InviteFriendsHomePageDetail, this, CheckInviteNew);
        MonoSingleton<NetMgr>.Instance().RequesInviteFriendsDetail();

    }

    private void OnChangeStatus()
    {
        // Hides the button on each enable while appraisal mode is on.
        gameObject.SetActive(!Singleton<VersionSwitch>.Instance().OpenAppraisal);
    }

    private void OnFlush(object obj)
    {
        if (gameObject.activeInHierarchy)
        {
            m_newMark.gameObject.SetActive((bool)obj);
        }
    }

    void OnEnable()
    {
        OnChangeStatus();
        MonoSingleton<NetMgr>.Instance().RequesInviteFriendsDetail();
    }

    public void CheckInviteNew(object obj)
    {
        InviteFriendsDetail detail = MonoSingleton<NetMgr>.Instance().GetInviteFriendsDetail;

        JsonObject config = Singleton<JsonMgr>.Instance().Get("recomAward");
        // Checks one fewer box than recomAward holds, reading keys "1", "2" and so on; e.g. a
        // config of 4 entries checks keys 1 to 3.
        for (int i = 0; i < config.Count - 1; i++)
        {
            // The first box with status 1 sends true and stops. If none qualify or details are
            // missing, false is sent.
            if (detail != null && detail.boxStatus != null && detail.boxStatus.Count > i && Convert.ToInt32(detail.boxStatus["" + (i + 1)]) == 1)
            {
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Flush_Share_New, true);
                return;
            }
        }
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Flush_Share_New, false);
    }

    private void OnOpenInviteFriendView(GameObject obj)
    {
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerClickButtonEvents("大厅之【好友招募】");
        MonoSingleton<NetMgr>.Instance().RequesInviteFriendsHomePage();
    }

    #endregion

    #endregion
}
