/// <summary>
/// 棋子连线方向
/// </summary>
public enum EN_LINE_TYPE
{
    /// <summary>
    /// Implicit values: HORIZONTAL is 0 and VERTICAL is 1.
    /// </summary>
    HORIZONTAL,
    VERTICAL,
}
