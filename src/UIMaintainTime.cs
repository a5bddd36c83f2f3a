/*
 * Shows the maintenance countdown and message, updating on each clock tick keyed MaintainTime. The
 * confirm button and a count reaching zero both only broadcast the close message; the view does
 * not hide itself here.
 */
using FrameWork;
using UnityEngine;

public class UIMaintainTime : MonoBehaviour
{
    #region Define
    [NguiBufField(new int[] { 0 })]
    UILabel m_ServiceTime;  //停机时间

    [NguiBufField(new int[] { 1 })]
    UILabel m_CounhtDown;   //倒计时

    [NguiBufField(new int[] { 2 })]
    UILabel m_BackGroundMessage;    //背景信息展示

    [NguiBufField(new int[] { 3 })]
    Transform m_SureButton; //确定按钮

    #endregion
    
    void Awake()
    {
        // DeSerilize runs first because the click binding below uses m_SureButton, which nothing
        // else in this class assigns.
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(m_SureButton, cancel, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_Fresh_Time, this, OnRefreshTime);
    }

    /// <summary>
    /// 刷新时间
    /// </summary>
    /// <param name="obj"></param>
    private void OnRefreshTime(object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (obj == null)
        {
            return;
        }

        Clock _clock = (Clock)obj;        
        if (_clock.Key != EN_CLOCK_TYPE.MaintainTime)
        {
            return;
        }

        // The count shown is leftSecond minus 28800, so a leftSecond of 30000 is formatted as
        // 1200.
        m_CounhtDown.text = Utils.FomatTime(_clock.leftSecond - 28800);
        m_BackGroundMessage.text = Localization.Get("TEXT_MAINTAINTIME_LABEL") + "\n" + FrameWork.Define.EXTENDINFO;

        if (_clock.leftSecond == 0)
        {
            cancel(null);
        }
    }
    //关闭界面
    private void cancel(GameObject obj)
    {
        Utils.Notify(UIGameMsgType.UINotify_Close_MaintainTime, null);
    }
}
