/*
 * Static hooks: SetConfigWebIP has an empty body and SetGameModel always returns false.
 */
using FrameWork;
using UnityEngine;


public class SetConfigIpApi : MonoBehaviour
{
    public static void SetConfigWebIP()
    {
    }

    /// <summary>
    /// 设置当前游戏模式
    /// </summary>
    public static bool SetGameModel()
    {
        return false;
    }
}
