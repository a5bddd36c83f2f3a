/*
 * Small-gift popup with two slots: m_one for goods 2003 and m_three for goods 2004. Awake lays out
 * the slots from the cached gift message. InitView asks the server for fresh data, registers each
 * gift's award config and fills the slots.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class UISmallGift: UIActionBase
{
	public Transform m_btnBack;
    public UISmallGiftItem m_one;
    public UISmallGiftItem m_three;

    void Awake()
    {
        Utils.OnClick(m_btnBack, OnBack);
        initPos(Singleton<ActivityGiftMgr>.Instance().SmallGiftMessage);
    }

    //点击关闭按钮
    public void OnClose(object obj)
    {
        // Clears the shared action list first. OnBack, by contrast, only runs the back event.
        UIActionBase.ClearAction();

        OnBackEvent(obj);
    }

    //点击返回
    public void OnBack(object obj)
    {
        OnBackEvent(obj);
    }

    public void InitView()
    {
        Singleton<ActivityGiftMgr>.Instance().requestGetSmallGiftInfo((jo) =>
        {
            Debug.Log("SmallGift data:");
            Debug.Log(jo);
            // Only a result of 0 with a data object builds the view; any other reply is just
            // logged.
            int flag = Utils.GetInt(jo, "result", -1);
            if (flag == 0)
            {
                JsonObject data = Utils.GetJson(jo, "data");
                if (data != null)
                {
				    initUI(data);
				}
			}
        });
    }

    private void initUI(JsonObject json)
    {
        Debug.Log(json);
        JsonObject giftData2003 = Utils.GetJson(json, "2003");
        JsonObject giftData2004 = Utils.GetJson(json, "2004");

        Singleton<HotConfig>.Instance().AddSmallGiftAwardConfig(2003, Utils.GetJson(giftData2003, "awards"));
        Singleton<HotConfig>.Instance().AddSmallGiftAwardConfig(2004, Utils.GetJson(giftData2004, "awards"));

        // When 2003 is shown, m_three sits at x = 250 beside it. Without 2003, m_three moves to
        // the center.
        if (giftData2003.Count > 0)
        {
            m_one.InitView(giftData2003, 2003, this);
            m_one.gameObject.SetActive(true);
            m_three.transform.localPosition = new Vector3(250, 0, 0);
        }
        else
        {
            m_one.gameObject.SetActive(false);
            m_three.transform.localPosition = new Vector3(0, 0, 0);
        }

        if (giftData2004.Count > 0)
        {
            // An empty 2004 entry leaves m_three as it was.
            m_three.InitView(giftData2004, 2004, this);
        }
    }

    public void initPos(SmallGiftMessage msg)
    {
        // Mirrors the layout in initUI, but decides only from whether the cached message has a
        // 2003 entry.
        if (msg == null || msg.giftInfos == null)
            return;

        if (msg.giftInfos.ContainsKey(2003))
        {
            m_one.gameObject.SetActive(true);
            m_three.transform.localPosition = new Vector3(250, 0, 0);
        }
        else
        {
            m_one.gameObject.SetActive(false);
            m_three.transform.localPosition = new Vector3(0, 0, 0);
        }
    }
}
