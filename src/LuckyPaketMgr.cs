/*
 * Keeps lucky-packet states in the inherited data map, keyed by packet id, together with the next
 * open and close times. The list request and the server push both go through ParsePacketsInfo. Its
 * HasPacket assignment notifies the UI whether any packet is still unopened. Opening a packet
 * sends a request and marks the packet Gained on success before handing the result to the
 * callback.
 */
using System;
using FrameWork;
using SimpleJson;

public class LuckyPaketMgr : GameData<LuckyPaketMgr, UInt32, LuckyPacket>
{
    private long m_nextOpenTime=0L;
    private long m_nextCloseTime = 0L;

    private bool m_haspacket = false;

    public bool HasPacket
    {
        get { return m_haspacket; }
        // The setter notifies on every assignment, even when the value does not change.
        set
        {
            m_haspacket = value;
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_RefLuckyPacketRound, m_haspacket);
        }
    }

    public long NextOpenTime
    {
        get { return m_nextOpenTime; }
        set { m_nextOpenTime = value; }
    }

    public long NetCloseTime
    {
        get { return m_nextCloseTime; }
        set { m_nextCloseTime = value; }
    }

    // 是否显示红包按钮
    public bool ButtonToggle
    {
        get
        {
            // The button is shown whenever the packet template table has any entries.
            return TemplateMgr<LuckyPacketTemplateMgr, LuckyPacketTemplate>.Dic.Count > 0;
        }
    }

    /// <summary>
    /// 请求幸运红包清单
    /// </summary>
    /// <param name="deleg"></param>
    public void RequirPacketsList(UIRequestDeleg deleg = null)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.RequirLuckyPackets, new JsonObject(), ret =>
        {
            ParsePacketsInfo(ret);

            if (deleg != null)
            {
                // The callback receives the whole packet map, not the raw response.
                deleg(data);
            }
        });
    }

    /// <summary>
    /// 解析并保存幸运红包清单
    /// </summary>
    /// <param name="obj"></param>
    private void ParsePacketsInfo(JsonObject obj)
    {
        RequirLuckyPackets requirPackets = new RequirLuckyPackets(obj);

        // A missing packet list is rejected unless nextOpenTime is -1. In that case only the times
        // are stored, and the packets and HasPacket are left unchanged.
        if (requirPackets.packets == null && requirPackets.nextOpenTime != -1)
        {
            Debuger.Log(string.Format("the packets data {0} is illegal!!!", obj));
            return;
        }
        
        m_nextOpenTime = requirPackets.nextOpenTime;
        m_nextCloseTime = requirPackets.nextCloseTime;
        if (requirPackets.packets != null)
        {
            bool openedFlag = false;
            var packtes = requirPackets.packets.GetEnumerator();
            while (packtes.MoveNext())
            {
                try
                {
                    // Each key is parsed as the id and also as an int for the constructor, and
                    // each value as the status. An entry that fails to parse is skipped by the
                    // empty catch.
                    LuckyPacket pak = new LuckyPacket(UInt32.Parse(packtes.Current.Key.ToString()), int.Parse(packtes.Current.Key.ToString()));
                    pak.Status = (PacketStatus)int.Parse((packtes.Current.Value.ToString()));
                    data[pak.Id] = pak;

                    // HasPacket ends up true if at least one parsed packet is still NotOpen.
                    if (pak.Status == PacketStatus.NotOpen)
                    {
                        openedFlag = true;
                    }
                }
                catch
                { }
            }

            HasPacket = openedFlag;
        }
    }

    /// <summary>
    /// 点击红包，开包
    /// </summary>
    /// <param name="id"></param>
    public void OnOpenPacket(UInt32 id, Action<openLuckyAward> deleg = null)
    {
        JsonObject request = new JsonObject();
        request["luckyID"] = id;
        MonoSingleton<Net>.Instance().Request(RequestPro.openLuckyAward, request, (res) =>
        {
            Debuger.Log(data);
            // Checks the cached packet map, not the response. With no cached packets the method
            // returns without calling deleg.
            if (data.Count <= 0)
            {
                Debuger.LogError(string.Format("open packet request response data : {0} is illegal !!", data));
                return;
            }
            
            openLuckyAward award = new openLuckyAward(res);
            if (award.result)
            {
                // Only a successful open marks the packet as gained, and deleg is called either
                // way.
                data[id].Status = PacketStatus.Gained;
            }

            if (deleg != null)
            {
                deleg(award);
            }
        });
    }

    /// <summary>
    /// 响应幸运红包消息推送
    /// </summary>
    /// <param name="msg"></param>
    public void OnRefLuckyPacket(SimpleJson.JsonObject msg)
    {
        // An empty push is ignored, with no parse and no notification.
        if (msg.Count <= 0)
        {
            return;
        }

        ParsePacketsInfo(msg);

        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_RefLuckyPacket, null);
    }
}
