/*
 * Friend-recruitment panel. Each time it opens it requests counts from FriendRecruitmentMgr and
 * shows them. It also swaps with the recruitment store through UINotify_Switch messages, shows
 * last week's totals, and requests a share code that can be copied to the clipboard. It takes part
 * in the new-player guide pages FriendRecu_26–28 through GuideMgr and the back-key stack.
 */
using UnityEngine;
using FrameWork;
using SimpleJson;

public class UIFriendRecruitment : MonoBehaviour
{
    [NguiBufField(0)]
    Transform m_tfSelf;
    [NguiBufField(1)]
    Transform m_btnClose;
    [NguiBufField(2)]
    UILabel m_labFriendNum;
    [NguiBufField(3)]
    UILabel m_labFriendClosing;
    [NguiBufField(4)]
    UILabel m_labFansNum;
    [NguiBufField(5)]
    UILabel m_labFansClosing;
    [NguiBufField(6)]
    Transform m_btnClosingStore;
    [NguiBufField(7)]
    Transform m_btnClosingLastweek;
    [NguiBufField(8)]
    Transform m_btnShare;
    [NguiBufField(9)]
    Transform m_tflastweekClosing;
    [NguiBufField(10)]
    UILabel m_labLastweekClosing;
    [NguiBufField(11)]
    UILabel m_labLastweekFansClosing;
    [NguiBufField(12)]
    Transform m_btnEnsure;
    [NguiBufField(13)]
    Transform m_tfShareView;
    [NguiBufField(14)]
    Transform m_btnShareCopy;
    [NguiBufField(15)]
    UILabel m_labUrl;
    [NguiBufField(16)]
    UILabel m_labCode;

    
    /// <summary>
    /// Holds the last share response. It stays null until ShareView runs, and Share reads it.
    /// </summary>
    private FriendsRecruitmentData.GetConfigResponse data;
    private GuideMgr m_guideMgr;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        m_guideMgr = Singleton<GuideMgr>.Instance();

        Utils.OnClick(m_btnClose, UIFriendRechargeView_BackMessageEvent,EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnClosingStore, OnOpenStore, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnClosingLastweek, OnOpenLastweek, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnShare, OnOpenShare, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnEnsure, CloseLastweek, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnShareCopy, Share, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // The guide system sends UINotify_Open_BombSelect with an int payload, and OnGuide reacts
        // to it.
        Utils.Register(UIGameMsgType.UINotify_Open_BombSelect, this, OnGuide);
    }

    /// <summary>
    /// Reacts only while the panel is active and only to the FriendRecruitmentBox guide step, which
    /// opens the share view as if the button were tapped.
    /// </summary>
    void OnGuide(object obj)
    {
        if(!gameObject.activeInHierarchy) return;
        if(obj == null)  return;
        if((int)obj == (int)EN_NEWPLAYERGUIDE_ITEM.FriendRecruitmentBox) 
        {
            OnOpenShare(this);
        }
    }

    /// <summary>
    /// The store panel sends UINotify_Switch_FriendsRecruitment when it closes, which brings this
    /// panel back.
    /// </summary>
    void OnOpenStore(object obj) 
    {
        Utils.Notify(UIGameMsgType.UINotify_Switch_FriendsRecruitment_Store, true);
        gameObject.SetActive(false);
    }

    void OnOpenLastweek(object obj) 
    {
        Utils.SetActive(m_tflastweekClosing,true);
        m_labLastweekClosing.text = Singleton<FriendRecruitmentMgr>.Instance().ClosingInfo.ClosingNumLastweek.ToString();
        m_labLastweekFansClosing.text = Singleton<FriendRecruitmentMgr>.Instance().ClosingInfo.FansClosingNumLastweek.ToString();
    }

    void CloseLastweek(object obj) 
    {
        Utils.SetActive(m_tflastweekClosing, false);
    }

    /// <summary>
    /// The request is asynchronous, and ShareView receives the response.
    /// </summary>
    void OnOpenShare(object obj) 
    {
        Singleton<FriendRecruitmentMgr>.Instance().RequestShare(0, ShareView);
    }

    void ShareView(object obj) 
    {
        data = obj as FriendsRecruitmentData.GetConfigResponse;
        Utils.SetActive(m_tfShareView, true);
        // Both labels are formatted with the same localization key. The URL label appends the
        // share code to the download URL.
        m_labCode.text = string.Format(Localization.Get("TEXT_FRIENDRECRUITMENT_CODE"), data.shareCode);
        m_labUrl.text = string.Format(Localization.Get("TEXT_FRIENDRECRUITMENT_CODE"), data.downlaodUrl + data.shareCode);
    }

    void Share(object obj) 
    {
        Utils.SetActive(m_tfShareView, false);
        // This needs the data stored by ShareView.
        string text = Localization.Get("TEXT_FRIENDRECRUITMENT_POP_COPYCODE") + data.downlaodUrl + data.shareCode;
        MonoSingleton<SDKManager>.Instance().CopyTextMsg(text);
        Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_FRIENDRECRUITMENT_POP_COPYCODE");
    }

    /// <summary>
    /// Data is requested again each time the panel opens. The back handler is pushed so the back
    /// key closes the panel.
    /// </summary>
    void OnEnable()
    {
        Singleton<FriendRecruitmentMgr>.Instance().RequestData(InitView);
        MonoSingleton<BackEventMgr>.Instance().PushStack(this.transform, UIFriendRechargeView_BackMessageEvent);
    }

    void InitView(object info) 
    {
        FriendsRecruitmentData.FriendsClosingResponse fcrInfo = info as FriendsRecruitmentData.FriendsClosingResponse;

        m_labFansClosing.text = fcrInfo.FansClosingNum.ToString();
        m_labFansNum.text = fcrInfo.FansNum.ToString();

        m_labFriendClosing.text = fcrInfo.ClosingNum.ToString();
        m_labFriendNum.text = fcrInfo.FriendsNum.ToString();

        // The first-visit guide runs once: the flag is cleared and saved before page FriendRecu_26
        // is queued.
        if (m_guideMgr.NeedNewGuide && m_guideMgr.IsFirstFriendRec)
        {
            m_guideMgr.IsFirstFriendRec = false;
            m_guideMgr.SetGuideStatus();
            m_guideMgr.AddQuery(GuidePage.FriendRecu_26);
        }
    }

    /// <summary>
    /// When the panel closes during guide pages 26–28, the guide moves on and the new-player guide
    /// UI is switched back.
    /// </summary>
    void UIFriendRechargeView_BackMessageEvent(object obj)
    {
        gameObject.SetActive(false);
        if (m_guideMgr.m_curGuidePage == GuidePage.FriendRecu_26 || m_guideMgr.m_curGuidePage == GuidePage.FriendRecu_27 ||
         m_guideMgr.m_curGuidePage == GuidePage.FriendRecu_28)
        {
            m_guideMgr.CheckQuery();
            Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide, null);
        }
    }
}
