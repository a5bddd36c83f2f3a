/*
 * Selection popup with buttons for the player info view, the forge, the chat emoji panel and back.
 * Each button except the player info one also sends the notice that closes this popup. Init places
 * the popup at a given position and may show a pointing hand, once per account, when
 * KUANG_NU_FEI_DAN can be upgraded from level 1.
 */
using UnityEngine;
using FrameWork;

public class UIRagePaoTaiSelect : MonoBehaviour
{
    [NguiBufField(0)]
    Transform m_RageView;
    [NguiBufField(1)]
    Transform m_PaoTaiView;
    [NguiBufField(2)]
    Transform m_BackButton;
    [NguiBufField(3)]
    Transform m_hand;
    [NguiBufField(4)]
    Transform m_ChatView;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        Utils.OnClick(m_RageView, (o) =>
        {
            Utils.Notify(UIGameMsgType.UINotify_Open_PlayerInfo_View, 1);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_PaoTaiView, (o) =>
        {
            // Only room 1070 switches on the nuclear war update instead of opening the forge.
            if (Singleton<GameMgr>.Instance().RoomId == 1070)
                Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarUpdate, true);
            else
                Utils.Notify(UIGameMsgType.UINotigy_Open_Forge_View);

            Utils.Notify(UIGameMsgType.UINotify_Close_RagePaoTaiSelect_View);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_ChatView, (o) =>
        {
            Utils.Notify(UIGameMsgType.UINotify_Close_RagePaoTaiSelect_View);
            // The chat UI is shown and its emoji panel opened straight away through its UIChat
            // component.
            MonoSingleton<UIMgr>.Instance().ShowUI(EN_UI_TYPE.UICHAT, true).GetComponent<UIChat>().onShowEmoji();
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_BackButton, (o) =>
        {
            Utils.Notify(UIGameMsgType.UINotify_Close_RagePaoTaiSelect_View);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // The chat button stays visible only while VersionSwitch.OpenChat is true.
        Utils.SetActive(m_ChatView, Singleton<VersionSwitch>.Instance().OpenChat);
    }

    public void Init(Vector3 pos)
    {
        // The hand is hidden on every Init, so only Guide can show it.
        Utils.SetActive(m_hand, false);

        transform.position = pos;

        if (Singleton<RageSkillMgr>.Instance().CheckUpGradeItem(EN_RAGESKILL_TYPE.KUANG_NU_FEI_DAN, 1) && Singleton<GameMgr>.Instance().Self.CurRageSkill!=null)
            Guide();
    }

    private void Guide()
    {
        string str = "rageGuideUpStar_select";
        // The "rageGuideUpStar_select" record is written right after the hand is shown, so each
        // uid sees it once.
        if (!Singleton<RageGuideMgr>.Instance().CheckAcount(str, Singleton<GameMgr>.Instance().Self.Uid))
        {
            Utils.SetActive(m_hand, true);
            Singleton<RageGuideMgr>.Instance().SetGuideData(str, Singleton<GameMgr>.Instance().Self.Uid);
        }
    }
}
