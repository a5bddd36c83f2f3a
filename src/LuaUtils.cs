using UnityEngine;

/// <summary>
/// 界面工具（Lua 与 C# 共用）
/// </summary>
public class LuaUtils
{
    /// <summary>在 tf 上显示网络图片</summary>
    public static void AddNetPic(Transform tf, string url, int targetRound = -1)
    {
        // An existing component is reused, so repeated calls do not stack components on the same
        // object.
        UISpriteFromNet fromNet = tf.GetComponent<UISpriteFromNet>();
        if (fromNet == null)
        {
            fromNet = tf.gameObject.AddComponent<UISpriteFromNet>();
        }
        fromNet.Init(url, targetRound);
    }
}
