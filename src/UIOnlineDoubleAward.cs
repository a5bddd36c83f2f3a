/*
 * Popup offering an online reward either normally or doubled. The normal button hides the popup
 * and runs the callback set through SetNormalGetAward. The double button hides it and asks for the
 * diamond recharge view, and cancel only hides it. InitView shows the award icon, twice its count
 * and the total online minutes needed.
 */
using UnityEngine;
using FrameWork;
using System;
/// <summary>
/// 在线奖励 双倍领取
/// </summary>
public class UIOnlineDoubleAward : MonoBehaviour
{
    private Action m_Action;//普通领取回调
    void Awake()
    {
        Transform normalGetButton = transform.Find("Container/NormalButton");
        Transform doubleGetButton = transform.Find("Container/DoubleButton");
        Transform cancel = transform.Find("Container/Cancel");

        UIEventListener.Get(normalGetButton.gameObject).onClick = OnNormalGetAward;
        UIEventListener.Get(doubleGetButton.gameObject).onClick = OnDoubleGetAward;
        UIEventListener.Get(cancel.gameObject).onClick = OnClose;
    }
    /// <summary>
    /// 设置普通领取委托函数
    /// </summary>
    /// <param name="action"></param>
    public void SetNormalGetAward(Action action)
    {
        m_Action = action;
    }
    public void InitView(OnLineTemplate line)
    {
        Transform CardTrans = transform.Find("Container/AwardCard");

        //UI物品 数量 可获得时间 初始化
        UISprite Icon = CardTrans.Find("ImageBg/Icon").GetComponent<UISprite>();
        UILabel timeLab = CardTrans.Find("ImageBg/timeLab").GetComponent<UILabel>();
        Utils.SetIcon(Icon, line.AwardItem, 90);
        CardTrans.Find("ImageBg/NumLab").GetComponent<UILabel>().text = (2 * line.AwardItem.Num).ToString();
        //UI时间显示
        int count = 0;
        // Total wait is the sum of Times for IDs 0 through line.ID, shown in whole minutes; Times
        // of 300 and 600 give 900 seconds, shown as 15 for ID 1. Every ID in that range must be in
        // the template dictionary.
        for (int i = 0; i <= line.ID; i++)
            count += TemplateMgr<OnLineTemplateMgr, OnLineTemplate>.Dic[i].Times;
        timeLab.text = string.Format(Localization.Get("TEXT_ONLINEDOUBLEAWARD_02"), (count / 60).ToString());
    }

    void OnNormalGetAward(GameObject sender)
    {
        gameObject.SetActive(false);
        if (m_Action != null) m_Action();
    }

    void OnDoubleGetAward(GameObject sender)
    {
        gameObject.SetActive(false);
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_RechargeView, FrameWork.CHARGE_TYPE.Diamod);
    }

    void OnClose(GameObject sender)
    {
        gameObject.SetActive(false);
    }
}
