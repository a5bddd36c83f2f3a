/*
 * Runs the mall exchange flow for MallTemplate goods. StartExchange checks open state, the
 * server-wide and per-player limits, the cost balance and VIP level, then either shows a
 * confirmation pop through Buy or, for goods that need contact details, goes through
 * ExchangeShopOfItem and GoAwardExchange. Exchange builds the buyGoodsFromShop request, and
 * ResponseBuyData updates limits and shows the result UI, or refreshes the goods list on failure.
 * The three contact fields are shared state: they are written here and by FriendRecruitmentMgr,
 * and read when a request is built, so they must be filled before type 2 or 3 goods are sent.
 */
using UnityEngine;
using FrameWork;
using System;
using SimpleJson;
public class ExchangeShop :Singleton<ExchangeShop>
{
    /// <summary>
    /// Filled from the SetOrGetExchangeInfo response in ExchangeShopOfItem or
    /// FriendRecruitmentMgr.ExchangeShopOfItem, and read when the info JSON of a purchase is built.
    /// </summary>
    public string ExchangePhoneNum;
    public string ExchangePhoneName;
    public string ExchangePhoneAddress;
    public void Clear()
    {
        // After this, StartExchange rejects every template with Limit > 0 or MaxServerLimit > 0
        // until UpdateExchangeItem sets real counters again.
        TemplateMgr<MallTemplateMgr, MallTemplate>.Dic.GetTotalDic.ForEach(m => { m.LeftLimit = 0; m.ServerLimit = 0; });
    }

