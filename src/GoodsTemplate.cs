/*
 * Reads one shop goods record into flat properties. It also builds AwardList by looking up the
 * JSON document named by "script" in JsonMgr. From that document it takes the section keyed by
 * Define.VERSION, or "default" when that key is absent, and turns each key/value pair into an
 * Item. Boolean flags stored as ints count as true only when they equal 1.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;

public class GoodsTemplate : ITemplate
{
    public bool IsShow { get; private set; }

    public List<Item> AwardList { get; private set; }

    public int PromotationType { get; private set; }

    public string AwardJson { get; private set; }

    public int ID { get; private set; }

    public int Order { get; private set; }

    public int ItemId { get; private set; }

    public string Desc { get; private set; }

    public int MallItemType { get; private set; }

    public int RealNums { get; private set; }

    public int Price { get; private set; }

    public int BaseNum { get; private set; }

    public bool IsDoubleInFirstCharge { get; private set; }

    public bool IsTest { get; private set; }

    public string DescFormJs { get; private set; }

    public string HeadIconTime { get; private set; }

    public int VirPrice { get; private set; }

    public int QunRealNums { get; private set; }

    public GoodsTemplate()
    {
    }

    public void Analysic(int templateId, JsonObject js)
    {
        this.ID = templateId;
        this.Order = Utils.GetInt(js, "order", -1);
        this.ItemId = Utils.GetInt(js, "itemId", -1);
        // The same "desc" value is stored twice: localized here, and raw in DescFormJs.
        this.Desc = Localization.Get(Utils.GetString(js, "desc", string.Empty));
        this.DescFormJs = Utils.GetString(js, "desc", string.Empty);
        this.MallItemType = Utils.GetInt(js, "goodsType", -1);
        this.PromotationType = Utils.GetInt(js, "promotationType", -1);
        this.AwardJson = Utils.GetString(js, "script", string.Empty);
        this.BaseNum = Utils.GetInt(js, "counts", -1);
        this.RealNums = Utils.GetInt(js, "realCount", -1);
        this.Price = Utils.GetInt(js, "price", -1);
        // Only an exact 1 gives true. A missing key yields -1, so the flag is false.
        this.IsDoubleInFirstCharge = (Utils.GetInt(js, "isPromotion", -1) == 1);
        // AwardList is never null after parsing. It stays empty when "script" is missing or empty.
        this.AwardList = new List<Item>();
        if (!string.IsNullOrEmpty(this.AwardJson))
        {
            JsonObject award = Singleton<JsonMgr>.Instance().Get(this.AwardJson);
            // A section for the current Define.VERSION wins over the "default" section.
            JsonObject toAdd = (!award.ContainsKey(Define.VERSION)) ? Utils.GetJson(award, "default") : Utils.GetJson(award, Define.VERSION);
            Utils.ForEach(toAdd, delegate (string s, object o)
            {
                // Keys become the first Item argument and values the second, both parsed with
                // Utils.TryParseInt.
                this.AwardList.Add(new Item(Utils.TryParseInt(s), Utils.TryParseInt(o.ToString())));
            });
        }
        this.IsShow = (Utils.GetInt(js, "show", -1) == 1);
        this.IsTest = Utils.GetBool(js, "test", false);
        this.HeadIconTime = Utils.GetString(js, "headTime", string.Empty);
        this.VirPrice = Utils.GetInt(js, "virPrice", -1);
        this.QunRealNums = Utils.GetInt(js, "qunRealCount", -1);
    }
}
