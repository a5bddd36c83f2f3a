/*
 * Wraps an item template id and count into Item, and builds Items from Lua tables or JSON objects
 * whose keys are ids and whose values are counts. Setting ItemTemplateId resolves the id against
 * the item template table and refreshes IsExist. Because of that, Icon, IconBG and NetIcon fall
 * back to an empty string when the id is not in the table. RookiePackageItem holds an id, count
 * and price. LuckyPacket pairs a numeric id with a packet template and a status.
 */
using FrameWork;
using SimpleJson;
using System.Collections.Generic;
using XLua;

/// <summary>
/// 道具信息类
/// </summary>
public class Item
{
    public bool IsExist { get; private set; }

    private int m_id = 0;

    private int m_num = 0;

    private bool m_loadFormActive = true;

    public ItemTemplate ItemConfig { get; private set; }

    /// <summary>
    /// The setter is the only place IsExist is computed, so every constructor and Update pass the
    /// id through it before ItemConfig is read.
    /// </summary>
    public int ItemTemplateId
    {
        get { return m_id; }
        private set
        {
            m_id = value;
            IsExist = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(m_id);
        }
    }

    public string Icon
    {
        get { return IsExist ? ItemConfig.Icon : string.Empty; }
    }

    public string IconBG
    {
        get
        {
            return IsExist ? ItemConfig.IconBG : string.Empty;
        }
    }

    public string NetIcon
    {
        get { return IsExist ? ItemConfig.NetIcon : string.Empty; }
    }

    public int Num { get; set; }

    public bool Active
    {
        get { return m_loadFormActive; }
        set { m_loadFormActive = value; }
    }

    private Item()
    {
    }

    /// <summary>
    /// Fills ItemConfig from the template table, keyed by the id the property setter just stored in
    /// m_id.
    /// </summary>
    public Item(int _ItemTemplateId, int num)
    {
        ItemTemplateId = _ItemTemplateId;
        Num = num;
        ItemConfig = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[m_id];
    }

    /// <summary>
    /// Same as the two-argument constructor but also sets Active. The field otherwise starts true,
    /// while the static factories pass false unless told otherwise.
    /// </summary>
    public Item(int _ItemTemplateId, int num, bool active)
    {
        ItemTemplateId = _ItemTemplateId;
        Num = num;
        ItemConfig = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[m_id];
        m_loadFormActive = active;
    }

    /// <summary>
    /// Reuses this instance for a new id and count. ItemConfig is looked up only when the new id
    /// exists in the table and is set to null otherwise, so template data from the previous id
    /// never survives.
    /// </summary>
    public void Update(int _ItemTemplateId, int num)
    {
        ItemTemplateId = _ItemTemplateId;
        Num = num;
        ItemConfig = IsExist ? TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[m_id] : null;
    }

    /// <summary>
    /// Each key/value pair of the table overwrites item, so the result comes from the last pair
    /// visited and is null for an empty table. Keys must parse as integers or int.Parse throws.
    /// </summary>
    public static Item CreateItem(LuaTable table, bool active = false)
    {
        Item item = null;
        table.ForEach<string, int>((k, num) =>
        {
            item = new Item(int.Parse(k), num, active);
        }); ;
        return item;
    }

    public static Item CreateItem(int id, int num, bool active = false)
    {
        return new Item(id, num, active);
    }


    /// <summary>
    /// Same last-pair-wins rule as the Lua overload. Keys and values go through TryParseInt, and an
    /// empty object returns null.
    /// </summary>
    public static Item CreateItemFromJson(SimpleJson.JsonObject js, bool active = false)
    {
        Item item = null;

        js.ForEach((k, v) =>
        {
            item = new Item(k.TryParseInt(), v.TryParseInt(), active);
        });

        return item;
    }

    /// <summary>
    /// Keeps each entry whose id is in the item template table or is a key of ActiveMgr's
    /// NetActiveItemDic, which is checked only when it is not null. Other entries are dropped, so
    /// the list can be shorter than the object or empty.
    /// </summary>
    public static List<Item> CreateItemListFromJson(SimpleJson.JsonObject js, bool active = false)
    {
        List<Item> ret = new List<Item>();

        js.ForEach((k, v) =>
        {
            Item item = new Item(k.TryParseInt(), v.TryParseInt(), active);

            if (item.IsExist || (Singleton<ActiveMgr>.Instance().NetActiveItemDic != null && Singleton<ActiveMgr>.Instance().NetActiveItemDic.ContainsKey(item.ItemTemplateId)))
            {
                ret.Add(item);
            }           
        });

        return ret;
    }
}

/// <summary>
/// Plain holder for an id, count and price, filled either by the three-argument constructor or
/// through the setters.
/// </summary>
public class RookiePackageItem
{
    private int m_id;
    private int m_num;
    private int m_price;

    public RookiePackageItem()
    {

    }

    public RookiePackageItem(int id, int num, int price)
    {
        this.m_id = id;
        this.m_num = num;
        this.m_price = price;
    }

    public int Id
    {
        get
        {
            return this.m_id;
        }
        set
        {
            this.m_id = value;
        }
    }
    public int Num
    {
        get
        {
            return this.m_num;
        }
        set
        {
            this.m_num = value;
        }
    }
    public int Price
    {
        get
        {
            return this.m_price;
        }
        set
        {
            this.m_price = value;
        }
    }
}

/// <summary>
/// 红包逻辑类
/// </summary>
public class LuckyPacket
{
    private uint m_id;
    private LuckyPacketTemplate m_template;
    private PacketStatus m_state;

    public LuckyPacket(uint id)
    {
        this.m_id = id;
    }

    /// <summary>
    /// When tempId is not in the packet template table the error is logged and Temp stays null. The
    /// single-argument constructor also leaves Temp null until it is assigned.
    /// </summary>
    public LuckyPacket(uint id, int tempId)
    {
        this.m_id = id;
        if (TemplateMgr<LuckyPacketTemplateMgr, LuckyPacketTemplate>.Dic.CheckID(tempId))
        {
            m_template = TemplateMgr<LuckyPacketTemplateMgr, LuckyPacketTemplate>.Dic[tempId];
        }
        else
        {
            Debuger.LogError(string.Format("the template Id : {0} dose not exist", tempId));
        }
    }

    public uint Id
    {
        get { return m_id; }
    }

    public LuckyPacketTemplate Temp
    {
        get { return this.m_template; }
        set { this.m_template = value; }
    }

    public PacketStatus Status
    {
        get { return this.m_state; }
        set { this.m_state = value; }
    }

}
