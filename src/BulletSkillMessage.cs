using UnityEngine;

public class BulletSkillMessage
{
    public int skillId;
    /// <summary>
    /// 技能出现的几率
    /// </summary>
    public int skillRate;

    /// <summary>
    /// mark if is get the skill from buy
    /// </summary>
    public bool isGetFromBuy;

    public EN_SKILL_STATUS curType; 

    /// <summary>
    /// Resets the id and status only; skillRate and isGetFromBuy keep their values.
    /// </summary>
    internal void Clear()
    {
        skillId = -1;
        curType = EN_SKILL_STATUS.NONE;
    }

}
