/*
 * Shows a reconnect countdown: after InitView the label counts down 60 seconds in FixedUpdate,
 * retrying the connection at growing intervals. When the count runs out the status is set to
 * failed and a one-button popup offers only logout. OnConnectResult ends the countdown, hiding the
 * view on a reconnected, connected or logged-in result and popping the result key otherwise.
 */
using UnityEngine;

public class UIReconnectView : MonoBehaviour
{
    //单个UI的重连时间
    float[] _ReconnectTime = new float[]{6,7,8,9,10};

    UILabel m_timeLabel;

    GameObject m_tipWin;
    //重连次数
    int m_reconnectCount;
    //重连UI显示时间
    float m_totleTime;
    //每次重连的时间
    float m_reconnectTime;
    void Awake()
    {
        m_reconnectCount = 0;
        m_totleTime = 60;
        m_timeLabel = transform.Find("tip/time").GetComponent<UILabel>();
    }

    public void OnConnectResult(object obj)
    {
        // Zeroing the total time stops FixedUpdate from counting or retrying until InitView sets
        // it again.
        m_totleTime = 0;
        m_reconnectTime = 0;
        m_reconnectCount = 0;
        m_timeLabel.transform.parent.gameObject.SetActive(false);
        string result = obj.ToString();
        if (result == GameStatus.GameStatus_Reconnected.ToString() ||
            result == GameStatus.GameStatus_ConnectorConnected.ToString() ||
            result == GameStatus.GameStatus_AccountLogined.ToString() 
            )
        {
            gameObject.SetActive(false);
        }
        else
        {
            Onpop(result);
        }
    }

    private void Onpop(string key)
    {
        UIMgr.Instance().DestoryUI(EN_UI_TYPE.TWOBUTTONPOPVIEW);
        UIMgr.Instance().DestoryUI(EN_UI_TYPE.ONEBUTTONPOP);
        PopObj obj = new PopObj();
        obj.Type = FrameWork.PopType.Button1PopView;
        obj.TextKey = key;
        // The popup's only action logs out, whatever key it shows.
        obj.CallBack = (o)=> {
            SDKManager.Instance().Logout();
        };
        Singleton<UIPopsMgr>.Instance().CreatePop(obj);
        gameObject.SetActive(gameObject);
    }
    public void InitView()
    {
        m_reconnectCount = 0;
        m_reconnectTime = 0;
        m_timeLabel.transform.parent.gameObject.SetActive(true);
        m_totleTime = 60;
        m_timeLabel.text = m_totleTime.ToString();
        m_tipWin = null;
        UIMgr.Instance().DestoryUI(EN_UI_TYPE.TWOBUTTONPOPVIEW);
        UIMgr.Instance().DestoryUI(EN_UI_TYPE.TWOBUTTONMAJORPOP);
        UIMgr.Instance().DestoryUI(EN_UI_TYPE.TWOBUTTONPOPVIEWINPOP);
        UIMgr.Instance().DestoryUI(EN_UI_TYPE.ONEBUTTONPOP);
    }

    void FixedUpdate()
    {
        if (gameObject.activeInHierarchy)
        {
            if (m_totleTime > 0) 
            {
                m_timeLabel.text = Mathf.FloorToInt(m_totleTime).ToString();
                m_totleTime -= Time.deltaTime;
                if (m_totleTime <= 0)
                {
                    Debuger.Log("网络连接失败....");
                    Main.Instance().GameStatus = GameStatus.GameStatus_ReconnectFailed;
                    Onpop(""+GameStatus.GameStatus_ReconnectFailed);
                }
                else
                {
                    m_reconnectTime += Time.deltaTime;
                    // Waits follow _ReconnectTime by retry count and stay at 10 seconds once the
                    // table runs out, so retries come about 6, 13, 21, 30, 40 and 50 seconds in,
                    // before the 60-second limit ends the countdown.
                    float reconnectTime = (m_reconnectCount) >= _ReconnectTime.Length ? 10.0f : _ReconnectTime[m_reconnectCount];
                    if (m_reconnectTime >= reconnectTime)
                    {
                        Main.Instance().GameStatus = GameStatus.GameStatus_Reconnected;
                        Net.Instance().Reconnect();
                        // The wait restarts after each retry, so every interval is measured from
                        // the previous attempt.
                        m_reconnectTime = 0;
                        m_reconnectCount++;
                    }
                }

            }
        }
    }
}
