/*
 * GametypeTempalte reads one game type record: a localized name, an icon, a rank taken from
 * "uiRank", and a list of limits. The "gameLimit" object is turned into GameLimit key/value pairs.
 * The raw JSON values are kept as object, so readers must cast them.
 */
using FrameWork;
using SimpleJson;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GametypeTempalte : ITemplate
{
    public int TemplateId { get; private set; }

    public string Name { get; private set; }

    public string Icon { get; private set; }

    public int rank { get; private set; }

    public List<GameLimit> LimitList { get; private set; }

    public GametypeTempalte()
    {
    }

    public void Analysic(int id, JsonObject js)
    {
        this.TemplateId = id;
        this.Name = Localization.Get(Utils.GetString(js, "name", string.Empty));
        this.Icon = Utils.GetString(js, "icon", string.Empty);
        // The JSON key is "uiRank", stored in rank. A missing key gives -1.
        this.rank = Utils.GetInt(js, "uiRank", -1);
        this.LimitList = GameLimit.CreateItemListFromJson(Utils.GetJson(js, "gameLimit"));
    }
}

public class GameLimit
{
    public string Key
    {
        get
        {
            return this.m_key;
        }
        set
        {
            this.m_key = value;
        }
    }

    public object Value
    {
        get
        {
            return this.m_value;
        }
        set
        {
            this.m_value = value;
        }
    }

    public GameLimit(string key, object value)
    {
        this.m_key = key;
        this.m_value = value;
    }

    /// <summary>
    /// Each pair visited overwrites limit, so the result is the last pair Utils.ForEach visits, or
    /// null for an object with no pairs.
    /// </summary>
    public static GameLimit CreateItemFromJson(JsonObject js)
    {
        GameLimit limit = null;
        Utils.ForEach(js, delegate (string k, object v)
        {
            limit = new GameLimit(k, v);
        });
        return limit;
    }

    /// <summary>
    /// Builds one GameLimit per pair, in visit order. An object with no pairs yields an empty list
    /// rather than null.
    /// </summary>
    public static List<GameLimit> CreateItemListFromJson(JsonObject js)
    {
        List<GameLimit> ret = new List<GameLimit>();
        Utils.ForEach(js, delegate (string k, object v)
        {
            GameLimit item = new GameLimit(k, v);
            ret.Add(item);
        });
        return ret;
    }

    private string m_key;
    private object m_value;
}
