/*
 * Debug popup for picking a server. Each button calls OnEnterServer with an id, which sets
 * SDKManager's ChannelID (and IsQA149 for id 2), runs the action given to Init, and hides the
 * popup. Init supplies that action and resets IsQA149 to false beforehand.
 */
using UnityEngine;

public class UIChannelInput : UIPopView {

    [NguiBufField(0)]
    Transform m_btnEnterDev;
    [NguiBufField(1)]
    Transform m_btnEnterQA;
    [NguiBufField(2)]
    UIToggle m_toggleOpenNguiDebug;
    [NguiBufField(3)]
    Transform m_btnEnterQA149;


    System.Action m_action;

	// Use this for initialization
	void Awake () {
        // 脚本序列化
        NguiBuf.Instance.DeSerilize(this, this.gameObject);

        Utils.OnClick(m_btnEnterDev, delegate (GameObject go)
        {
            OnEnterServer(1);
        },EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnEnterQA, delegate (GameObject go)
        {
            OnEnterServer(0);
        },EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_btnEnterQA149, delegate (GameObject go)
        {
            OnEnterServer(2);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_toggleOpenNguiDebug.transform, OpenNguiDebug, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
      
    }

    private void OpenNguiDebug(GameObject go = null)
    {
        // Saves the toggle's current value each time it is clicked.
        Singleton<SetMgr>.Instance().SaveToggleDB(Toggle.debug, m_toggleOpenNguiDebug.value);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Every time the popup opens, the debug toggle and its saved value are reset to off.
        m_toggleOpenNguiDebug.value = false;
        Singleton<SetMgr>.Instance().SaveToggleDB(Toggle.debug, false);
    }

    public void Init(System.Action action)
    {
        m_action = action;
        MonoSingleton<SDKManager>.Instance().IsQA149 = false;

    }

    void OnEnterServer(int id)
    {

        // Id 2 sets IsQA149 and uses ChannelID 0; ids 0 and 1 are used directly as ChannelID.
        if (id == 2)
        {
            MonoSingleton<SDKManager>.Instance().IsQA149 = true;
            MonoSingleton<SDKManager>.Instance().ChannelID = 0;
        }
        else
        {
            MonoSingleton<SDKManager>.Instance().ChannelID = id;
        }

        // With no action given, nothing is called, but the popup still hides.
        if (m_action!=null)
        {
            m_action();
        }

        this.gameObject.SetActive(false);
    }

}
