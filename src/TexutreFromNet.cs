/*
 * Loads a texture from a URL and sets it as this renderer's main texture. A callback is applied
 * only if this object still exists and Init has not since been given another URL.
 */
using UnityEngine;

/// <summary>
/// 网络图片显示在 3D 物体上（Renderer 的材质贴图）
/// </summary>
public class TexutreFromNet : MonoBehaviour
{
    private string m_url;

    public void Init(string url)
    {
        m_url = url;
        MonoSingleton<LoadBundleFormNet>.Instance().LoadTexture(url, texture =>
        {
            if (this != null && m_url == url)
            {
                GetComponent<Renderer>().material.mainTexture = texture;
            }
        });
    }
}
