/// <summary>
/// [NguiBuf(n)]：[NguiBufField(n)] 的简写，NguiBuf.DeSerilize 按它从 UIPart 取子节点
/// </summary>
class NguiBufAttribute : NguiBufFieldAttribute
{
    /// <summary>
    /// Passes the indexes straight to NguiBufField; it adds no behaviour of its own.
    /// </summary>
    public NguiBufAttribute(params int[] indexs) : base(indexs)
    {
    }
}
