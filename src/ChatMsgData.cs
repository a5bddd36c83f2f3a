/*
 * Builds one chat line from server JSON, reformatting its time and marking whether the sender is
 * the local player.
 */
using System;
using SimpleJson;
using UnityEngine;

public struct ChatMsgData
{
    public int Index;
    public int Uid;
    public int Icon;
    public string Name;
    public string Time;
    public bool IsSelf;
    public string Msg;
    public ChatChanel Chanel;

    public ChatMsgData(int index, JsonObject json)
    {
        Index = index;
        Uid = Utils.GetInt(json, "uid", -1);
        Name = Utils.GetString(json, "name", string.Empty);
        string time = Utils.GetString(json, "time", string.Empty);
        // Expects a time like yyyy-MM-dd HH:mm:ss and keeps yyyy/MM/dd HH:mm; a string shorter
        // than 16 characters makes Substring throw.
        Time = time.Substring(0, 10).Replace('-', '/') + " " + time.Substring(11, 5);
        Msg = Utils.GetString(json, "msg", string.Empty);
        Chanel = (ChatChanel)Utils.GetInt(json, "channel", 2);
        IsSelf = Uid == Singleton<GameMgr>.Instance().Self.Uid;
        Icon = IsSelf ? Singleton<GameMgr>.Instance().Self.Icon : Utils.GetInt(json, "faceId", 0);
    }
}
