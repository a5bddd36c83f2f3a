//用于缓存服务器返回的游戏场次类型数据
public class GameKind
{
    public int KindID;  //游戏类型ID
    public string Name; //游戏名字
    public string icon; //游戏类型图片
    public string uiRank; //游戏排行榜
    public bool isOpen; //游戏类型是否开放
}
