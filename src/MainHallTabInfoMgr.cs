/*
 * Fetches the main hall tab table from the server and caches it as a map from tab name to TabType,
 * creating the map on the first successful reply.
 */
using System.Collections.Generic;
using SimpleJson;

public class MainHallTabInfoMgr : Singleton<MainHallTabInfoMgr>
{
    public Dictionary<string, TabType> m_MainHallTabInfo;

    public MainHallTabInfoMgr()
    {
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(delegate 
        {
            return;
        });
    }

    public void GetTabInfo()
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetMainHallTabInfo, new JsonObject(), delegate (JsonObject _js)
        {
            // A non-zero result leaves the map as it was.
            if (Utils.GetInt(_js, "result", -1) != 0)
                return;
            JsonObject _DataJs = Utils.GetJson(_js, "data");
            if (m_MainHallTabInfo == null) //如果对象还没实例化，则对其实例化
                m_MainHallTabInfo = new Dictionary<string, TabType>();
            Utils.ForEach(_DataJs, delegate (string _k, object _v) {
                // Keys already stored are kept, so later replies never change a tab's type; a
                // value that can't be read as an int falls back to -1.
                if (!m_MainHallTabInfo.ContainsKey(_k))
                {
                    m_MainHallTabInfo.Add(_k, (TabType)Utils.GetInt(_DataJs, _k, -1));
                }
            });
        }, true, true, string.Empty, null, 60f);
    }
}
