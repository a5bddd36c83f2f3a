/*
 * Client side of friend recruitment: fetches config, recruitment info, shop goods and order
 * records through NetMgr, caching parsed responses and handing them to UI callbacks. Buying
 * mirrors ExchangeShop: RequestBuy checks the network and the Intimacy balance, then type 1 goods
 * go to a confirmation pop, and other goods go through the contact-info lookup, which fills
 * ExchangeShop's fields, and the award view before Buy sends the request. OnBuyResp always gives
 * the raw response to the caller first. CheckFriendCom reads FriendConfig, so RequestConfig must
 * have completed before it is called.
 */
using System;
using UnityEngine;
using FrameWork;
using SimpleJson;
public class FriendRecruitmentMgr :Singleton<FriendRecruitmentMgr>
{
    /// <summary>
    /// ClosingInfo, GoodList and FriendConfig are replaced on each matching response.
    /// </summary>
    public FriendsRecruitmentData.FriendsClosingResponse ClosingInfo;
    public FriendsRecruitmentData.GetGoodsListResponse GoodList;
    public FriendsRecruitmentData.GetBuyRecardListResponse RecardList;
    public FriendsRecruitmentData.GetConfigResponse FriendConfig;
    public FriendRecruitmentMgr()
    {
        
    }

    public void RequestConfig()
    {
        MonoSingleton<NetMgr>.Instance().RequestFriendConfig((msg) =>
        {
            OnConfigResponse(msg);
        });
    }

    void OnConfigResponse(JsonObject msg)
    {
        FriendConfig = new FriendsRecruitmentData.GetConfigResponse(msg);
    }

    //发送好友召集信息
    public void RequestData(Action<object> action)
    {
        MonoSingleton<NetMgr>.Instance().RequestFriendInfo((msg) =>
        {
            OnDataResponse(msg, action);
        });
    }

    void OnDataResponse(JsonObject msg, Action<object> uiaction)
    {
        ClosingInfo = new FriendsRecruitmentData.FriendsClosingResponse(msg);
        // The callback receives the same object that was just cached.
        uiaction(ClosingInfo);
    }

    //请求好友召集商店物品信息
    public void RequestStoreData(Action<object> action)
    {
        MonoSingleton<NetMgr>.Instance().RequestFriendGoodsList((msg) =>
        {
            OnStoreDataResponse(msg, action);
        });
    }

    void OnStoreDataResponse(JsonObject msg,Action<object> uiaction)
    {
        GoodList = new FriendsRecruitmentData.GetGoodsListResponse(msg);
        uiaction(GoodList);
    }
    //测试请求邀请链接 留着换账号的时候用
    public void RequestShare(int shareType, Action<object> action)
    {
        // No request is sent and shareType is not used; the callback gets the cached FriendConfig,
        // which is null until RequestConfig has responded.
        OnShareUrlResponse(null, action);
    }

    void OnShareUrlResponse(JsonObject msg, Action<object> action)
    {
        action(FriendConfig);
    }

