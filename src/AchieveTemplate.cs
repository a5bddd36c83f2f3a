/*
 * Holds one config row that Analysic reads from a JSON object. The name is localized, a frame
 * sprite name is derived from Level, and the group entries are collected as ints. CompareTo orders
 * templates by Permutation alone, so a sorted list puts lower Permutation first, and equal values
 * compare as 0.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class AchieveTemplate : ITemplate, IComparable, IComparable<AchieveTemplate>
{
    public AchieveTemplate()
    {
    }

    public void Analysic(int id, JsonObject js)
    {
        TemplateId = id;
        // The name key goes through Localization.Get, so Name holds display text. The three
        // description strings stay as read.
        Name = Localization.Get(Utils.GetString(js, "name"));
        iconName = Utils.GetString(js, "iconName");
        Level = Utils.GetInt(js, "level");
        UnlockDes = Utils.GetString(js, "unlockDes");
        EquipEffectDes = Utils.GetString(js, "equipEffectDes");
        MedalDes = Utils.GetString(js, "medalDes");
        Permutation = Utils.GetInt(js, "permutation");
        // Only a type of exactly 1 sets IsTimeLimit.
        IsTimeLimit = Utils.GetInt(js, "type") == 1;
        // Level is lowered by one and clamped to 1..4. For example, Level 1 or 2 gives VIP_Kuang1,
        // Level 3 gives VIP_Kuang2, and Level 9 gives VIP_Kuang4.
        FaceIcon = "VIP_Kuang" + Mathf.Clamp(Level - 1, 1, 4);
        // A fresh list is made on each call, so calling Analysic again replaces the earlier group
        // ids instead of adding to them.
        group = new List<int>();
        Utils.GetArray(js, "group").ForEach(g =>
        {
            group.Add(Utils.TryParseInt(g));
        });
    }

    public List<int> group { get; private set; }



    public bool IsTimeLimit { get; private set; }

    public int TemplateId { get; private set; }

    public string FaceIcon { get; private set; }

    public string Name { get; private set; }

    public string iconName { get; private set; }

    public int Level { get; private set; }

    public string UnlockDes { get; private set; }

    public string EquipEffectDes { get; private set; }

    public string MedalDes { get; private set; }

    public int Permutation { get; private set; }

    /// <summary>
    /// This untyped overload converts obj with as and then applies the same Permutation rule as the
    /// typed one.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (Permutation > (obj as AchieveTemplate).Permutation)
            return 1;
        if (Permutation < (obj as AchieveTemplate).Permutation)
            return -1;
        return 0;
    }

    public int CompareTo(AchieveTemplate other)
    {
        if (Permutation > other.Permutation)
            return 1;
        if (Permutation < other.Permutation)
            return -1;
        return 0;
    }
}
