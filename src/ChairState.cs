public enum ChairState
{
    /// <summary>
    /// Same 65535 value as ChangeChair.canChangeChair, which stands for any chair.
    /// </summary>
    AnyChair = 65535 //任意桌子, 由服务器分配 (NetMgr.RequestSitdown 的默认 tableId)
}
