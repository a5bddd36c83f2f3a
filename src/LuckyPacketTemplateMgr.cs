/*
 * Loads the "luckyPacket" table into LuckyPacketTemplate records when the manager is constructed.
 */
using FrameWork;
using SimpleJson;

public class LuckyPacketTemplateMgr : TemplateMgr<LuckyPacketTemplateMgr, LuckyPacketTemplate>
{
    public LuckyPacketTemplateMgr()
    {
        this.Load("luckyPacket");
    }
}
