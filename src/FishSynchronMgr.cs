using System.Collections.Generic;

/// <summary>
/// 鱼的同步: 坐下(断线重连)时服务器发来的场上已有的鱼 (鱼ID -> 鱼),
/// NetMgr 在坐下时写入, FishPoolMngr 进入房间后按它把这些鱼创建出来
/// </summary>
public class FishSynchronMgr : Singleton<FishSynchronMgr>
{
    /// <summary>
    /// Has no initializer, so it stays null until something assigns it.
    /// </summary>
    public Dictionary<int, Fish> Fish_SyschronDic { get; set; }
}
