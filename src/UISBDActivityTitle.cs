/*
 * Shows two title icons, spear and shield, in full colour or grey according to
 * TitleOnlineQueryMgr.SBDTitleSatus entries 1 and 2. Awake binds fields, registers InitView for
 * the refresh message and asks the manager to check status. It then hooks both icons to open the
 * instruction UI and paints once using the values the manager holds at that moment; the refresh
 * message repaints later. The two tip methods take a GameObject and a bool: they fill a tip label
 * from localized text and show or hide its panel.
 */
using UnityEngine;
using FrameWork;

public class UISBDActivityTitle : MonoBehaviour
{
    [NguiBufField]
    private UISprite m_spSpear;
    [NguiBufField]
    private UISprite m_spShield;
    [NguiBufField]
    private Transform m_tfSpeark;
    [NguiBufField]
    private Transform m_tfShield;
    [NguiBufField]
    private UILabel m_labSpeark;
    [NguiBufField]
    private UILabel m_labShield;

    public void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_RefreshSBDAchieveBroadCastPop, this, InitView);
        Singleton<TitleOnlineQueryMgr>.Instance().CheckSBDTitleSatus();

        Utils.OnClick(m_spSpear.transform, (GameObject go) => {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UISBDINSTRUCT);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_spShield.transform, (GameObject go) => {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UISBDINSTRUCT);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        InitView();
    }

    private void InitView(object obj = null)  
    {
        // Index 1 drives the spear and index 2 the shield. False greys the icon; true restores
        // opaque white, which leaves the sprite's own colours.
        if (!Singleton<TitleOnlineQueryMgr>.Instance().SBDTitleSatus[1])
        {
            m_spSpear.color = Define.Gray;
        }
        else
        {
            m_spSpear.color = new Color(1f, 1f, 1f, 1f);
        }
        if (!Singleton<TitleOnlineQueryMgr>.Instance().SBDTitleSatus[2])
        {
            m_spShield.color = Define.Gray;
        }
        else
        {
            m_spShield.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    private void ShowSpearkTip(GameObject bt, bool b)
    {
        // The same format key is filled with TEXT_MAINVIEW_41 when the status is true and with
        // TEXT_MAINVIEW_42 otherwise; b alone decides whether the tip panel is visible.
        if (Singleton<TitleOnlineQueryMgr>.Instance().SBDTitleSatus[1])
        {
            m_labSpeark.text = string.Format(Localization.Get("TEXT_MAINVIEW_39"), Localization.Get("TEXT_MAINVIEW_41"));
        }
        else
        {
            m_labSpeark.text = string.Format(Localization.Get("TEXT_MAINVIEW_39"), Localization.Get("TEXT_MAINVIEW_42"));
        }
        Utils.SetActive(m_tfSpeark, b);
    }

    private void ShowShieldTip(GameObject bt, bool b)
    {
        if (Singleton<TitleOnlineQueryMgr>.Instance().SBDTitleSatus[2])
        {
            m_labShield.text = string.Format(Localization.Get("TEXT_MAINVIEW_40"), Localization.Get("TEXT_MAINVIEW_41"));
        }
        else
        {
            m_labShield.text = string.Format(Localization.Get("TEXT_MAINVIEW_40"), Localization.Get("TEXT_MAINVIEW_42"));
        }
        Utils.SetActive(m_tfShield, b);
    }
}
