/// <summary>
/// Plain data holder that pairs a skill id with a chair id through read-write properties.
/// </summary>
public class Skill
{
    private int m_templateId;
    private int m_chairId;
    private int m_skillId;

    public int SkillId
    {
        get
        {
            return m_skillId;
        }
        set
        {
            m_skillId = value;
        }
    }

    public int ChairId
    {
        get
        {
            return m_chairId;
        }
        set
        {
            m_chairId = value;
        }
    }
}
