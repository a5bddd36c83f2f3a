/*
 * Caches loaded assets by path. Create(key) resolves a registered path through uiDic, and
 * Create(path) loads the asset on first use or when the cached object is gone. Static fields in a
 * generic class are separate for each pair of type arguments, so every TKey and TRes combination
 * has its own registry and cache.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源加载：子类（PrefabDefine、MusicDefine）在 Register 中把枚举登记到 uiDic 路径，
/// Create 从 Resources 加载并缓存，Clear / ClearAll 释放缓存。
/// </summary>
public class ResLoadManager<TKey, TRes> where TRes : Object
{
    protected static Dictionary<TKey, string> uiDic = new Dictionary<TKey, string>();
    private static Dictionary<string, TRes> m_cache = new Dictionary<string, TRes>();

    public static string GetPath(TKey key)
    {
        string path;
        // Leaves path null for an unregistered key.
        uiDic.TryGetValue(key, out path);
        return path;
    }

    public static TRes Create(TKey key)
    {
        string path = GetPath(key);
        if (string.IsNullOrEmpty(path))
        {
            Debuger.LogError(string.Format("{0} 未登记资源路径", key));
            return null;
        }
        return Create(path);
    }

    public static TRes Create(string path)
    {
        TRes res;
        // A null cache entry, from a failed load or a destroyed asset, is retried on the next call
        // rather than returned.
        if (!m_cache.TryGetValue(path, out res) || res == null)
        {
            res = Resources.Load<TRes>(path);
            m_cache[path] = res;
        }
        return res;
    }

    public static void Clear(TKey key)
    {
        string path = GetPath(key);
        // An unregistered key clears nothing.
        if (path != null)
        {
            m_cache.Remove(path);
        }
    }

    public static void ClearAll()
    {
        m_cache.Clear();
    }
}
