/*
 * Maintenance bulletin popup. IntiView fills the title, the period and extra text, works out the
 * seconds left until endTime, and starts a BULLETIN clock. Each clock tick arrives as a
 * UINotify_Fresh_Time message, and OnRefreshTime turns it into the countdown label. Once the
 * countdown reaches zero, OnRefreshTime also calls the stored callback.
 */
using UnityEngine;
using System;

public class UIBulletinBoardView : UIPopView {

    private UILabel m_title;
    private UILabel m_time;
    private UILabel m_remainTime;
    private UILabel m_otherContent;
    private Transform m_ensureBt;
    private TweenScale m_ts;

    private NotifyCallBack m_callBack;

    private int m_remainSeconds;

    void Awake()
    {
        m_title = transform.Find("Frame/Title/Label").GetComponent<UILabel>();
        m_time = transform.Find("Frame/ScrollView/Time").GetComponent<UILabel>();
        m_remainTime = transform.Find("Frame/ScrollView/CountdownTime").GetComponent<UILabel>();
        m_otherContent = transform.Find("Frame/ScrollView/Content").GetComponent<UILabel>();
        m_ensureBt = transform.Find("Frame/ensure");
        m_ts = transform.Find("Frame").GetComponent<TweenScale>();

        Utils.Register(FrameWork.UIGameMsgType.UINotify_Fresh_Time, this, OnRefreshTime);

        UIListener();
    }

    protected override void OnEnable ()
    {
        base.OnEnable();
        // The scale tween replays each time the popup is shown.
        m_ts.PlayForward();
    }

    private void UIListener()
    {
        Utils.OnClick(m_ensureBt, o =>
        {
            gameObject.SetActive(false);
        },EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    public void IntiView(FrameWork.MaintenanceType maintenanceType, 
        string startTime = "2000/10/15 10:00", 
        string endTime = "2000/11/15 16:00",
        string othercontent ="",
        NotifyCallBack callBack = null)
    {
        m_title.text = maintenanceType.ToString();
        m_time.text = string.Format(Localization.Get("TEXT_BULLETIN_03"), startTime, endTime);

        // endTime is parsed with Convert.ToDateTime, so a string it cannot read throws instead of
        // showing the view.
        TimeSpan difference= System.Convert.ToDateTime(endTime) - DateTime.Now;
        // 28800 seconds are taken off the difference; for example, an end time 10 hours away gives
        // 36000 − 28800 = 7200 seconds.
        m_remainSeconds = (int)difference.TotalSeconds - 28800;
        // Clamped so that an end time already passed starts the clock at zero rather than a
        // negative count.
        if(m_remainSeconds < 0)
        {
            m_remainSeconds = 0;
        }

        m_otherContent.text = othercontent;
        m_callBack = callBack;

        Clock.CreateClock(EN_CLOCK_TYPE.BULLETIN, m_remainSeconds,null,null,null,false);
    }


    private void OnRefreshTime(object obj)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        // Every clock shares this message, so null payloads and clocks of other types are skipped.
        if(obj == null)
        {
            return;
        }

        Clock clock = (Clock)obj;
        if (clock.Key != EN_CLOCK_TYPE.BULLETIN)
        {
            return;
        }

        m_remainTime.text = string.Format(Localization.Get("TEXT_BULLETIN_02"), Utils.FomatTimeType3(clock.leftSecond > 0 ? clock.leftSecond : 0));

        // The callback runs on each refresh where leftSecond is at or below zero while the view is
        // active, not only on the first one.
        if(clock.leftSecond <= 0 && m_callBack!=null)
        {
            m_callBack(this.gameObject);
        }
    }
	
}
