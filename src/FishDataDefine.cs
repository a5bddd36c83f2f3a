/// <summary>
/// Two bullet-kind integer codes kept as readonly statics rather than constants.
/// </summary>
public class BulletType
{
    // 单品子弹
    public readonly static int NORNAL_BULLET = 1;
    // 双倍金袭
    public readonly static int SKILL_DOUBLE_GOLD = 2;
}
