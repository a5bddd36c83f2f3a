/*
 * Stores on/off settings per Toggle in PlayerPrefs behind a cache in data, saving true as 0 and
 * false as 1, so a key never written reads as on. Saving also reports the change under the
 * toggle's Description text.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using UnityEngine;

public class SetMgr : GameData<SetMgr, Toggle, bool>
{
    public override bool Get(Toggle key)
    {
        if (!data.ContainsKey(key))
        {
            // The first read of each key loads and caches it; later PlayerPrefs changes made
            // elsewhere are not seen.
            data[key] = LoadFormDB(key, true);
        }
        return data[key];
    }

    public void SaveToggleDB(Toggle togglekey, bool toggle)
    {
        PlayerPrefs.SetInt(togglekey.ToString(), toggle ? myTrue : 1);
        data[togglekey] = toggle;
        MonoSingleton<TalkingDataCommonApi>.Instance().SettingOnOffEvents(GetDescription(togglekey),toggle);
    }

    const int myTrue = 0;
    public bool LoadFormDB(Toggle togglekey, bool defaultVlaue)
    {
        // Sound always reads as off when the language file is Language_xj, whatever was saved.
        if (togglekey == Toggle.Sound && FrameWork.Define.LAUGUAGEFILE == "Language_xj")
            return false;
        return PlayerPrefs.GetInt(togglekey.ToString(), defaultVlaue ? myTrue : 1) == myTrue;
    }

    /// <summary>
    /// Falls back to the enum name when there is no Description; a value with no Toggle name makes
    /// GetField throw, which is caught and returns "UNKNOWN".
    /// </summary>
    public static string GetDescription(object v)
    {
        try
        {
            Type type = typeof(Toggle);
            FieldInfo field = type.GetField(Enum.GetName(type, v));
            DescriptionAttribute[] objs = (DescriptionAttribute[])(field.GetCustomAttributes(typeof(DescriptionAttribute), false));
            return (objs.Length > 0) ? objs[0].Description : Enum.GetName(type, v);
        }
        catch
        {
            return "UNKNOWN";
        }
        
    }

}
