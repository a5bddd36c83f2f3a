/// <summary>
/// 道具图标 UIPart 的节点序号
/// </summary>
public partial class PopItemIcon
{
    /// <summary>
    /// Child node indexes of the item icon UIPart; they must match the node order in the part.
    /// </summary>
    public static class UIType
    {
        public const int icon = 0;
        public const int Nums = 1;
        public const int Bg = 2;
    }
}
