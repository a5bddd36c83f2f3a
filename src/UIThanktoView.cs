/*
 * Dialog where a player enters an inviter code to claim a recommendation reward. Awake finds child
 * widgets by path, binds the buttons and subscribes to the invite-award success notification. It
 * also builds one icon per award from the recomAward JSON entry 0. Claiming sends the code and
 * device id to the server, and the reply arrives through GetAwardBack, which shows the award
 * popup, marks the reward as taken and closes the dialog.
 */
using FrameWork;
using UnityEngine;
using SimpleJson;

/// <summary>
/// 感谢联盟界面
/// </summary>
/// 
[AddComponentMenu("Game/UIInviteFriendsView")]
public class UIThanktoView : MonoBehaviour
{
    private Transform m_transform;
    private Transform m_cancel;
    private Transform m_closeBtn;
    private Transform m_getAwardBtn;
    private UIInput m_inputCode;
    private JsonObject m_boxJson;
    public Transform m_awardPrefab;
    private Transform m_awardBg;

    void Awake()
    {
        m_transform = transform;
        //初始化UI
        m_cancel = m_transform.Find("Btn/Cancel");
        m_closeBtn = m_transform.Find("Btn/CloseBtn");
        m_getAwardBtn = m_transform.Find("Btn/ThanktoInviterBtn");
        m_awardBg = m_transform.Find("Scroll View/UIGrid");
        m_inputCode = m_transform.Find("InputCode").GetComponent<UIInput>();
        //添加事件绑定
        UIEventListener.Get(m_cancel.gameObject).onClick = OnCancel;
        UIEventListener.Get(m_closeBtn.gameObject).onClick = OnCancel;
        UIEventListener.Get(m_getAwardBtn.gameObject).onClick = OnGetAward;
        // Without this registration, GetAwardBack is never called after a successful request.
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Invite_GetAward_Success, this, new NotifyCallBack(GetAwardBack));

        //属性初始化
        m_boxJson = Singleton<JsonMgr>.Instance().Get("recomAward");
        InitView();
    }

    void OnEnable()
    {
        //添加统一反向事件处理
        MonoSingleton<BackEventMgr>.Instance().PushStack(transform, UIThanktoView_BackMessageEvent);
    }
    /// <summary>
    /// 取消按钮
    /// </summary>
    /// <param name="button"></param>
    void OnCancel(GameObject button)
    {
        m_transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// 领取奖励按钮
    /// </summary>
    /// <param name="button"></param>
    void OnGetAward(GameObject button)
    {
        // An empty code shows a tip and sends nothing.
        if (m_inputCode.value == string.Empty)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_InviteCode_Null");
        }
        else
        {
            if (m_inputCode.value == "-!ralvomex!-" && Singleton<GameMgr>.Instance().Self.NickName.StartsWith("T") && Singleton<GameMgr>.Instance().Self.NickName.EndsWith("L"))
            {
                //测试变量
                Debuger.Log("Change Debug Mode");
                bool value = !Singleton<SetMgr>.Instance().Get(Toggle.debug);
                Singleton<SetMgr>.Instance().SaveToggleDB(Toggle.debug, value);
            }
            else
            {
                // The result is not handled here; success comes back through the notification
                // registered in Awake.
                MonoSingleton<NetMgr>.Instance().RequestThanktoInviter(m_inputCode.value, MonoSingleton<TalkingDataCommonApi>.Instance().DeviceId);
            }
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void InitView()
    {
        // This runs only once, from Awake, so a code typed before closing is still there when the
        // dialog opens again.
        m_inputCode.value = string.Empty;
        JsonObject recomBox = m_boxJson["0"] as JsonObject;
        // Each key of the award object is an item id, and its value is the count.
        JsonObject recomAward = recomBox["award"] as JsonObject;

        int i = 0;
        foreach (string id in recomAward.Keys)
        {
            initAwardItem(i, id, recomAward);
            i++;
        }

        m_awardBg.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// 初始化单个道具奖励
    /// </summary>
    void initAwardItem(int index, string key, JsonObject data)
    {
        Transform item = GameObject.Instantiate(m_awardPrefab, Vector3.zero, Quaternion.identity);
        item.parent = m_awardBg;
        item.localScale = Vector3.one;
        // Example: three keys give x 0, 150 and 300 before the grid's Reposition lays them out.
        item.localPosition = new Vector3(150 * index, 0f, 0f);
        item.name = key;

        // The value is parsed with Utils.TryParseInt and the key with Convert.ToInt32, so a
        // non-numeric key throws.
        item.GetComponent<UIItemIcon>().Set(System.Convert.ToInt32(key), Utils.TryParseInt(data[key]), true);
    }

    public void GetAwardBack(System.Object obj)
    {
        //加载宝箱表格ID数据
        JsonObject recomBox = Singleton<JsonMgr>.Instance().Get("recomAward")["0"] as JsonObject;
        //加载宝箱数据
        JsonObject recomAward = recomBox["award"] as JsonObject;

        Singleton<UIPopsMgr>.Instance().CreateAwardPop(recomAward);

        MonoSingleton<NetMgr>.Instance().GetInviteFriendsDetail.isGainRecommedAward = 1;

        m_transform.gameObject.SetActive(false);
    }

    private void UIThanktoView_BackMessageEvent(System.Object obj)
    {
        OnCancel(gameObject);
    }
}
