/*
 * Rookie package popup. On each enable it reads the current package id from RechargeCommonApi,
 * fills a grid with one card per package entry, and shows the summed item value and the purchase
 * price. A gun item gets a battery card with stats and a detail button, and every other item gets
 * an item icon. Buying first confirms the package id with RechargeCommonApi, and only on success
 * starts the purchase and closes. The shared ROOKIE clock drives the countdown and closes the
 * popup when it runs out.
 */
using FrameWork;
using System.Collections.Generic;
using UnityEngine;
using static Utils;

public class UIRookiePackage : UIPopView
{
    Transform mTransformClose;
    Transform mTransformPurchase;
    UIGrid mGrid;
    Transform mBattery;
    Transform mItem;
    UILabel mLabelRemainingTime;
    UILabel mLabelPurchasePrice;
    UILabel mLabelTotalPrice;

    /// <summary>
    /// The same id is the key into both the rookie package table and the goods table.
    /// </summary>
    int mRookiePackageId;
    /// <summary>
    /// Id of the last gun entry built by InitItem; OnViewDetail opens the forge view for it.
    /// </summary>
    int mBatteryId;
    RookiePackageTemplate mRookiePackageTemplate;
    List<RookiePackageItem> mRookiePackageList;
    GoodsTemplate mGoodsTemplate;

    SimplePool<Transform> mBatteryPool;      //炮台item池
    SimplePool<UIItemIcon> mItemPool;        //其他item池

    private void Awake()
    {
        mTransformClose = transform.Find("UIFrame/PriClose");
        mTransformPurchase = transform.Find("UIFrame/PriPurchase");
        mGrid = transform.Find("UIFrame/Package/PriGrid").GetComponent<UIGrid>();
        mBattery = transform.Find("GO/PriBattery");
        mItem = transform.Find("GO/UIItemIcon");
        mLabelRemainingTime = transform.Find("UIFrame/Remaining/PriTime").GetComponent<UILabel>();
        mLabelPurchasePrice = transform.Find("UIFrame/PriPurchase/PriPrice").GetComponent<UILabel>();
        mLabelTotalPrice = transform.Find("UIFrame/TotalPrice/Label").GetComponent<UILabel>();

        mBatteryPool = new SimplePool<Transform>(mBattery);
        mItemPool = new SimplePool<UIItemIcon>(mItem);

        mTransformClose.OnClick(OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        mTransformPurchase.OnClick(OnPurchase, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        // Both handlers are registered once in Awake. FreshRemainingTime ignores ticks while the
        // popup is inactive.
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Fresh_Time, this, FreshRemainingTime);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Player_Quit_Room, this, OnBackEvent);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        mRookiePackageId = MonoSingleton<RechargeCommonApi>.Instance().mRookiePackageInfo.id;
        mRookiePackageTemplate = TemplateMgr<RookiePackageTemplateMgr, RookiePackageTemplate>.Dic[mRookiePackageId];
        mRookiePackageList = mRookiePackageTemplate.Package;
        mGoodsTemplate = TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic[mRookiePackageId];
        // Both pools are cleared on each enable, so showing the popup again does not duplicate
        // cards.
        mBatteryPool.DestoryAll();
        mItemPool.DestoryAll();
        int totalPrice = 0;
        // Ends true only when no entry is a gun. Entries without an item template are still added
        // to the total.
        bool hasGoodsItem = true;

        foreach (RookiePackageItem item in mRookiePackageList)
        {
            InitItem(item);
            totalPrice += item.Price;
            if (hasGoodsItem)
            {
                ItemTemplate template = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[item.Id];
                if (template != null)
                {
                    if (template.Type == ItemType.Gun)
                    {
                        hasGoodsItem = false;
                    }
                }
            }
        }
        mGrid.Reposition();
        mLabelTotalPrice.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_11"), totalPrice);
        // The total-price frame sits at x 60 without a gun card and at x 179 with one.
        if (hasGoodsItem)
        {
            mLabelTotalPrice.transform.parent.localPosition = new Vector3(60, -82, 0);
        }
        else
        {
            mLabelTotalPrice.transform.parent.localPosition = new Vector3(179, -82, 0);
        }
        // The button shows the goods table price, not the summed item value computed above.
        mLabelPurchasePrice.text = string.Format(Localization.Get("TEXT_CHARGESUCCESS_05"), mGoodsTemplate.Price);
    }

