/*
 * GiftItem draws one reward as an icon fitted to 96 by 72, a count and the item name.
 * UISupplyGiftBag shows a supply package: the localized price, the original price and one pooled
 * GiftItem per award. Buying sends a type 1 request with the package step through ActivityGiftMgr.
 * On result 0 it looks up the goods template by the returned goodsID, hands it to
 * RechargeCommonApi.BeforeBuyGoods and hides the popup.
 */
using System;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class GiftItem : MonoBehaviour
{
    [SerializeField]
    private UISprite _spIcon;
    [SerializeField]
    private UILabel _lbNum;
    [SerializeField]
    private UILabel _lbName;

    public void setItem(Item item)
    {
        Utils.SetIcon(this._spIcon, item, -1);
        Utils.ResizeSprit(this._spIcon, 96, 72);
        this._lbNum.text = item.Num.ToString();
        this._lbName.text = item.ItemConfig.Name;
    }
}


public class UISupplyGiftBag : UIActionBase
{
    [SerializeField]
    private Transform _btnClose;
    [SerializeField]
    private Transform _btnBuy;
    [SerializeField]
    private UILabel _lbPrice;
    [SerializeField]
    private UILabel _lbOrgPrice;
    [SerializeField]
    private UIGrid _grid;
    [SerializeField]
    private Transform _item;
    [SerializeField]
    private Transform _spLineation;

    private Utils.SimplePool<Transform> _itemPool;
    private SupplyPackageInfo _info;


    private void Awake()
    {
        Utils.OnClick(_btnClose, onClose, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(_btnBuy, onBuy, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        _itemPool = new Utils.SimplePool<Transform>(this._item);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // initView only adds icons, so the previous package's items are cleared each time the
        // popup is shown.
        this._itemPool.DestoryAll();
    }

    public void initView(SupplyPackageInfo info)
    {
        this._info = info;
        // The localized format string receives the price as argument {0}.
        this._lbPrice.text = string.Format(Localization.Get("TEXT_SUPPLYGIFT_01"), info.price);
        // The original-price label is built from fixed text instead of a Localization key.
        this._lbOrgPrice.text = "原价:" + info.orgPrice.ToString() + "元";
        foreach (Item item in info.awardList)
        {
            this.initItem(item);
        }
        this._grid.Reposition();
    }

    private void initItem(Item item)
    {
        Transform obj = _itemPool.Create(item.ItemTemplateId.ToString(), _grid.transform, Vector3.zero, null);
        obj.GetComponent<GiftItem>().setItem(item);
    }

    /// <summary>
    /// Only deactivates the object; there is no close animation and no back event.
    /// </summary>
    public void onClose(UnityEngine.Object obj)
    {
        Utils.SetActive(transform, false);
    }

    public void onBuy(UnityEngine.Object obj)
    {
        JsonObject param = new JsonObject();
        param["type"] = 1;
        param["step"] = _info.step;
        Singleton<ActivityGiftMgr>.Instance().requestGetSupplyPackage(param, delegate (GetSupplyPackageInfo res)
        {
            // A null response leaves the popup open so the player can press buy again.
            if (res == null)
            {
                return;
            }

            // Any non-zero result also leaves the popup open and starts no purchase.
            if (res.result == 0)
            {
                MonoSingleton<RechargeCommonApi>.Instance().BeforeBuyGoods(TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic[res.supplyInfo.goodsID]);
                Utils.SetActive(transform, false);
            }
        });
    }
}
