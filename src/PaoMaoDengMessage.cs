/*
 * A marquee message that sorts by VIP level, highest first, then by creation order, using a static
 * counter stamped at construction so messages of equal level play first in, first out.
 */
using System;

/// <summary>跑马灯的一条游戏消息，VIP 高的先播，同级按先后</summary>
public class PaoMaoDengMessage : IComparable<PaoMaoDengMessage>
{
    private static long m_count;
    private long m_order;

    public int VipLevel { get; private set; }
    public string MessageData { get; private set; }
    public int TypeId { get; private set; }

    public PaoMaoDengMessage(int vipLevel, string messageData, int typeId)
    {
        VipLevel = vipLevel;
        MessageData = messageData;
        TypeId = typeId;
        m_order = m_count++;
    }

    public int CompareTo(PaoMaoDengMessage other)
    {
        if (VipLevel != other.VipLevel)
        {
            // The operands are reversed to put the higher VIP first; e.g. VIP 5 against VIP 2
            // returns a negative value.
            return other.VipLevel.CompareTo(VipLevel);
        }
        return m_order.CompareTo(other.m_order);
    }
}
