/*
 * On-screen countdown. OnInitTime sets the starting value and starts it, FixedUpdate lowers it by
 * one for each accumulated second and destroys the object once it reaches zero, and a quit-room
 * notification hides it.
 */
using FrameWork;
using System;
using UnityEngine;

public class UIFixScreenCD : MonoBehaviour
{
    private Transform m_transform;
    private UILabel m_timeText;
    private TweenScale m_tween;
    private float m_time;
    private float m_clock;
    private bool m_isStart;

    private void Awake()
    {
        this.m_transform = base.transform;
        this.m_timeText = this.m_transform.Find("Time").GetComponent<UILabel>();
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Player_Quit_Room, this, new NotifyCallBack(this.OnQuit));
    }

    /// <summary>
    /// Example: OnInitTime(3) shows 3, then 2, 1 and 0 at steps of about one second, and the step
    /// after 0 is shown destroys the object. The clock is reset to 0, so any time beyond a full
    /// second is dropped.
    /// </summary>
    private void FixedUpdate()
    {
        if (this.m_isStart)
        {
            if (this.m_time <= 0f)
            {
                this.m_isStart = false;
                UnityEngine.Object.DestroyObject(base.gameObject);
            }
            this.m_clock += Time.deltaTime;
            if (this.m_clock >= 1f)
            {
                this.m_time -= 1f;
                this.m_timeText.text = this.m_time.ToString();
                this.m_clock = 0f;
            }
        }
    }

    public void OnInitTime(float time)
    {
        this.m_time = time;
        this.m_timeText.text = this.m_time.ToString();
        this.m_isStart = true;
    }

    /// <summary>
    /// Only hides the object; the countdown state is kept.
    /// </summary>
    private void OnQuit(object obj)
    {
        if (base.gameObject.activeInHierarchy)
        {
            base.gameObject.SetActive(false);
        }
    }
}
