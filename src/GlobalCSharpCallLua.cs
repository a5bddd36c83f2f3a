using UnityEngine;

/// <summary>
/// C# 调 Lua：Lua 活动页（LuaUIActiveBase）的内容由热更 Lua 脚本的 ShowActivityContent 显示；
/// 本包不带 Lua 环境，没有对应脚本时只记录日志。
/// </summary>
public class GlobalCSharpCallLua : Singleton<GlobalCSharpCallLua>
{
    public void ShowActivityContent(Transform tf, int activeId)
    {
        // tf must not be null, since its name goes into the warning.
        Debuger.LogWarning(string.Format("活动 {0} 的 Lua 页面不可用（{1}）", activeId, tf.name));
    }
}
