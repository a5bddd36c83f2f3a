/*
 * Parses JSON text into cached JsonObject entries and loads missing ones from Resources on first
 * request. Get checks the cache, loads and parses the file if needed, then returns the entry.
 */
using SimpleJson;
using UnityEngine;

namespace FrameWork
{
    class JsonMgr : GameData<JsonMgr, string, JsonObject>
    {
        public void AddJson(string name, string JsonStr)
        {
            try
            {
                JsonObject data = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(JsonStr);
                if (null != data)
                    this.Add(name, data);
            }
            catch
            {
                Debuger.Log(JsonStr);
                Debuger.LogError(name + "  Json文件加载错误");
            }
        }

        public override JsonObject Get(string name)
        {
            // An empty or null name skips the load, and the dictionary is read directly. A cached
            // name is never reloaded.
            if (!string.IsNullOrEmpty(name) && !Check(name))
            {
                Debuger.Log("Read Local Json File:" + name);
                AddJson(name, Resources.Load<TextAsset>("Json/" + name).text);
            }

            return this.data[name];
        }
    }
}