    public void ExchangeShopOfItem(MallTemplate id)
    {
        // An empty name in the stored info means no contact details are saved, so the info form
        // opens and GoAwardExchange runs only from the form's callback.
        MonoSingleton<NetMgr>.Instance().SetOrGetExchangeInfo(2, (jo) =>
        {
            ExchangeInfo info = new ExchangeInfo(jo);
            ExchangePhoneNum= info.phoneNum;
            ExchangePhoneName= info.name;
            ExchangePhoneAddress= info.addr;
            if (string.IsNullOrEmpty(info.name))
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIHFRECHARGEINFO).GetComponent<UIHFRechargeInfo>().GetExchangeInfo(id,()=> 
                {
                    GoAwardExchange(id);
                });
            }
            else
            {
                GoAwardExchange(id);
            }
        });
    }
    public void GoAwardExchange(MallTemplate mt)
    {
        // Type 1 goes to the confirmation pop; other types open the award exchange view, whose
        // callback passes the chosen exchangeType on to Exchange.
        if (mt.Type == 1)
        {
            Buy(mt);
        }
        else
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIAWARDEXCHANGE).GetComponent<UIAwardExchange>().InitView1(mt, (exchangeType) =>
            {
                Singleton<ExchangeShop>.Instance().Exchange(mt, exchangeType);
            });
        }
    }
    public void UpdateExchangeItem(int id,int count,int serverLimit)
    {
        if (TemplateMgr<MallTemplateMgr, MallTemplate>.Dic.CheckID(id))
        {
            MallTemplate e = TemplateMgr<MallTemplateMgr, MallTemplate>.Dic[id];
            // count is the number already used, e.g. Limit 5 and count 2 gives LeftLimit 3.
            e.LeftLimit = e.Limit - count;
            e.ServerLimit = serverLimit;
            Utils.Notify(UIGameMsgType.UINotify_Update_ExchangeItem, id);
            Utils.Notify(UIGameMsgType.UINotify_Item_Voucher,false);
        }
    }
    public void StartExchange(MallTemplate mMt,Action action=null)
    {
        if (mMt == null)
            return;
        if (!mMt.OpenExchange)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("EXCHANGEHINT_001");
            return;
        }
        // A zero MaxServerLimit or Limit skips that check, so those goods are never blocked by it.
        if(mMt.MaxServerLimit>0 && mMt.ServerLimit<=0)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("EXCHANGEHINT_007");
            return;
        }
        if (mMt.Limit >0 && mMt.LeftLimit <= 0)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("EXCHANGEHINT_002");
            return;
        }
        // Looked up before the branch only to supply the cost item's name to the failure pops.
        ItemTemplate item = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[mMt.CostItemId];
        Player self = Singleton<GameMgr>.Instance().Self;
        // Costs 1001, 2001 and 3001 are checked against Money, Diamond and ExchangePoint; any
        // other cost id is counted in the bag.
        if (mMt.CostItemId == 1001)
        {
            if (self.Money < (ulong)mMt.CostItemNums)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("EXCHANGEHINT_009", item.Name);
                return;
            }
        }
        else if (mMt.CostItemId == 2001)
        {
            if (self.Diamond < (ulong)mMt.CostItemNums)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("EXCHANGEHINT_009", item.Name);
                return;
            }
        }
        else if (mMt.CostItemId == 3001)
        {
            if(self.ExchangePoint < mMt.CostItemNums)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("EXCHANGEHINT_009", item.Name);
                return;
            }
        }
        else if (Singleton<Bag>.Instance().GetItemNum(mMt.CostItemId) >= mMt.CostItemNums)
        {
            // Bag-cost goods that are not type 1, or that need a phone, run their own VIP check
            // and go to the contact-info flow; the action argument is not used on this path.
            if (mMt.Type != 1 || mMt.NeedPhone)
            {
                if (self.VIP < mMt.IsVIP)
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("EXCHANGEHINT_009", "贵族等级");
                    return;
                }
                ExchangeShopOfItem(mMt);
                return;
            }
        }
        else
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("EXCHANGEHINT_009", item.Name);
            return;
        }
        // Reached by the three currency costs and by bag-cost type 1 goods without NeedPhone.
        if (self.VIP < mMt.IsVIP)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("EXCHANGEHINT_009", "贵族等级");
            return;
        }
        // A supplied action replaces the confirmation pop and Exchange.
        if (action == null)
            Buy(mMt);
        else
            action();
    }

    private void Buy(MallTemplate mMt)
    {
        ItemTemplate costItem = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[mMt.CostItemId];
        // Built as name, "X", count, e.g. a name "Gold" and 100 gives "GoldX100"; both strings
        // fill the pop's text arguments.
        string costStr = costItem.Name + "X" + mMt.CostItemNums;
        ItemTemplate goodsItem = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[mMt.GoodsItemId];
        string goodsStr = goodsItem.Name + "X" + mMt.GoodsItemNums;
        PopObj pop = new PopObj();
        pop.Type = PopType.Button2PopView;
        pop.TextKey = "TEXT_BEFORE_BUY_GOODS";
        pop.args = new string[] { costStr, goodsStr };
        // Confirming calls Exchange with the default ExchangeType 0.
        pop.CallBack = (System.Object o) =>
        {
            Exchange(mMt);
        };
        Singleton<UIPopsMgr>.Instance().CreatePop(pop);
    }

    public void Exchange(MallTemplate mt, int ExchangeType = 0)
    {
        JsonObject data = new JsonObject();
        data["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        data["goodsId"] = mt.ID;
        // Only TabId 1 goods send channelId and contact info; type 2 sends just the phone plus
        // exchangeType, type 3 sends phone, address and name, each as a serialized JSON string.
        if (mt.TabId == 1)//购买实物
        {
            data["channelId"] = MonoSingleton<SDKManager>.Instance().ChannelID;
            if (mt.Type == 2)//话费券
            {
                JsonObject info = new JsonObject();
                info["phone"] = ExchangePhoneNum;
                data["info"] = info.ToString();
                data["exchangeType"] = ExchangeType;
            }
            else if (mt.Type == 3)
            {
                JsonObject info = new JsonObject();
                info["phone"] = ExchangePhoneNum;
                info["address"] = ExchangePhoneAddress;
                info["name"] = ExchangePhoneName;
                data["info"] = info.ToString();
            }
        }
        // The lambda captures mt and ExchangeType so the response handler knows which goods and
        // view to show.
        MonoSingleton<Net>.Instance().Request(RequestPro.buyGoodsFromShop, data, js => ResponseBuyData(js, mt, ExchangeType), isUIMsg: true);
    }

    private void ResponseBuyData(JsonObject msg, MallTemplate mMt, int ExchangeType = 0)
    {
        buyGoodsFromShop rep = new buyGoodsFromShop(msg);
        if (rep.AnalysisDone && rep.result)
        {
            // Counters are updated only for limited goods; rep.times is passed as the used count.
            if (mMt.Limit > 0)
                UpdateExchangeItem(mMt.ID, rep.times, rep.serverLimit);
            if (mMt.Type == 2)
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIAWARDEXCHANGE).GetComponent<UIAwardExchange>().InitView2(mMt.Type, ExchangeType);
            }
            else if (mMt.Type == 3)
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIAWARDEXCHANGE).GetComponent<UIAwardExchange>().InitView2(mMt.Type);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(mMt.GoodsItemId, mMt.GoodsItemNums);
            }
        }
        else
        {
            // On a failed or unparsed response the goods list is requested again, its response
            // object is built and discarded, and a null-id update notification is sent, while the
            // server message is shown localized.
            MonoSingleton<Net>.Instance().Request(RequestPro.getExchangeGoods, null, data =>
            {
                new GetExchangeGoodsListResp(data);
                Utils.Notify(UIGameMsgType.UINotify_Update_ExchangeItem, null);
            }, false);
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_LACK_OF_ITEM", Localization.Get(rep.message));
        }
    }
}
