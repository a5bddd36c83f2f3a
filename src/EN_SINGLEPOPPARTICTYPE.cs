/// <summary>
/// 连连消棋子特效
/// </summary>
public enum EN_SINGLEPOPPARTICTYPE
{
    /// <summary>
    /// MISS is 0, and each later member counts up by one, so AREABOOM is 6.
    /// </summary>
    MISS,
    HAIZAO,
    LINE_3,
    LINE_4,
    BAOZHA_3,
    BAOZHA_4,
    AREABOOM,
}
