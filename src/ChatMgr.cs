/*
 * Keeps chat messages per channel in memory, along with per-channel send cooldowns and unread
 * flags. RequestData rebuilds the GM list from a server fetch, SendMsg appends the player's own
 * message once the server accepts it, and OnMsgPush appends messages pushed from elsewhere. The
 * two append paths raise UINotify_Chat_OnMsgPushed and give each message an Index equal to its
 * position in its channel list.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class ChatMgr : Singleton<ChatMgr>
{
    private Dictionary<ChatChanel, List<ChatMsgData>> m_msgDic = new Dictionary<ChatChanel, List<ChatMsgData>>();
    private Dictionary<ChatChanel, bool> m_msgNew = new Dictionary<ChatChanel, bool>();
    private Dictionary<ChatChanel, float> m_msgSendTimeLimit = new Dictionary<ChatChanel, float>();

    public ChatMgr()
    {
        // Only the GM channel has a cooldown set; GetCD falls back to 1 second for every other
        // channel.
        m_msgSendTimeLimit[ChatChanel.GM] = 60f;
    }

    public float GetCD(ChatChanel chanel)
    {
        if (m_msgSendTimeLimit.ContainsKey(chanel))
        {
            return m_msgSendTimeLimit[chanel];
        }
        return 1f;
    }

    public List<ChatMsgData> GetChatMsgDatas(ChatChanel chanel)
    {
        if (m_msgDic.ContainsKey(chanel))
        {
            return m_msgDic[chanel];
        }
        // The empty list returned for an unknown channel is not stored, so adding to it changes
        // nothing.
        return new List<ChatMsgData>();
    }

    public bool GetNewMark(ChatChanel chanel)
    {
        return m_msgNew.ContainsKey(chanel) ? m_msgNew[chanel] : false;
    }

    public bool CheckSendTime()
    {
        return true;
    }

    public void RequestData(ChatChanel chanel, System.Action callBack)
    {
        MonoSingleton<NetMgr>.Instance().RequestChatMsg(chanel, (json) => { OnDataResp(json, callBack); });
    }

    private void OnDataResp(JsonObject json, System.Action callBack)
    {
        NGUIDebug.Log(json);
        int result = Utils.GetInt(json, "result", -1);
        // A non-zero result returns without calling callBack.
        if (result != 0)
        {
            return;
        }
        // Only the GM list is cleared before parsing; messages for other channels are appended to
        // whatever those lists already hold.
        this.m_msgDic[ChatChanel.GM] = new List<ChatMsgData>();

        JsonArray ja = Utils.GetArray(json, "data");
        // index counts across the whole response, not per channel. A response holding a GM
        // message, a message on another channel and another GM message numbers them 0, 1 and 2.
        int index = 0;
        foreach (JsonObject jo in ja)
        {
            ChatMsgData msgData = new ChatMsgData(index, jo);
            if (!this.m_msgDic.ContainsKey(msgData.Chanel))
            {
                this.m_msgDic[msgData.Chanel] = new List<ChatMsgData>();
            }
            this.m_msgDic[msgData.Chanel].Add(msgData);
            index++;
        }
        callBack();
    }

    public void SendMsg(ChatChanel chanel, string msg, System.Action<object> callBack)
    {
        MonoSingleton<NetMgr>.Instance().RequestSendChatMsg(chanel, msg, (js) => { OnSendBack(js, chanel, msg, callBack); });
    }

    private void OnSendBack(JsonObject json, ChatChanel chanel, string msg, System.Action<object> callBack)
    {
        int result = Utils.GetInt(json, "result", -1);
        GameMgr gameMgr = Singleton<GameMgr>.Instance();
        // callBack receives the result code for every outcome, before the local copy is stored.
        callBack(result);
        if (result == 0)
        {
            ChatMsgData msgData = new ChatMsgData();
            msgData.Icon = gameMgr.Self.Icon;
            msgData.Name = gameMgr.Self.Uid.ToString();
            msgData.Uid = gameMgr.Self.Uid;
            msgData.Chanel = chanel;
            msgData.Msg = msg;
            DateTime now = DateTime.Now;
            now = now.AddHours(8d);
            msgData.Time = now.ToString("yyyy/MM/dd HH:mm");
            msgData.IsSelf = true;

            if (!m_msgDic.ContainsKey(chanel))
            {
                m_msgDic[chanel] = new List<ChatMsgData>();
            }
            // Index is the count before adding, which equals the new message's position in the
            // list.
            msgData.Index = m_msgDic[chanel].Count;
            m_msgDic[chanel].Add(msgData);
            Utils.Notify(UIGameMsgType.UINotify_Chat_OnMsgPushed, msgData);
        }
    }

    public void OnMsgPush(ChatMsgData data)
    {
        if (!m_msgDic.ContainsKey(data.Chanel))
        {
            m_msgDic[data.Chanel] = new List<ChatMsgData>();
        }
        m_msgDic[data.Chanel].Add(data);
        data.Index = m_msgDic[data.Chanel].Count - 1;
        MarkNew(data);

        Utils.Notify(UIGameMsgType.UINotify_Chat_OnMsgPushed, data);
    }

    /// <summary>
    /// Only messages from others set the channel's unread flag and raise UINotify_Chat_OnMsgNew.
    /// </summary>
    public void MarkNew(ChatMsgData data)
    {
        if (data.IsSelf == false)
        {
            m_msgNew[data.Chanel] = true;
            Utils.Notify(UIGameMsgType.UINotify_Chat_OnMsgNew, data.Chanel);
        }
    }

}
