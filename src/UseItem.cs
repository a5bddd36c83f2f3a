/*
 * Carries out one request to use an item, buying it from the shop first when the bag cannot supply
 * it. StartUse stores the JSON data, the display flag and the count, then either uses the item
 * from Bag and calls RealUse, or falls through to TryToBuyItem. TryToBuyItem checks the player's
 * currency and sends a purchase request; a successful response calls RealUse with the values
 * StartUse stored. RealUse sends the use request through NetMgr and raises the use-item
 * notification. doWhenUse runs on the use path, and doWhenFailToUse runs from the shortage popup's
 * callback.
 */
using FrameWork;
using SimpleJson;
using System;
//extra

public class UseItem
{
    public int ItemId;

    private int mShopId;

    public MallTemplate goodTem;

    public ItemTemplate itemTem;

    private Action mdoWhenUse;

    private Action mdoWhenFailToUse;

    private JsonObject mData;

    private bool mShowRightNow;

	private int m_itemNumber = 1; 

    /// <summary>
    /// Both templates are looked up by id here; TryToBuyItem handles a null goodTem by showing a
    /// shortage popup instead of buying.
    /// </summary>
    public UseItem(int itemId, int shopId, Action doWhenUse = null, Action doWhenFailToUse = null)
    {
        this.ItemId = itemId;
        this.itemTem = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[itemId];

        this.mShopId = shopId;
        this.goodTem = TemplateMgr<MallTemplateMgr, MallTemplate>.Dic[this.mShopId];
        
        this.mdoWhenUse = doWhenUse;
        this.mdoWhenFailToUse = doWhenFailToUse;
    }

    public void StartUse(JsonObject js = null, bool ShowRightNow = false, int number = 1)
    {
        this.mData = js;
        this.mShowRightNow = ShowRightNow;
		this.m_itemNumber = number;

        // A true result goes straight to RealUse; any false result takes the purchase path.
        if (Singleton<Bag>.Instance().UseItem(this.ItemId, number))
        {
            this.RealUse();
        }
        else
        {
            this.TryToBuyItem();
        }
    }

    private void TryToBuyItem()
    {
        if (this.goodTem == null)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("道具数量不足");
            return;
        }

        Player me = Singleton<GameMgr>.Instance().Self;

        // Buying is possible only when cost item 1001 is covered by Money or cost item 2001 is
        // covered by Diamond; any other cost id makes canBuy false. For example, a cost of 500 of
        // item 1001 with Money at 400 gives false and leads to FailToBuy.
        bool canBuy = (this.goodTem.CostItemId == 1001 && me.Money >= (ulong)this.goodTem.CostItemNums) || 
                        (this.goodTem.CostItemId == 2001 && me.Diamond >= (ulong)this.goodTem.CostItemNums);

        if (canBuy)
        {
            this.BuyItem(me);
        }
        else
        {
            this.FailToBuy();
        }
    }

    private void FailToBuy()
    {
        // The popup text names the missing cost item. Its callback runs the failure callback
        // first, then opens the recharge view with CHARGE_TYPE.Gold for 1001 or CHARGE_TYPE.Diamod
        // for 2001.
        PopObj obj = new PopObj
        {
            Type = PopType.NormalPopView,
            TextKey = string.Format(Localization.Get("LACK_OF_ITEM"), FrameWork.TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[this.goodTem.CostItemId].Name),
            CallBack = delegate(object o)
            {
                if (this.mdoWhenFailToUse != null)
                {
                    this.mdoWhenFailToUse();
                }
                if (this.goodTem.CostItemId == 1001)
                {
                    Utils.Notify(UIGameMsgType.UINotify_Open_RechargeView, CHARGE_TYPE.Gold);
                }
                else if (this.goodTem.CostItemId == 2001)
                {
                    Utils.Notify(UIGameMsgType.UINotify_Open_RechargeView, CHARGE_TYPE.Diamod);
                }
            }
        };

        Singleton<UIPopsMgr>.Instance().CreatePop(obj);
    }

    private void BuyItem(Player player)
    {
        JsonObject js = new JsonObject();
        js["uid"] = player.Uid;
        js["goodsId"] = mShopId;
        // The response arrives later through ResponseBuyData, which relies on the fields StartUse
        // already set.
        MonoSingleton<Net>.Instance().Request(RequestPro.buyGoodsFromShop, js, new Action<JsonObject>(ResponseBuyData));
    }


    private void RealUse()
    {
        // With mShowRightNow set, doWhenUse runs right after the request is sent, without waiting;
        // otherwise it is handed to NetMgr to invoke. Counts above 1 go through
        // OnUseMoreThanOneProps, which is not given mData.
        if (mShowRightNow)
        {
            if (this.m_itemNumber > 1)
            {
                MonoSingleton<NetMgr>.Instance().OnUseMoreThanOneProps(ItemId, this.m_itemNumber);
            }
            else
            {
                MonoSingleton<NetMgr>.Instance().RequestUseProps(ItemId, 0, mData);
            }

            if (this.mdoWhenUse != null)
            {
                this.mdoWhenUse();
            }
        }
        else
        {
            if (this.m_itemNumber > 1)
            {
                MonoSingleton<NetMgr>.Instance().OnUseMoreThanOneProps(ItemId, this.m_itemNumber, this.mdoWhenUse);
            }
            else
            {
                MonoSingleton<NetMgr>.Instance().RequestUseProps(ItemId, 0, mData, this.mdoWhenUse);
            }
        }
        Utils.Notify(UIGameMsgType.UINotify_Use_Item, this.ItemId);
    }


    protected void ResponseBuyData(JsonObject msg)
    {
        buyGoodsFromShop result = new buyGoodsFromShop(msg);

        // A failed purchase ends here silently, and neither callback runs.
        if (result.result)
        {
            this.RealUse();
        }
        else
        {
            return;
        }
    }
}
