public enum ChairPositon
{
    /// <summary>
    /// Only the first and last seats are named. Seats 1 and 2 lie between.
    /// </summary>
    Position_Down = 0, //第一个座位

    Position_Left = 3 //最后一个座位, 一桌4人
}
