/*
 * Init records the requested URL and starts a load through LoadBundleFormNet. When the texture
 * arrives, it is applied only if this component still exists and the URL is still the latest one
 * requested.
 */
using UnityEngine;

/// <summary>
/// 网络图片显示在 NGUI 上：用同一物体上的 UITexture 显示（没有则添加），有 UISprite 时隐藏它；targetRound 大于 0 时设为该尺寸。
/// </summary>
public class UISpriteFromNet : MonoBehaviour
{
    private string m_url;

    public void Init(string url, int targetRound = -1)
    {
        // Stored before the early return, so a null or empty URL also replaces the expected URL
        // and any load still in flight is then ignored.
        m_url = url;
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        MonoSingleton<LoadBundleFormNet>.Instance().LoadTexture(url, texture =>
        {
            // Unity's overloaded null check catches a destroyed component; a URL mismatch means a
            // newer Init has replaced this request.
            if (this == null || m_url != url)
            {
                return;
            }
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.enabled = false;
            }
            UITexture uiTexture = GetComponent<UITexture>();
            if (uiTexture == null)
            {
                uiTexture = gameObject.AddComponent<UITexture>();
            }
            uiTexture.enabled = true;
            uiTexture.mainTexture = texture;
            if (targetRound > 0)
            {
                uiTexture.width = targetRound;
                uiTexture.height = targetRound;
            }
        });
    }
}
