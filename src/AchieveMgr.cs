/*
 * Keeps the player's earned achievements in the inherited data dictionary, keyed by achievement
 * id. Refresh rebuilds the whole set from a server list, while addAchieve, modAchieve and
 * delAchieve apply single changes and send a UI notification after each one. isTipped marks
 * achievements whose reward animation has already played. newAchieveNum and checkNewAchieve read
 * that flag, and newAchieveTipped sets it. changeAchieve keeps one entry equipped, and
 * CheckTempleteGroup uses the held set to decide which member of a template group is shown.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;

/// <summary>
/// 已获得的成就：列表来自 getAchievementList，增删改来自推送 onAddAchieve / onDelAchieve / onModAchieve
/// </summary>
public class AchieveMgr : GameData<AchieveMgr, int, Achievement>
{
    /// <summary>
    /// 成就列表 { "成就Id": { "isPlayed": 0/1, "isEquipped": 0/1 } }
    /// </summary>
    public override void Refresh(JsonObject js)
    {
        // The old entries are cleared first, so any achievement missing from the list is dropped
        // instead of kept.
        DeleteAll();
        Utils.ForEach(js, (string k, object v) =>
        {
            int id = Utils.TryParseInt(k);
            JsonObject info = Utils.GetJson(js, k);
            // Ids that have no template in the achievement table are skipped, so every held entry
            // has a template.
            if (!TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic.CheckID(id))
                return;
            Achievement achieve = new Achievement();
            achieve.id = id;
            // The server's "isPlayed" flag is stored as isTipped; a missing key reads as 0, which
            // means not yet shown.
            achieve.isTipped = Utils.GetInt(info, "isPlayed", 0) == 1;
            achieve.isEquipped = Utils.GetInt(info, "isEquipped", 0) == 1;
            Add(id, achieve);
        });
    }

    /// <summary>
    /// 获得新成就
    /// </summary>
    public void addAchieve(int id)
    {
        Achievement achieve = new Achievement();
        achieve.id = id;
        Add(id, achieve);
        // The new entry keeps the default flags, so it is counted by newAchieveNum until
        // newAchieveTipped marks it.
        Utils.Notify(UIGameMsgType.UINotify_TipNewAchieve, id);
    }

    /// <summary>
    /// 服务器更换了装备的成就
    /// </summary>
    public void modAchieve(int id)
    {
        // If the id is not held, changeAchieve changes nothing, but the notification is still
        // sent.
        changeAchieve(id);
        Utils.Notify(UIGameMsgType.UINotify_SingleAchieveDataChanged, id);
    }

    /// <summary>
    /// 成就过期被收回
    /// </summary>
    public void delAchieve(int id)
    {
        // The notification is sent even when the id was not held.
        Delete(id);
        Utils.Notify(UIGameMsgType.UINotify_SingleAchieveDataChanged, id);
    }

    /// <summary>
    /// 装备成就，同时只装备一个
    /// </summary>
    public void changeAchieve(int id)
    {
        if (!Check(id))
            return;
        // The loop runs over a copy of the keys, so entries can be written back while it iterates.
        foreach (int key in new List<int>(data.Keys))
        {
            Achievement achieve = data[key];
            // Exactly the entry with this id ends up equipped, and every other entry is
            // unequipped.
            achieve.isEquipped = key == id;
            data[key] = achieve;
        }
    }

    /// <summary>
    /// 还没播放过获得动画的成就个数
    /// </summary>
    public int newAchieveNum()
    {
        int num = 0;
        foreach (Achievement achieve in data.Values)
        {
            if (!achieve.isTipped)
                num++;
        }
        return num;
    }

    public void newAchieveTipped(int id)
    {
        if (!Check(id))
            return;
        // Each entry is copied, changed and stored back into data.
        Achievement achieve = data[id];
        achieve.isTipped = true;
        data[id] = achieve;
    }

    /// <summary>
    /// 依次播放新成就的获得动画（成就界面打开时）
    /// </summary>
    public void checkNewAchieve()
    {
        foreach (Achievement achieve in data.Values)
        {
            if (!achieve.isTipped)
            {
                // Only the first unshown achievement is announced. The same one is announced again
                // on the next call until newAchieveTipped marks it.
                Utils.Notify(UIGameMsgType.UINotify_PlayNewAchieve, achieve.id);
                return;
            }
        }
    }

    /// <summary>
    /// 同一组（系列）成就只显示一个：已获得的最高等级那个，都没获得时显示组里第一个
    /// </summary>
    public bool CheckTempleteGroup(AchieveTemplate template)
    {
        // An achievement with no group is always shown.
        if (template.group.Count == 0)
            return true;
        AchieveTemplate best = null;
        foreach (int id in template.group)
        {
            AchieveTemplate t = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[id];
            // The chosen template is the held one with the highest Level. If two have the same
            // Level, the earlier one in the group wins, because the comparison is strict.
            if (t != null && Check(id) && (best == null || t.Level > best.Level))
                best = t;
        }
        if (best == null)
            return template.TemplateId == template.group[0];
        // Example: a group [101,102,103] with levels 1,2,3 where 101 and 102 are held gives best =
        // 102, so only template 102 returns true. If none of them is held, only 101 returns true.
        return best.TemplateId == template.TemplateId;
    }
}
