using UnityEngine;

/// <summary>
/// 日志开关：EnableLog 为 false 时 Log / LogWarning 不输出（Define.ReadDefineConfigAndSetting 按版本类型设置），LogError 总是输出
/// </summary>
public static class Debuger
{
    /// <summary>
    /// Static and defaulting to true, so Log and LogWarning print until something sets this to
    /// false.
    /// </summary>
    public static bool EnableLog = true;

    public static void Log(object message)
    {
        if (EnableLog)
            Debug.Log(message);
    }

    public static void LogWarning(object message)
    {
        if (EnableLog)
            Debug.LogWarning(message);
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
