/*
 * Reads one mission record: localized name and description, progress target, type, awards, and the
 * "next" value. It also reads the optional fish type, room, level and item fields.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;

public class MissionTemplate : ITemplate
{
    public int RookieMissionType { get; private set; }

    public string TurnNotify { get; private set; }

    public int TurnRoomId { get; private set; }

    public int TurnLevel { get; private set; }

    public int FishType { get; private set; }

    public int Time { get; private set; }

    public int TemplateId { get; private set; }

    public string Name { get; private set; }

    public string Desc { get; private set; }

    public int Progress { get; private set; }

    public MissionType Type { get; private set; }

    public int Next { get; private set; }

    /// <summary>
    /// Awards has a public setter, so the list can be replaced after parsing.
    /// </summary>
    public List<Item> Awards { get; set; }

    public int useItemId { get; private set; }

    public MissionTemplate()
    {
    }

    public void Analysic(int templateId, JsonObject templateJson)
    {
        this.TemplateId = templateId;
        this.Name = Localization.Get(Utils.GetString(templateJson, "name", string.Empty));
        this.Desc = Localization.Get(Utils.GetString(templateJson, "desc", string.Empty));
        // progress defaults to 0, not -1 like the other ints here.
        this.Progress = Utils.GetInt(templateJson, "progress", 0);
        // A missing "type" casts -1 into MissionType.
        this.Type = (MissionType)Utils.GetInt(templateJson, "type", -1);
        this.Awards = Item.CreateItemListFromJson(Utils.GetJson(templateJson, "award"), false);
        this.Next = Utils.GetInt(templateJson, "next", -1);
        this.Time = Utils.GetInt(templateJson, "time", -1);
        this.FishType = Utils.GetInt(templateJson, "fishType", -1);
        this.TurnLevel = Utils.GetInt(templateJson, "turnLevel", -1);
        this.TurnNotify = Utils.GetString(templateJson, "turnNotify", string.Empty);
        this.TurnRoomId = Utils.GetInt(templateJson, "turnRoomId", -1);
        // The key "newMissionType" fills RookieMissionType, and "propID" fills useItemId below.
        this.RookieMissionType = Utils.GetInt(templateJson, "newMissionType", -1);
        this.useItemId = Utils.GetInt(templateJson, "propID", -1);
    }
}
