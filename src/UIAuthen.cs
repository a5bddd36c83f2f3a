/*
 * Real-name entry panel that checks both fields are filled and sends them to the server. On
 * success it shows the reward, refreshes verification and closes. Closing it any other way reports
 * the player as a tourist. m_closeAction is handed to the award pop on success and run directly on
 * a manual close.
 */
using UnityEngine;
using UIGameMsg = FrameWork.UIGameMsgType;
using System;

public class UIAuthen : UIPopView
{
    [SerializeField]
    private UIInput m_ipRealName;
    [SerializeField]
    private UIInput m_ipIDNum;

    [SerializeField]
    private Transform m_trEnsureBtn;
    [SerializeField]
    private Transform m_trCloseBtn;

    [SerializeField]
    private UIGrid m_gdBtn;

    private Action m_closeAction;

    void Awake()
    {
        Utils.OnClick(m_trEnsureBtn, Ensure, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_trCloseBtn, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_gdBtn.repositionNow = true;
    }

    /// <param name="isShowClose">防沉迷验证拉起的面板不需要关闭按钮</param>
    public void Init(bool isShowClose = true, Action action = null)
    {
        // Inputs are cleared on each Init so no text from an earlier showing remains.
        m_closeAction = action;
        Utils.SetActive(m_trCloseBtn, isShowClose);
        m_ipRealName.value = string.Empty;
        m_ipIDNum.value = string.Empty;
    }

    private void Ensure(System.Object obj = null)
    {
        string name = m_ipRealName.value;
        string cardID = m_ipIDNum.value;

        // Only emptiness is checked here; any other rejection comes back in the server's result.
        if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(cardID))
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ANTIINDULGENCE_TIP");
            return;
        }

        MonoSingleton<NetMgr>.Instance().SendAuthenInfo(name, cardID, jo =>
        {
            AuthenInfo authenInfo = new AuthenInfo(jo);
            if (authenInfo.result == 0)
            {
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(authenInfo.items, null, m_closeAction);
                MonoSingleton<SDKManager>.Instance().GetVerifiedInfo(null);
                Utils.Notify(UIGameMsg.UINotify_Refresh_AuthenStatus, true);
                // Calls the base close directly, so the override's tourist report and close action
                // are skipped; the action already went to the award pop.
                base.OnBackEvent(null);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(authenInfo.errMsg);
            }
        });
    }
    protected override void OnBackEvent(System.Object obj)
    {
        base.OnBackEvent(obj);
        Singleton<AntiIndulgenceMgr>.Instance().NotifyServeTourist();//游客关闭验证 防沉迷通知服务器
        if (m_closeAction != null)
        {
            m_closeAction();
        }
    }
}
