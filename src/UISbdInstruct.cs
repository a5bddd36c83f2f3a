/*
 * Popup that shows, once in Awake, whether two titles are held. SBDTitleSatus index 1 drives the
 * spear sprite and label, and index 2 drives the shield ones. A false entry gives a gray sprite
 * with the TEXT_SBD_NOHAVE text; a true one gives white with TEXT_SBD_HAVE.
 */
using UnityEngine;

public class UISbdInstruct : UIPopView
{
    [NguiBufField(0)]
    Transform m_tfCancle;
    [NguiBufField(1)]
    UISprite m_spSpear;
    [NguiBufField(2)]
    UISprite m_spShield;
    [NguiBufField(3)]
    UILabel m_labSpeark;
    [NguiBufField(4)]
    UILabel m_labShield;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        // Cancel only deactivates the object, and Awake runs once per object, so showing it again
        // does not re-read the title status.
        Utils.OnClick(m_tfCancle, (go) =>
        {
            Utils.SetActive(transform, false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        if (!Singleton<TitleOnlineQueryMgr>.Instance().SBDTitleSatus[1])
        {
            m_spSpear.color = FrameWork.Define.Gray;
            m_labSpeark.text = Localization.Get("TEXT_SBD_NOHAVE");
        }
        else
        {
            m_spSpear.color = new Color(1, 1, 1, 1);
            m_labSpeark.text = Localization.Get("TEXT_SBD_HAVE");
        }

        if (!Singleton<TitleOnlineQueryMgr>.Instance().SBDTitleSatus[2])
        {
            m_spShield.color = FrameWork.Define.Gray;
            m_labShield.text = Localization.Get("TEXT_SBD_NOHAVE");
        }
        else
        {
            m_spShield.color = new Color(1, 1, 1, 1);
            m_labShield.text = Localization.Get("TEXT_SBD_HAVE");
        }
    }
}