    public void RequestBuy(FriendsRecruitmentData.GoodsData goods, Action<JsonObject> action)
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_NET");
            return;
        }
        ItemTemplate costItem = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[goods.costItem];
        // The balance is always checked against Intimacy whatever costItem is; costItem only
        // supplies the name in the pop.
        if (GameMgr.Instance().Self.Intimacy < (ulong)goods.costNum)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("EXCHANGEHINT_009", costItem.Name);
            return;
        }
        //检查是否可以提货
        if(TemplateMgr<MallTemplateMgr, MallTemplate>.Dic.CheckID(goods.id))
        {
            MallTemplate template = TemplateMgr<MallTemplateMgr, MallTemplate>.Dic[goods.id];
            // This branch uses the mall template's Type, while GoAwardExchange, Buy1 and Buy
            // branch on goods.goodType; goods whose id is not a mall template produce no request
            // and no pop.
            if (template.Type != 1)
            {
                // 话费券兑换时需要显示的信息
                ExchangeShopOfItem(goods, action);
            }
            else
                Buy1(goods, action);
        }
    }


    //检查是否符合兑换需求，进行输入
    public void ExchangeShopOfItem(FriendsRecruitmentData.GoodsData id, Action<JsonObject> action)
    {
        // Contact details are stored into ExchangeShop because Buy reads them from there; an empty
        // name opens the info form first.
        MonoSingleton<NetMgr>.Instance().SetOrGetExchangeInfo(2, (jo) =>
        {
            ExchangeInfo info = new ExchangeInfo(jo);
            Singleton<ExchangeShop>.Instance().ExchangePhoneNum = info.phoneNum;
            Singleton<ExchangeShop>.Instance().ExchangePhoneName = info.name;
            Singleton<ExchangeShop>.Instance().ExchangePhoneAddress = info.addr;
            if (string.IsNullOrEmpty(info.name))
            {
                // The id was already checked against the mall templates in RequestBuy.
                MallTemplate template = TemplateMgr<MallTemplateMgr, MallTemplate>.Dic[id.id];
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIHFRECHARGEINFO).GetComponent<UIHFRechargeInfo>().GetExchangeInfo(template, () =>
                {
                    GoAwardExchange(id, action);
                });
            }
            else
            {
                GoAwardExchange(id, action);
            }
        });
    }

    public void GoAwardExchange(FriendsRecruitmentData.GoodsData id,Action<JsonObject> action)
    {
        // goodType 1 goes to the confirmation pop; other types pick an exchangeType in the award
        // view and skip confirmation.
        if (id.goodType == 1)
        {
            Buy1(id, action);
        }
        else
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIAWARDEXCHANGE).GetComponent<UIAwardExchange>().InitView1(TemplateMgr<MallTemplateMgr, MallTemplate>.Dic[id.id], (exchangeType) =>
            {
                Buy1(id, action, exchangeType);
            });
        }
    }
    //这里调用请求前 要提示玩家确认本次购买
    public void Buy1(FriendsRecruitmentData.GoodsData goods, Action<JsonObject> action, int exchangeType = 0)
    {
        // For goodType 1 the confirmed Buy gets the default exchangeType 0; other types send at
        // once with the chosen exchangeType.
        if (goods.goodType == 1)
        {
            ItemTemplate costItem = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[goods.costItem];
            string costStr = costItem.Name + "X" + goods.costNum;
            ItemTemplate goodsItem = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[goods.itemId];
            string goodsStr = goodsItem.Name + "X" + goods.counts;
            PopObj pop = new PopObj();
            pop.Type = PopType.Button2PopView;
            pop.TextKey = "TEXT_BEFORE_BUY_GOODS";
            pop.args = new string[] { costStr, goodsStr };
            pop.CallBack = (System.Object o) =>
            {
                Buy(goods, action);
            };
            Singleton<UIPopsMgr>.Instance().CreatePop(pop);
        }
        else
        {
            Buy(goods, action, exchangeType);
        }
    }
    public void Buy(FriendsRecruitmentData.GoodsData goods, Action<JsonObject> action, int exchangeType = 0)
    {
        JsonObject data = new JsonObject();
        data["uid"] = GameMgr.Instance().Self.Uid;
        data["goodsId"] = goods.id;
        // channelId is always sent here, and info is added only for goodType 2 and 3.
        data["channelId"] = MonoSingleton<SDKManager>.Instance().ChannelID;
        JsonObject info = new JsonObject();
        if (goods.goodType == 2)//话费券
        {
            info["phone"] = Singleton<ExchangeShop>.Instance().ExchangePhoneNum;
            data["info"] = info.ToString();
            data["exchangeType"] = exchangeType;
        }
        else if (goods.goodType == 3)
        {
            info["phone"] = Singleton<ExchangeShop>.Instance().ExchangePhoneNum;
            info["address"] = Singleton<ExchangeShop>.Instance().ExchangePhoneAddress;
            info["name"] = Singleton<ExchangeShop>.Instance().ExchangePhoneName;
            data["info"] = info.ToString();
        }
        MonoSingleton<NetMgr>.Instance().BuyIntimacyGoodsFromShop(data, (res) =>
        {
            OnBuyResp(res, action, goods, exchangeType);
        });
    }

    void OnBuyResp(JsonObject msg, Action<JsonObject> action, FriendsRecruitmentData.GoodsData friendGood, int exchangeType)
    {
        // The caller gets the raw response before the result is checked, on success and failure
        // alike.
        action(msg);
        bool result = Utils.GetBool(msg, "result", false);
        if (result)
        {
            if (friendGood.goodType == 2 )
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIAWARDEXCHANGE).GetComponent<UIAwardExchange>().InitView2(friendGood.goodType, exchangeType);
            }
            else if (friendGood.goodType == 3)
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIAWARDEXCHANGE).GetComponent<UIAwardExchange>().InitView2(friendGood.goodType);
            }
            else
            {
                // Each key/value pair of items is parsed to an item id and a count and shown as a
                // separate award pop.
                JsonObject items = Utils.GetJson(msg, "items");
                Utils.ForEach(items, (string k, object V) =>
                {
                    Singleton<UIPopsMgr>.Instance().CreateAwardPop(Utils.TryParseInt(k), Utils.TryParseInt(V));
                });
            }
        }
        else
        {
            // An absent message falls back to an empty string in the pop.
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("EXCHANGEHINT_009", Utils.GetString(msg, "message", string.Empty));
        }
    }

    //请求召集订单模块信息
    public void RequestBuyRecard(Action<object> action)
    {
        MonoSingleton<NetMgr>.Instance().RequestFriendBuyRecard((msg) =>
        {
            OnBuyRecardResponse(msg, action);
        });
    }

    void OnBuyRecardResponse(JsonObject msg, Action<object> action)
    {
        FriendsRecruitmentData.GetBuyRecardListResponse list = new FriendsRecruitmentData.GetBuyRecardListResponse(msg);
        action(list);
    }

    //返回是否需要显示红点  1 缺少等级 2 符合条件 3 已经加入
    public int CheckFriendCom()
    {
        // Returns 1 below the required VIP level, 3 if the bag holds item 4208, otherwise 2; the
        // VIP check runs first, so a low-level player holding the item still gets 1, and a null
        // FriendConfig throws.
        if (GameMgr.Instance().Self.VIP < FriendRecruitmentMgr.Instance().FriendConfig.vip_level)
        {
            return 1;
        }
        if(Bag.Instance().GetItemNum(4208)>0)
        {
            return 3;
        }
        return 2;
    }
}
