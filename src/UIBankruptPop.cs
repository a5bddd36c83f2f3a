/**********************************************************
*	类名: UIBankruptPop
*	描述：破产弹框界面
*	创建时间：2016-04-20
**********************************************************/
using FrameWork;
using UnityEngine;

public class UIBankruptPop : UIPopView
{
    [NguiBufField(0)]
    UILabel m_content;
    [NguiBufField(1)]
    Transform m_goahead;
    [NguiBufField(2)]
    UISprite m_awardIcon;
    [NguiBufField(3)]
    UILabel m_awardName;
    
    private FrameWork.GuideGetAwardType m_guideType;
    
    void Awake()
    {
        // 脚本序列化
        NguiBuf.Instance.DeSerilize(this, this.gameObject);

        Utils.OnClick(m_goahead, OnGoahead, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        // Money-change notices can come in at any time; OnMonetyChange decides whether they close
        // the popup.
        Utils.Register(UIGameMsgType.UINotify_Change_Money, this, OnMonetyChange);
        Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, OnCloseView);        //玩家退出房间，关闭界面 
    }

    public void InitView(FrameWork.GuideGetAwardType guidType)
    {
        // Kept so that OnGoahead can pass the same guide type to UIMainScene when the player
        // leaves the room.
        m_guideType = guidType;
        switch (m_guideType)
        {
            case GuideGetAwardType.TURNTABLE:
                m_awardIcon.spriteName = "icon_lunpan_dt";
                m_awardName.text = Localization.Get("TEXT_MAINVIEW_31");
                break;
            case GuideGetAwardType.DAILYSIGN:
                m_awardIcon.spriteName = "icon_Sign";
                m_awardName.text = Localization.Get("TEXT_MAINVIEW_23");
                break;
            case GuideGetAwardType.LUCKYPACKET:
                m_awardIcon.spriteName = "icon_redpacket";
                m_awardName.text = Localization.Get("TEXT_MAINVIEW_24");
                break;
            case GuideGetAwardType.MISSION:
                m_awardIcon.spriteName = "icon_Task";
                m_awardName.text = Localization.Get("TEXT_MAINVIEW_05");
                break;
            // Other guide types leave the icon and name as they already were.
            default:
                break;
        }
    }

    void OnCloseView(object o)
    {
        gameObject.SetActive(false);
    }

    void OnMonetyChange(object o)
    {
        // A hidden popup ignores money changes.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        // Only a positive balance closes the popup; a balance of zero keeps it open.
        if (GameMgr.Instance().Self.Money > 0)
        {
            OnCloseView(o);
        }
    }

    void OnGoahead(object o)
    {
        // The guide type is stored on UIMainScene before QuitRoom, so it is already set when the
        // room is left.
        UIMainScene.GuidType = m_guideType;
        GameMgr.Instance().QuitRoom(GameType.Room_Bankrupt);
    }
}
