/*
 * Popup that sends a private message to Target. Send posts the input text with Target's uid.
 * Result 0 shows a success popup and closes the view; -8 shows the server's message and opens the
 * gold charge selection 1.5 seconds later; any other result shows the server's message. OnDisable
 * clears the input, so the view opens empty each time.
 */
using FrameWork;
using SimpleJson;
using System.Collections;
using UnityEngine;

/// <summary>
/// 发送私信界面.
/// </summary>
public class UIPrivateMessage : UIPopBase
{

    /// <summary>
    /// 目标
    /// </summary>
    public Player Target { get; set; }

    /// <summary>
    /// 输入框.
    /// </summary>
    [SerializeField]
    private UIInput m_input;

    /// <summary>
    /// 发送按钮.
    /// </summary>
    [SerializeField]
    private Transform m_spSendBtn;


    /// <summary>
    /// 关闭按钮
    /// </summary>
    [SerializeField]
    private Transform m_spCloseBtn;

    // Use this for initialization
    void Start()
    {
        Utils.OnClick(m_spCloseBtn, OnBackEvent,EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_spSendBtn,Send,EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    private void Send(object obj = null)
    {
        // Target must be set before sending; UIOtherPlayerDashBoard assigns it when it opens this
        // view.
        MonoSingleton<NetMgr>.Instance().SendPrivateMessage(Target.Uid, m_input.value, (json) =>
        {
            int result = Utils.GetInt(json, "result", -1);
            int target = Utils.GetInt(json, "target", -1);
            string message = Utils.GetString(json, "message", string.Empty);

            Debug.Log(json);
            switch (result)
            {
                case 0:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_PRIVATEMESSAGE_TIP5");
                    OnBackEvent(null);
                    break;
				case -8:
					Singleton<UIPopsMgr>.Instance().CreateNormalPop(message);
					// The charge panel opens 1.5 seconds after the message popup appears.
					StartCoroutine(OpenChargePanel(1.5f));
					break;
				default:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop(message);
                    break;
            }
        });
    }

	private IEnumerator OpenChargePanel(float time)
	{
		yield return new WaitForSeconds(time);
		MonoSingleton<RechargeCommonApi>.Instance().SetChargeSelectView(CHARGE_TYPE.Gold);
	}
	protected override void OnDisable()
    {
        base.OnDisable();
        // Clears the input so a reopened view starts empty.
        m_input.value = string.Empty;
    }
}
