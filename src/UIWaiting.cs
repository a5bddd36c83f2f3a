/*
 * WaitingObj holds the settings for one wait: label text, timeout, delay before the spinner shows,
 * a log string and an optional timeout action. UIWaiting shows a blocking background at once and
 * reveals the animated dots after the delay. On timeout it logs, runs the action and closes.
 * CloseWaiting cancels every pending invoke, and it also runs when the object is disabled.
 */
using System;
using UnityEngine;

public class WaitingObj
{
    public float waitTime = 0f;
    public Action action = null;
	public string str = "TEXT_UIWAITING";
	public float time = 5;
	public string extra = string.Empty;

	public WaitingObj (string s, float t, float waitT = 0, string extraStr = "",Action act = null)
	{
		str = s;
		time = t;
        waitTime = waitT;
		// extra is the label key followed by extraStr, and it is only used in the timeout log.
		extra = str + extraStr;
        action = act;
	}
}

public class UIWaiting : MonoBehaviour
{
	private UILabel m_label;
	private Transform m_Go;
	private Transform m_pointPar;
	private Transform m_Box;
    private int m_point;
	private Action m_Action;
	private string m_infoString;
    
	protected void Awake ()
	{
		m_Go = this.transform.Find ("Go");
		m_Box = this.transform.Find ("BG");
		m_label = this.transform.Find ("Go/Sprite/Label").GetComponent<UILabel> ();
		m_pointPar = this.transform.Find ("Go/Point");
	}

	protected void PointChange ()
	{
		for (int i = 0; i < m_pointPar.childCount; i++) {
            // Turns on dots up to index m_point modulo the child count, so with 3 dots the pattern
            // shows 1, 2, 3 dots and then starts again at 1.
            m_pointPar.GetChild(i).gameObject.SetActive(i <= m_point % m_pointPar.childCount);
		}
        m_point++;
	}

	protected void WaitEnd ()
	{
		Debuger.Log ("Request Waiting Too Long Time！！Message is：" + m_infoString);
        if ( m_Action != null )
        {
            m_Action();
        }
        CloseWaiting();
	}

	public void StartWaiting (WaitingObj wo)
	{
		m_Box.gameObject.SetActive (true);
		m_infoString = wo.extra;
		m_label.text = wo.str;
        m_Action = wo.action;
		Invoke ("WaitEnd", wo.time);
        // A negative waitTime shows the dots immediately; zero or more schedules Show after that
        // delay.
        if (wo.waitTime >= 0f)
        {
            Invoke("Show", wo.waitTime);
        }
        else
        {
            this.Show();
        }
	}

	protected void Show ()
	{
		m_Go.gameObject.SetActive (true);
        m_point = 0;
		// The guard keeps a second Show from stacking another repeating invoke.
		if (!IsInvoking ("PointChange")) {
			InvokeRepeating ("PointChange", 0.5f, 0.5f);
		}

	}

	public void CloseWaiting ()
	{
		CancelInvoke ("PointChange");
		CancelInvoke ("WaitEnd");
		CancelInvoke ("Show");
		m_Go.gameObject.SetActive (false);
		m_Box.gameObject.SetActive (false);
		this.gameObject.SetActive(false);
	}

	protected void OnDisable ()
	{
		CloseWaiting ();
	}
}
