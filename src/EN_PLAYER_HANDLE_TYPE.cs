public enum EN_PLAYER_HANDLE_TYPE
{

    ChangSceneStart = 0, //切换场景
        // 以下都是切换场景成功后抛出
        ChangSceneSuccess = 1,
        ButtonClick = 2,//按钮点击
        PackageInfo  = 3, //包信息(强更包、热更包 etc)
        FPS = 4,
        LoginInfo = 5,// 登陆、断线回报
        BackGroud = 6// 切游戏前后台
}
