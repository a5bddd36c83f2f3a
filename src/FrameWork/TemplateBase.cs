/*
 * Static registry keyed by a name string, holding one reload action and one LoadData delegate per
 * name, so loaded template tables can be reloaded or queried by name alone.
 */
using UnityEngine;
using SimpleJson;
using System.Collections.Generic;

namespace FrameWork
{
    public class TemplateBase
    {
        static Dictionary<string, System.Action> Dic = new Dictionary<string, System.Action>();
        static Dictionary<string, LoadData> LoadDic = new Dictionary<string, LoadData>();

        public static void Register(string s, System.Action o)
        {
            // The first non-null registration wins and later calls for the same key are ignored,
            // but a key holding null can still be replaced.
            if (Dic.ContainsKey(s))
            {
                if (Dic[s] != null)
                {
                    return;
                }
            }
            Dic[s] = o;
        }
        public static void Reload(string s)
        {
            if (Dic.ContainsKey(s))
            {
                if (Dic[s] != null)
                {
                    Dic[s]();
                }
            }
        }

        public static void Register(string s, LoadData o)
        {
            if (LoadDic.ContainsKey(s))
            {
                if (LoadDic[s] != null)
                {
                    return;
                }
            }
            LoadDic[s] = o;
        }
        public static string LoadData(string s, int index)
        {
            if (LoadDic.ContainsKey(s))
            {
                if (LoadDic[s] != null)
                {
                    return LoadDic[s](index);
                }
            }
            return "@ERROR";
        }
    }
}
