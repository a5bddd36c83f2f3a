/*
 * Shows an offer to buy a gold bundle, with its gold amount and a cooldown text. It listens for
 * two notices: a cooldown tick that rewrites the timer, and a buy success that hides this view and
 * queues the phone-credit view. initView must run before buying, because the buy button and the
 * success handler both read the stored info.
 */
using UnityEngine;
using FrameWork;
using System;

public class UIFiveYuanBill : UIActionBase
{
    [SerializeField]
    private Transform _btnClose;
    [SerializeField]
    private Transform _btnBuy;
    [SerializeField]
    private UILabel _lbGoldNum;
    [SerializeField]
    private UILabel _lbCDTime;

    private FiveBillInfo _info;
    private static Action arb;

    void Awake()
    {
        Utils.OnClick(_btnClose, onClose, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(_btnBuy, onBuy, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_fiveYuanCDTime, this, refreshCDTime);
        Utils.Register(UIGameMsgType.UINotify_BuyFiveYuanBillSucc, this, toGetPhoneBill);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    public void initView(FiveBillInfo info)
    {
        _info = info;
        _lbGoldNum.text = info.award.Num + "金币";
        _lbCDTime.text = string.Empty;
    }

    public void refreshCDTime(object obj)
    {
        // The notice payload must be the remaining seconds, boxed as an int.
        int cdSec = (int)obj;
        _lbCDTime.text = Utils.FomatTimeType4(cdSec);
    }

    /// <summary>
    ///第三步 跳出来获取话费界面
    /// </summary>
    public void toGetPhoneBill(object obj)
    {
        // Sets the info's progress to 2, then queues the phone-credit view through
        // UIPopBase.AddAction so it opens after this view is hidden.
        _info.progress = 2;
        Utils.SetActive(transform, false);
        UIPopBase.AddAction(() =>
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.GETPHONEBILL).GetComponent<UIGetPhoneBill>().initView(0);
        });
    }

    public void onClose(UnityEngine.Object obj)
    {
        OnBackEvent(obj);
    }

    public void onBuy(UnityEngine.Object obj)
    {
        // Looks up the goods template by the stored goods ID and passes it to the recharge API.
        // Success arrives later as the buy-success notice.
        MonoSingleton<RechargeCommonApi>.Instance().BeforeBuyGoods(TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic[_info.goodsID]);
    }
}
