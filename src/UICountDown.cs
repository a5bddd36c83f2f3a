/*
 * Shows a whole-second countdown on a label, replaying a scale tween on each tick, and blanks the
 * label when the player quits the room.
 */
using FrameWork;
using UnityEngine;

/**
 * 倒记时
 **/
public class UICountDown : MonoBehaviour
{
    public UILabel m_count;                     // widget
    public TweenScale m_tween;

    private float m_time;                       // 总计时间
    private float m_clock;                      // 计时器
    private bool m_isStart;                     // 开启倒计时

    void Awake()
    {
        m_count.text = string.Empty;
        Utils.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, OnQuit);
    }

    //玩家退出房间
    void OnQuit(object obj)
    {
        if (!gameObject.activeInHierarchy) return;
        m_count.text = string.Empty;
    }

    /**
     * 开始计时
     **/
    public void OnStart(float time)
    {
        m_time = time;
        m_count.text = m_time.ToString();
        m_isStart = true;
    }

    void FixedUpdate()
    {
        if (m_isStart)
        {
            if (m_time <= 0)
            {
                m_isStart = false;
                m_count.text = string.Empty;
            }

            // Inside FixedUpdate, Time.deltaTime is the fixed step, and resetting m_clock to 0
            // drops any overshoot past one second. OnStart(3) shows 3, then 2, 1 and 0 a second
            // apart, and the next step clears the label and stops.
            m_clock += Time.deltaTime;
            if (m_clock >= 1)
            {
                m_time--;
                m_count.text = m_time.ToString();

                m_tween.ResetToBeginning();
                m_tween.PlayForward();

                m_clock = 0;        // reset
            }
        }
    }
}
