/*
 * Parses one broadcast popup payload into nickname, uid and content, taking the broadcast type
 * from the caller rather than from the JSON.
 */
using SimpleJson;
using UnityEngine;

public class BroadPopInfo
{
    public string Name;  //昵称
    public string Uid;
    public int loopType;           //对应的广播类型
    public string content;   //信息

    public static BroadPopInfo CreateFromJsonObject(int _type, JsonObject js)
    {
        BroadPopInfo info = new BroadPopInfo();
        info.Uid = Utils.GetString(js, "uid");
        info.Name = Utils.GetString(js, "nickName");
        info.loopType = _type;
        info.content = Utils.GetString(js, "content");
        return info;
    }

}
