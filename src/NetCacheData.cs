/*
 * Caches the last response for one named network request and replays it until
 * GuildConfig.CacheInterval seconds pass, the caller bypasses the cache, or ClearData resets it.
 */
using SimpleJson;
using System;
using UnityEngine;

public class NetCacheData
{
    private string m_request;
    private int m_interval;
    private float m_lastTime = -1f;
    private JsonObject m_data;
    public NetCacheData(string request)
    {
        m_request = request;
    }

    public void ClearData()
    {
        m_lastTime = -1f;
        m_data = null;
    }
    /// <summary>
    /// The timestamp is the send time, not the reply time, and it is stored only when a fetch was
    /// issued. With CacheInterval 180 and a fetch at 100, a call at 250 replays m_data and a call
    /// at 290 fetches again. Calls made before the reply lands see a null m_data and fetch again.
    /// </summary>
    public void Request(JsonObject message, Action<JsonObject> action, bool isCache = true)
    {
        float requestTime = Time.time;
        bool refreshed = false;
        try
        {
            if (m_lastTime == -1f || !isCache || (requestTime - m_lastTime) > GuildConfig.CacheInterval || m_data == null)
            {
                refreshed = true;
                MonoSingleton<Net>.Instance().Request(m_request, message, js =>
                {
                    m_data = js;
                    if (action != null)
                    {
                        action(js);
                    }
                });
            }
            else
            {
                if (action != null)
                {
                    action(m_data);
                }
            }
        }
        finally
        {
            if (refreshed)
            {
                m_lastTime = requestTime;
            }
        }
    }
}
