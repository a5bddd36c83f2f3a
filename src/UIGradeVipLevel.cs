/*
 * VIP level-up popup: SetUpType flags UIPopBase as playing, replays the scale tween, plays the
 * level-up sound, shows the new level and reports the player's VIP through TalkingDataCommonApi.
 * Either the end of the tween or the confirm button closes it with OnClose(0f).
 */
using UnityEngine;
using FrameWork;

public class UIGradeVipLevel : UIPopBase
{
    Transform m_frame;
    TweenScale m_ts;
    Transform m_vipFrame;
    Transform m_levelFrame;
    UILabel m_vip;
    UILabel m_level;
    Transform m_sureButton;
    void Awake()
    {
        m_sureButton = transform.Find("ShowFrame/SureButton");
        m_frame = transform.Find("ShowFrame");
        m_ts = m_frame.GetComponent<TweenScale>();
        m_level = transform.Find("ShowFrame/VIPShow/VIPImage/Level").GetComponent<UILabel>();

        m_ts.SetOnFinished(delegate () { OnClose(0f); });
        Utils.OnClick(m_sureButton, delegate (GameObject g)
        {
            OnClose(0f);

        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    public void SetUpType(int level)
    {
        UIPopBase.isPlaying = true;
        m_ts.Replay();
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_022_SHENGJI);

        m_level.text = level.ToString();
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerVipLevelEvents(Singleton<GameMgr>.Instance().Self.VIP);
    }
}
