/*
 * Holds one mission parsed from a JSON object; missing integer keys become -1, and Id is the
 * position the caller passes, its index in the mission array.
 */
using System;
using SimpleJson;

public class Mission1030Info
{
    public Mission1030Info(JsonObject json, int id)
    {
        this.Progress = Utils.GetInt(json, "progress", -1);
        this.Status = Utils.GetInt(json, "status", -1);
        this.Num = Utils.GetInt(json, "num", -1);
        this.NeedProgress = Utils.GetULong(json, "needProgress");
        this.Name = Utils.GetString(json, "name");
        this.Id = id;
    }

    public int Progress { get; set; }
    public int Status { get; set; }
    public int Num { get; set; }
    public ulong NeedProgress { get; set; }
    public string Name { get; set; }
    public int Id { get; set; }
}
