/*
 * Shows the countdown on a GM message button and can slide the button away with a tween. It
 * listens for clock ticks, keeping only those keyed GMMESSAGEBTN, and for a close message that
 * hides the button.
 */
using FrameWork;
using UnityEngine;

public class UIGMMessageBtn : UIOpenHelper
{
    /// <summary>
    /// 按钮为时间谓词
    /// </summary>
    [SerializeField]
    private UILabel m_labTime;

    /// <summary>
    /// 用于动画移动
    /// </summary>
    [SerializeField]
    private TweenTransform m_tt;

    [SerializeField]
    private Transform m_trEffect;

    void Start()
    {
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Fresh_Time, this, ShowTime);
        Utils.Register(FrameWork.UIGameMsgType.UINotify_CloseGmMessageAndBtn, this, Close);
    }

    /// <summary>
    /// 关闭该按钮及GM面板
    /// </summary>
    /// <param name="obj"></param>
    private void Close(object obj = null)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a
        // message that arrives after destruction does nothing.
        if (null == this)
            return;
        Utils.SetActive(transform, false);
    }

    private void ShowTime(object obj)
    {
        if (obj == null)
        {
            return;
        }

        Clock _clock = (Clock)obj;
        if (_clock == null || _clock.Key != EN_CLOCK_TYPE.GMMESSAGEBTN)
        {
            return;
        }

        m_labTime.text = Utils.FomatTimeType4(_clock.leftSecond);
    }

    public void MoveAnimate()
    {
        // The effect transform is optional, while m_tt must be assigned.
        if (m_trEffect != null)
        {
            Utils.SetActive(m_trEffect, true);
        }
        m_tt.PlayForward();
    }
}
