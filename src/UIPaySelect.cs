/*
 * Payment-method popup. Init shows the goods price with a yuan suffix and the goods description.
 * It then binds the Alipay and WeChat buttons to SDKManager.Pay with that goods entry and the
 * method string.
 */
using UnityEngine;

/// <summary>
/// 支付选择标签(代替手机自身的支付方式) 
/// </summary>
public class UIPaySelect : UIPopView
{
    [SerializeField]
    private Transform m_trAlipayBtn;//支付宝支付方式

    [SerializeField]
    private Transform m_trWechatBtn;//微信支付方式

    [SerializeField]
    private Transform m_trCloseBtn;//退出选择标签

    [SerializeField]
    private UILabel m_labMoneyCount;//钱数显示

    [SerializeField]
    private UILabel m_labGood; //商品类型

    void Start()
    {
        Utils.OnClick(m_trCloseBtn, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    /// <summary>
    /// 根据购买商标类型 判断 拉起支付界面
    /// </summary>
    /// <param name="goodInfo"></param>
    public void Init(GoodsTemplate goodInfo)
    {
        //设置支付内容
        m_labMoneyCount.text = goodInfo.Price.ToString() + "元";
        m_labGood.text =  goodInfo.Desc;
        //设置点击回调
        Utils.OnClick(m_trAlipayBtn, (o) => { MonoSingleton<SDKManager>.Instance().Pay(goodInfo, "alipay"); }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_trWechatBtn, (o) => { MonoSingleton<SDKManager>.Instance().Pay(goodInfo, "wechat"); }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
}
