/// <summary>
/// 连连消炸弹的消除范围（PopSquare表的bombType）
/// </summary>
public enum EN_POPDESTORY_TYPE
{
    /// <summary>
    /// Values start at 1 to match bombType in the table, so 0 names no member.
    /// </summary>
    HOR = 1,            //横
    VER = 2,            //竖
    HandV = 3,          //横竖十字
    SLA = 4,            //撇
    BSL = 5,            //捺
    SandB = 6,          //两个对角
    HandVandSadnV = 7,  //横竖加两个对角
    AREA = 8,           //范围
    SAMECOLOR = 9,      //范围内相同颜色
    Distance = 10,      //曼哈顿距离
    SpecialDistance = 11, //奇数为距离，偶数为范围的一半
}
