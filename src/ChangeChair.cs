public enum ChangeChair
{
    /// <summary>
    /// Same 65535 value as ChairState.AnyChair, which stands for any table.
    /// </summary>
    canChangeChair = 65535 //任意座位, 由服务器分配 (NetMgr.RequestSitdown 的默认 chairID)
}
