/*
 * Caches small-gift award item lists from hot-update data, one list per template id.
 * AddSmallGiftAwardConfig turns a JSON object of item-id and count pairs into Item objects, and
 * GetSmallGiftAwardConfig looks them up. Both methods create the dictionary lazily, so either can
 * be called first.
 */
using System.Collections.Generic;
using SimpleJson;

/// <summary>
/// 热更数据读取
/// </summary>
public class HotConfig : Singleton<HotConfig>
{
    Dictionary<int, List<Item>> m_smallGiftAwards;

    /// <summary>
    /// 添加下话费-小额赠送领奖
    /// </summary>
    /// <param name="templateID"></param>
    /// <param name="awards"></param>
    public void AddSmallGiftAwardConfig(int templateID, JsonObject awards)
    {
        if (m_smallGiftAwards == null)
        {
            m_smallGiftAwards = new Dictionary<int, List<Item>>();
        }
        // The first list added for an id wins, and later calls for the same id are ignored.
        if (m_smallGiftAwards.ContainsKey(templateID))
        {
            return;
        }
        // A null or empty awards object is not stored, so a lookup for that id returns null.
        if (awards != null && awards.Count > 0)
        {
            List<Item> listItems = new List<Item>();
            awards.ForEach((k, v) =>
            {
                // Each JSON key becomes the item id and its value becomes the count, both parsed
                // with Utils.TryParseInt.
                int intValue = Utils.TryParseInt(k);
                int num = Utils.TryParseInt(v);
                Item info = new Item(intValue, num);
                listItems.Add(info);
            });
            m_smallGiftAwards.Add(templateID, listItems);
        }
    }

    //小额赠送领奖
    public List<Item> GetSmallGiftAwardConfig(int templateID)
    {
        if (m_smallGiftAwards == null) { m_smallGiftAwards = new Dictionary<int, List<Item>>(); }

        if (m_smallGiftAwards.ContainsKey(templateID))
        {
            // Returns the stored list itself, so a caller that edits it changes the cache.
            return m_smallGiftAwards[templateID];
        }
        return null;
    }
}
