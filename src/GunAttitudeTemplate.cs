/*
 * Reads one gun upgrade level. Its six stat values are also copied into propertyList in a fixed
 * order: speed, expAdd, critical, socreAdd, maxLimitAdd, dropAdd. Code that reads propertyList by
 * index depends on that order.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class GunAttitudeTemplate : ITemplate
{
    public GunAttitudeTemplate()
    {
    }

    public void Analysic(int id, JsonObject js)
    {
        // Clearing first keeps propertyList at exactly six entries if Analysic runs again on the
        // same instance.
        this.propertyList.Clear();
        this.ID = id;
        this.level = Utils.GetInt(js, "level", -1);
        this.upgrade = Utils.GetJson(js, "upgrade");
        this.speed = Utils.GetInt(js, "speed", -1);
        this.critical = Utils.GetFloat(js, "critical", 0f);
        // The key in the data is spelled "socreAdd", so it must match the table exactly.
        this.socreAdd = Utils.GetFloat(js, "socreAdd", 0f);
        this.maxLimitAdd = Utils.GetFloat(js, "maxLimitAdd", 0f);
        this.dropAdd = Utils.GetFloat(js, "dropAdd", 0f);
        this.expAdd = Utils.GetFloat(js, "expAdd", 0f);
        this.battlePoint = Utils.GetInt(js, "battlePoint", -1);
        // Index 0 is speed, converted to float. Indexes 1 to 5 follow in the order of the Add
        // calls below.
        this.propertyList.Add((float)this.speed);
        this.propertyList.Add(this.expAdd);
        this.propertyList.Add(this.critical);
        this.propertyList.Add(this.socreAdd);
        this.propertyList.Add(this.maxLimitAdd);
        this.propertyList.Add(this.dropAdd);
        this.Awards = Item.CreateItemListFromJson(Utils.GetJson(js, "awards"), false);
    }

    public List<Item> Awards { get; private set; }

    public int ID { get; private set; }

    public int level { get; private set; }

    public JsonObject upgrade { get; private set; }

    public int speed { get; private set; }

    public float critical { get; private set; }

    public float socreAdd { get; private set; }

    public float maxLimitAdd { get; private set; }

    public float dropAdd { get; private set; }

    public float expAdd { get; private set; }

    public int battlePoint { get; private set; }

    /// <summary>
    /// The list is public and mutable, so outside edits change what later readers see.
    /// </summary>
    public List<float> propertyList = new List<float>();
}
