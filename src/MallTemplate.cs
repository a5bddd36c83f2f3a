/*
 * Reads one shop entry. Most properties are fixed once parsed. LeftLimit, ServerLimit,
 * MaxServerLimit and Order have public setters, so other code can change them at runtime. Analysic
 * never sets LeftLimit or ServerLimit, so they start at 0.
 */
using System;
using FrameWork;
using SimpleJson;

public class MallTemplate : ITemplate
{
    public bool isShow { get; private set; }

    public int ID { get; private set; }

    public int GoodsItemId { get; private set; }

    public int GoodsItemNums { get; private set; }

    public string Desc { get; private set; }

    public int CostItemId { get; private set; }

    public int CostItemNums { get; private set; }

    public string MarkLabel { get; private set; }

    public string PresentDes { get; private set; }

    public int Type { get; private set; }

    public int TabId { get; private set; }

    public bool OpenExchange { get; private set; }

    public int Limit { get; private set; }

    public int LeftLimit { get; set; }

    public int ServerLimit { get; set; }

    public int MaxServerLimit { get; set; }

    public int Order { get; set; }

    public int IsVIP { get; private set; }

    public string Icon { get; private set; }

    public int VipShow { get; private set; }

    public bool NeedPhone { get; private set; }

    public int ExchangeShow { get; private set; }

    public bool NewShow { get; private set; }

    public MallTemplate()
    {
    }

    public void Analysic(int id, JsonObject js)
    {
        this.ID = id;
        this.Type = Utils.GetInt(js, "goodsType", -1);
        this.GoodsItemId = Utils.GetInt(js, "itemId", -1);
        this.GoodsItemNums = Utils.GetInt(js, "counts", -1);
        this.CostItemId = Utils.GetInt(js, "costItem", -1);
        this.CostItemNums = Utils.GetInt(js, "costNum", -1);
        this.MarkLabel = Utils.GetString(js, "label", string.Empty);
        this.PresentDes = Utils.GetString(js, "isPresent", string.Empty);
        // Only an exact 1 makes the entry shown, and a missing key gives -1, so it is hidden.
        this.isShow = (Utils.GetInt(js, "show", -1) == 1);
        this.TabId = Utils.GetInt(js, "tabId", -1);
        // "canExchange" defaults to true when missing, unlike the other bool keys here.
        this.OpenExchange = Utils.GetBool(js, "canExchange", true);
        this.Limit = Utils.GetInt(js, "limit", -1);
        // "serverLimit" fills MaxServerLimit, and ServerLimit is left for runtime updates.
        this.MaxServerLimit = Utils.GetInt(js, "serverLimit", -1);
        this.Order = Utils.GetInt(js, "order", -1);
        this.IsVIP = Utils.GetInt(js, "isVIP", -1);
        this.Desc = Utils.GetString(js, "desc", string.Empty);
        this.Icon = Utils.GetString(js, "icon", string.Empty);
        this.VipShow = Utils.GetInt(js, "vipShow", -1);
        this.NeedPhone = Utils.GetBool(js, "needPhone", false);
        // A missing "exchangeShow" defaults to 1.
        this.ExchangeShow = Utils.GetInt(js, "exchangeShow", 1);
        this.NewShow = Utils.GetBool(js, "newShow", false);
    }
}
