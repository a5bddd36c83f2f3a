/*
 * Popup that shows an anti-addiction title and message and decides what its ensure button does;
 * AntiIndulgenceMgr.CreatePop fills it through Set.
 */
using FrameWork;
using System;
using UnityEngine;

public class UIAntiIndulgenceTip : UIPopBase
{
    public enum SKIPTYPE
    {
        TIMEREASON, CHARGERESON,
    }

    [SerializeField]
    private UILabel m_labTitle;
    [SerializeField]
    private UILabel m_labContent;
    [SerializeField]
    private Transform m_trEnsureBtn;

    [SerializeField]
    private UIGrid m_gd;

    private void Start()
    {
        // The refresh message's payload is cast to bool, so every sender must pass a bool.
        Singleton<GameMgr>.Instance().Register(FrameWork.UIGameMsgType.UINotify_Refresh_AuthenStatus, this, o =>
        {
            MonoSingleton<UIMgr>.Instance().ShowUI(EN_UI_TYPE.UIANTIINDULGENCEPOP, (bool)o);
        });
    }

    private void OnTimeReasonPopSkip(System.Object obj = null)
    {
        OnBackEvent(obj);
    }

    private void OnChargeReasonPopSkip(System.Object obj = null)
    {
        OnBackEvent(obj);
        // Buys the goods last stored by AntiIndulgenceMgr.Trigger, after the pop has closed.
        MonoSingleton<RechargeCommonApi>.Instance().BuyGoods(Singleton<AntiIndulgenceMgr>.Instance().currentTemplate);
    }

    public void Set(string title, string content, SKIPTYPE skipType, Action<System.Object> ensureAction)
    {
        m_labTitle.text = title;
        m_labContent.text = content;

        // Without an action the button closes the pop; with one, the button only runs the action
        // and leaves closing to it.
        if (ensureAction == null)
        {
            Utils.OnClick(m_trEnsureBtn, new UIEventListener.VoidDelegate(OnBackEvent), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }
        else
        {
            Utils.OnClick(m_trEnsureBtn, (o) =>
            {
                ensureAction(o);

            }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }
        m_gd.repositionNow = true;
    }
}
