/// <summary>
/// 连连消状态：玩法状态（等待/点击/消除/下落/结束）与单局状态（进行中/结束展示）
/// </summary>
public enum EN_POP_GAME_STUTAS
{
    /// <summary>
    /// PLAYING is 0, which is also the default value of a field of this type.
    /// </summary>
    PLAYING,     //单局进行中
    WAITING,     //等待玩家操作
    TOUCHING,    //手指按下连线中
    DESTORYING,  //消除中
    MOVING,      //棋子下落中
    GAMEEND,     //目标完成
    GAMEENDSHOW, //剩余步数奖励展示
}
