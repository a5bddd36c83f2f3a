// Stand-in for NGUI (the Unity UI plug-in): NGUITools, NGUIMath, NGUIDebug (prints to the console) and Localization (texts by key, loaded from CSV).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NGUITools
{
    // A copy of the prefab (or a blank object where there is none) as a child of parent, at its origin.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = prefab != null ? Object.Instantiate(prefab) : new GameObject();
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform, false);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go != null ? go.GetComponentInParent<T>() : null;
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        return trans != null ? trans.gameObject.GetComponentInParent<T>() : null;
    }
}

public static class NGUIMath
{
    // 0xRRGGBBAA to a colour.
    public static Color HexToColor(uint val)
    {
        return new Color(((val >> 24) & 0xFF) / 255f, ((val >> 16) & 0xFF) / 255f, ((val >> 8) & 0xFF) / 255f, (val & 0xFF) / 255f);
    }

    // The lower 24 bits as six hex digits (RRGGBB).
    public static string DecimalToHex(int num)
    {
        return (num & 0xFFFFFF).ToString("X6");
    }
}

public static class NGUIDebug
{
    public static void Log(params object[] objs)
    {
        Debug.Log(Join(objs));
    }

    // Logs even where NGUIDebug output is turned off (it is never off here).
    public static void ForceLog(params object[] objs)
    {
        Debug.Log(Join(objs));
    }

    private static string Join(object[] objs)
    {
        if (objs == null) return "";
        StringBuilder sb = new StringBuilder();
        foreach (object o in objs)
        {
            if (sb.Length > 0) sb.Append(", ");
            sb.Append(o);
        }
        return sb.ToString();
    }
}

// Texts by key. LoadCSV reads NGUI's table: a header row "KEY,<language>,...", then one row a key with its text in the
// first language column. A key with no text loaded gives the key itself.
public class Localization
{
    private static readonly Dictionary<string, string> mDictionary = new Dictionary<string, string>();
    private static readonly List<string> mWhiteList = new List<string>();

    // The project creates the one instance first (Singleton<Localization>.Instance()): it loads NGUI's default
    // table, the text asset "Localization", where the Resources hold one.
    public Localization()
    {
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        if (asset != null) LoadCSV(asset.bytes);
    }

    public static void LoadCSV(byte[] bytes)
    {
        List<List<string>> rows = ReadCSV(Encoding.UTF8.GetString(bytes ?? new byte[0]).TrimStart('\uFEFF'));
        for (int i = 1; i < rows.Count; ++i)
        {
            List<string> row = rows[i];
            if (row.Count < 2 || string.IsNullOrEmpty(row[0])) continue;
            mDictionary[row[0]] = row[1];
        }
    }

    // The list of this copy's hot-fix white list, one entry a line (held, nothing reads it back yet).
    public static void LoadWhiteList(byte[] bytes)
    {
        mWhiteList.Clear();
        foreach (string line in Encoding.UTF8.GetString(bytes ?? new byte[0]).Split('\n'))
            if (line.Trim().Length > 0) mWhiteList.Add(line.Trim());
    }

    public static string Get(string key, params object[] args)
    {
        if (string.IsNullOrEmpty(key)) return null;
        string val;
        if (!mDictionary.TryGetValue(key, out val)) val = key;
        return args != null && args.Length > 0 ? string.Format(val, args) : val;
    }

    public static string Format(string key, params object[] parameters)
    {
        return string.Format(Get(key), parameters);
    }

    // CSV as NGUI's ByteReader reads it: quoted fields may hold commas, line breaks and doubled quotes; "\n" stands for a line break.
    private static List<List<string>> ReadCSV(string text)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; ++i)
        {
            char c = text[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); ++i; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { row.Add(field.ToString().Replace("\\n", "\n")); field.Length = 0; }
            else if (c == '\n' || c == '\r')
            {
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') ++i;
                row.Add(field.ToString().Replace("\\n", "\n"));
                field.Length = 0;
                rows.Add(row);
                row = new List<string>();
            }
            else field.Append(c);
        }
        if (field.Length > 0 || row.Count > 0)
        {
            row.Add(field.ToString().Replace("\\n", "\n"));
            rows.Add(row);
        }
        return rows;
    }
}