    private void InitItem(RookiePackageItem item)
    {
        Transform obj;
        UISprite spriteIcon;
        // Entries whose id has no item template are skipped and get no card.
        ItemTemplate itemTemplate = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[item.Id];
        if (itemTemplate != null)
        {
            if (itemTemplate.Type == ItemType.Gun)
            {
                obj = mBatteryPool.Create(item.Id.ToString(), mGrid.transform, Vector3.zero, null);
                spriteIcon = obj.Find("PriIcon").GetComponent<UISprite>();
                spriteIcon.spriteName = itemTemplate.Icon;
                spriteIcon.GetComponent<UISprite>().ResizeSprit(80, 80);
                mBatteryId = item.Id;
                // The stats id is the item id with the digit 1 appended, so item 1234 reads stats
                // entry 12341.
                GunAttitudeTemplate gunAttitudeTemplate = TemplateMgr<GunAttitudeTemplateMgr, GunAttitudeTemplate>.Dic[Utils.TryParseInt(item.Id.ToString() + "1")];

                // Speed is shown as 550 minus the template speed, while critical and score bonus
                // are scaled by 100.
                obj.Find("Describe/PriLabel").GetComponent<UILabel>().text = string.Format(Localization.Get("TEXT_ROOKIE_05"), 550 - gunAttitudeTemplate.speed, gunAttitudeTemplate.critical * 100, gunAttitudeTemplate.socreAdd * 100);
                obj.Find("PriViewDetail").OnClick(OnViewDetail, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
                obj.Find("PriName").GetComponent<UILabel>().text = itemTemplate.Name;
            }
            else
            {
                UIItemIcon iconItem = mItemPool.Create(item.Id.ToString(), mGrid.transform, Vector3.zero, null);
                iconItem.Set(new Item(item.Id, item.Num), true);
                iconItem.transform.Find("Name").GetComponent<UILabel>().text = itemTemplate.Name;
            }
        }
    }

    private void OnPurchase(GameObject go)
    {
        // The purchase starts only after the id check succeeds; on failure a popup shows and this
        // popup stays open.
        MonoSingleton<RechargeCommonApi>.Instance().CheckCurRookiePackageId(mRookiePackageId, (isSuccess) =>
        {
            if (isSuccess)
            {
                MonoSingleton<RechargeCommonApi>.Instance().BeforeBuyGoods(TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic[mRookiePackageId]);
                OnBackEvent(null);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_GET_ROOKIE_PACKAGE_ERROR");
            }
        });
    }

    private void FreshRemainingTime(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        Clock temp = (Clock)obj;
        if (temp.Key != EN_CLOCK_TYPE.ROOKIE)
            return;
        // When the ROOKIE clock reaches zero, the popup closes itself.
        if (temp.leftSecond <= 0)
        {
            OnBackEvent(null);
        }
        else
        {
            mLabelRemainingTime.text = string.Format(Localization.Get("TEXT_ROOKIE_04"), temp.leftSecond.FomatTime());
        }
    }

    private void OnViewDetail(GameObject obj)
    {
        // The forge view opens only when the gun table has the battery id, and the popup is closed
        // first.
        if (TemplateMgr<GunTemplateMgr, GunTemplate>.Dic.CheckID(mBatteryId))
        {
            OnBackEvent(null);
            Utils.Notify(UIGameMsgType.UINotigy_Open_Forge_View, mBatteryId);
        }
    }
}
