/*
 * Reads one item definition. The Name and Icon getters are gated: when IsControl is set and
 * Utils.CheckHFVip(VipLimit) returns false, they return the replacement name and icon instead of
 * the parsed ones. The check runs on every read, so the result follows whatever CheckHFVip returns
 * at that moment.
 */
using System;
using FrameWork;
using SimpleJson;

public class ItemTemplate : ITemplate
{
    public int JumpingType { get; private set; }

    public bool isBagShow { get; private set; }

    public int Addition { get; private set; }

    public string EffectObjParam { get; private set; }

    public int MinDonateNums { get; private set; }

    public int ItemCD { get; private set; }

    public int EffectTime { get; private set; }

    public int TemplateId { get; private set; }

    public ItemType Type { get; private set; }

    public string Name
    {
        get
        {
            // Re-evaluated on each read, not cached at parse time.
            if (IsControl && !Utils.CheckHFVip(VipLimit))
            {
                // ReplaceName is stored as a key and localized here on every read. m_name was
                // already localized during Analysic.
                return Localization.Get(ReplaceName);
            }
            return m_name;
        }
        private set
        {
            m_name = value;
        }
    }

    public string Icon
    {
        get
        {
            if (IsControl && !Utils.CheckHFVip(VipLimit))
            {
                // The replacement icon is returned as stored, without localization.
                return ReplaceIcon;
            }
            return m_icon;
        }
        private set
        {
            m_icon = value;
        }
    }

    public string IconBG { get; private set; }

    public string Disc { get; private set; }

    public string NetIcon { get; private set; }

    public int UnLockRank { get; private set; }

    public int TopLimit { get; private set; }

    public bool ShowName { get; private set; }

    public bool ShowLight { get; private set; }

    public bool IsControl { get; private set; }

    public int VipLimit { get; private set; }

    public string ReplaceName { get; private set; }

    public string ReplaceIcon { get; private set; }

    /// <summary>
    /// The backing fields keep the parsed values even while the getters return the replacements.
    /// </summary>
    private string m_name;

    private string m_icon;

    public ItemTemplate()
    {
    }

    public void Analysic(int id, JsonObject js)
    {
        this.TemplateId = id;
        // A missing "itemType" casts -1 into ItemType.
        this.Type = (ItemType)Utils.GetInt(js, "itemType", -1);
        this.Name = Localization.Get(Utils.GetString(js, "name", string.Empty));
        this.Icon = Utils.GetString(js, "icon", string.Empty);
        this.NetIcon = Utils.GetString(js, "netIcon", string.Empty);
        this.Disc = Localization.Get(Utils.GetString(js, "desc", string.Empty));
        this.ItemCD = Utils.GetInt(js, "cd", -1);
        this.EffectTime = Utils.GetInt(js, "effectTime", -1);
        this.MinDonateNums = Utils.GetInt(js, "minDonateNum", -1);
        this.UnLockRank = Utils.GetInt(js, "unlockRank", -1);
        this.isBagShow = Utils.GetBool(js, "isBagShow", false);
        this.EffectObjParam = Utils.GetString(js, "effectObj", string.Empty);
        this.Addition = Utils.GetInt(js, "addition", -1);
        this.JumpingType = Utils.GetInt(js, "jumping", -1);
        // The stack limit comes from the key "overlop".
        this.TopLimit = Utils.GetInt(js, "overlop", -1);
        this.IconBG = Utils.GetString(js, "iconBg", string.Empty);
        // Only 1 gives true, and a missing key defaults to 0, which gives false. The same rule
        // applies to the next two flags.
        this.ShowName = ((Utils.GetInt(js, "showName", 0) == 1) ? true : false);
        this.ShowLight = ((Utils.GetInt(js, "showLight", 0) == 1) ? true : false);
        this.IsControl = ((Utils.GetInt(js, "isControl", 0) == 1) ? true : false);
        // A missing key gives a VipLimit of 0, which is then passed to Utils.CheckHFVip.
        this.VipLimit = Utils.GetInt(js, "vipLimit", 0);
        this.ReplaceName = Utils.GetString(js, "replaceName", string.Empty);
        this.ReplaceIcon = Utils.GetString(js, "replaceIcon", string.Empty);
    }
}
