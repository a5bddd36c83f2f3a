/*
 * Shows a payment-method chooser for one goods item. SetPayMessage fills in the product name and
 * price. Either method button records the chosen fee type, destroys the dialog and passes the
 * stored goods to the SDK Pay call. The back button, and the back-stack entry pushed in OnEnable,
 * also destroy the dialog. The static instance points at the first copy created, and FeeTypeJinLi
 * exposes the last chosen method.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIChargeSelect : MonoBehaviour
{
    private Transform m_transform;
    private Transform m_wechat;
    private Transform m_aliPay;
    private Transform m_back;
    private UILabel m_amount;       //数量          
    private UILabel m_productName;  //产品名称

    private static UIChargeSelect _instance = null;
    /// <summary>
    /// Returns the first instance whose Awake ran; later copies leave it unchanged.
    /// </summary>
    public static UIChargeSelect Instance() { return _instance; }
    private GoodsTemplate m_tempalte;
    private int m_goodsType; //0代表充值  3代表藏宝阁
    private JingliFeeType m_feetype; //计费后台标记
    public JingliFeeType FeeTypeJinLi { get { return m_feetype; } }

    /// <summary>
    /// Guards against double taps: a method button is ignored until ClickDelay re-arms it one
    /// second later.
    /// </summary>
    private Boolean isClick = true;

    void Awake()
    {
        if (_instance == null)
            _instance = this;

        m_transform = this.transform;
        m_wechat = m_transform.Find("Framework/Grid/WeChat/Go");
        m_aliPay = m_transform.Find("Framework/Grid/AliPay/Go");
        m_back = m_transform.Find("Framework/Back");
        m_productName = m_transform.Find("Framework/ProductName/Label").GetComponent<UILabel>();
        m_amount = m_transform.Find("Framework/Amount/Label").GetComponent<UILabel>();

        UIEventListener.Get(m_wechat.gameObject).onClick = GotoWeChat;
        UIEventListener.Get(m_aliPay.gameObject).onClick = GotoAliPay;
        UIEventListener.Get(m_back.gameObject).onClick = GotoAway;
    }

    void OnEnable()
    {
        // Registers GotoAway with the back-event stack so that back handling closes this dialog.
        MonoSingleton<BackEventMgr>.Instance().PushStack(m_transform, GotoAway);
    }

    //返回事件 直接摧毁 如果有二级判定 什么 暂时直接返还到游戏 外面直接摧毁
    void GotoAway(object obj)
    {
        Destroy(gameObject);
    }

    void GotoWeChat(object obj)
    {
        if (isClick)
        {
            isClick = false;
            StartCoroutine("ClickDelay");
            // Unity defers Destroy to the end of the frame, so the fee type and Pay call below
            // still run in this call.
            Destroy(this.gameObject);
            m_feetype = JingliFeeType.WeChat;
            // Both methods make the same Pay call; the chosen method is carried only by m_feetype,
            // which other code can read through FeeTypeJinLi.
            MonoSingleton<SDKManager>.Instance().Pay(m_tempalte, string.Empty);
        }
    }

    void GotoAliPay(object obj)
    {
        if (isClick)
        {
            isClick = false;
            StartCoroutine("ClickDelay");
            Destroy(this.gameObject);
            m_feetype = JingliFeeType.AliPay;
            MonoSingleton<SDKManager>.Instance().Pay(m_tempalte, string.Empty);
        }
    }

    IEnumerator ClickDelay()
    {
        yield return new WaitForSeconds(1);
        isClick = true;
        StopCoroutine("ClickDelay");
    }

    public void SetPayMessage(GoodsTemplate template, int goodstype)
    {
        m_tempalte = template;
        m_goodsType = goodstype;
        // The dialog shows only the template's description and price; m_goodsType is stored
        // alongside them.
        m_productName.text = template.Desc;

        m_amount.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_05"), template.Price);
    }
}
