/*
 * Parses the DefineConfig text resource into a two-level dictionary, keyed first by bracketed
 * section names and then by key|value lines. The indexer triggers the parse on its first read and
 * returns the stored value. Values are stored as strings, so callers convert them with ToString or
 * Convert.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using UnityEngine;

using FrameWork;

public class DefineReader : Singleton<DefineReader>
{
    /// <summary>
    /// Maps section name to key to value. Every value is a string, boxed as object.
    /// </summary>
    Dictionary<string, Dictionary<string, object>> defineDic = new Dictionary<string, Dictionary<string, object>>();
    bool isLoad = false;
    public object this[string key1, string key2]
    {
        get
        {
            if (isLoad == false)
            {
                Load();
            }
            // A missing section or key throws KeyNotFoundException here, in the log line, before
            // the return.
            Debuger.Log(string.Format("<color=red>{0}</color>", "defineDic[" + key1 + "][" + key2 + "] =" + defineDic[key1][key2]));
            return defineDic[key1][key2];
        }
    }

    public void Load()
    {
        TextAsset text = Resources.Load<TextAsset>("DefineConfig");
        // Round-tripping the text through a MemoryStream lets StreamReader.ReadLine split it into
        // lines, handling both \n and \r\n endings.
        byte[] byteArray = Encoding.UTF8.GetBytes(text.text);
        using (StreamReader sr = new StreamReader(new MemoryStream(byteArray)))
        {
            string line = null;
            string cache = null;
            while ((line = sr.ReadLine()) != null)
            {
                // Any line containing '[' anywhere counts as a section header, and its brackets
                // are stripped, so "[Define]" becomes "Define". A repeated header replaces the
                // earlier section with an empty one.
                if (line.Contains("["))
                {
                    cache = line.Trim()
                        .Replace("[", string.Empty)
                        .Replace("]", string.Empty);
                    defineDic[cache] = new Dictionary<string, object>();
                    continue;
                }
                else if (line.Contains("--"))
                {
                    continue;
                }
                else if (string.IsNullOrEmpty(line.Trim()) || string.IsNullOrEmpty(cache))
                {
                    continue;
                }
                else
                {
                    // "Version|1.0" stores key "Version" with value "1.0". Parts after a second
                    // '|' are dropped, and neither side is trimmed. A line with no '|' throws
                    // IndexOutOfRangeException, and a duplicate key within a section makes Add
                    // throw.
                    string[] arr = line.Split(new char[] { '|' });
                    defineDic[cache].Add(arr[0], arr[1]);
                }
            }
            sr.Close();
        }
        isLoad = true;
    }
}
