public enum ActionState
{

    SUCCESS = 0, //完成
        RUNNING = 1, //执行
        FAILURE = 2, //失败
        NONE = 3, //无
}
