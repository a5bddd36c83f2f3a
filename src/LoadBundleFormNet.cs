/*
 * Loads a texture for a URL through three levels: the in-memory dictionary, then a file under
 * CachePath named by Encry_MD5 of the URL, then a WWW download that is also written to that file.
 * LoadTexture answers a dictionary hit at once and hands a miss to the Load coroutine, which fills
 * the dictionary before calling back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 网络资源：活动图标、背景等图片按地址下载，存到本地（persistentDataPath/NetPic，文件名为地址的 MD5）并缓存在内存。
/// Prepare 在加载时准备本地目录。
/// </summary>
public class LoadBundleFormNet : MonoSingleton<LoadBundleFormNet>
{
    /// <summary>
    /// Keyed by the exact URL string, so two spellings of one address are cached twice; entries are
    /// never removed, so textures live as long as this object.
    /// </summary>
    private Dictionary<string, Texture2D> m_textures = new Dictionary<string, Texture2D>();

    private string CachePath
    {
        get { return Application.persistentDataPath + "/NetPic/"; }
    }

    public void Prepare()
    {
        if (!Directory.Exists(CachePath))
        {
            Directory.CreateDirectory(CachePath);
        }
    }

    public void LoadTexture(string url, Action<Texture2D> callback)
    {
        Texture2D texture;
        if (m_textures.TryGetValue(url, out texture))
        {
            callback(texture);
            return;
        }
        StartCoroutine(Load(url, callback));
    }

    private IEnumerator Load(string url, Action<Texture2D> callback)
    {
        string file = CachePath + Singleton<SecurityUtils>.Instance().Encry_MD5(url);
        Texture2D texture = new Texture2D(2, 2);
        if (File.Exists(file))
        {
            texture.LoadImage(File.ReadAllBytes(file));
        }
        else
        {
            WWW www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debuger.LogError(url + " " + www.error);
                // On a download error the callback is not invoked, and nothing is cached or
                // written to disk.
                yield break;
            }
            www.LoadImageIntoTexture(texture);
            // Calling Prepare here makes sure the directory exists before the first write, even if
            // Prepare was not called at startup.
            Prepare();
            File.WriteAllBytes(file, www.bytes);
        }
        m_textures[url] = texture;
        callback(texture);
    }
}
