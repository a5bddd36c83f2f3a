/*
 * Holds the per-shot state of one bullet: shooter seat, rate, angle, lock target, click data and
 * the templates that decide how it behaves. Data resolves the bullet template and prefers the rage
 * skill's template whenever RageSkill is set. While a rage skill is attached, assigning Data or
 * Skill has no visible effect through Data.
 */
using UnityEngine;
using FrameWork;
using SimpleJson;

public class Bullet
{
    private int m_gunId;
    private float m_angle;
    private int m_chairId;
    private int m_rate;
    private int m_bulletId;
    private bool m_isLockState;
    private bool m_robotLockItem;
    private Transform m_lockFishReference;
    private SkillTemplate m_skill;
    private float m_clickDistance;
    private RageSkillTemplate m_type;
    private JsonObject m_clickPos;
    /// <summary>
    /// Backing template for Data. Both the Data setter and the Skill setter write it, so whichever
    /// of the two is assigned last decides its value.
    /// </summary>
    private BulletTemplate _data;
    public int InTableId;

    public RageSkillTemplate RageSkill
    {
        get { return m_type; }
        set { m_type = value; }
    }

    public float ClickDistance
    {
        get { return m_clickDistance; }
        set { m_clickDistance = value; }
    }

    public Transform LockFishReference
    {
        get { return m_lockFishReference; }
        set { m_lockFishReference = value; }
    }

    public int Id
    {
        get { return m_bulletId; }
        set { m_bulletId = value; }
    }

    public int Rate
    {
        get { return m_rate; }
        set { m_rate = value; }
    }

    public int ChairId
    {
        get { return m_chairId; }
        set { m_chairId = value; }
    }

    public int EquipmentId
    {
        get { return m_gunId; }
        set { m_gunId = value; }
    }

	public BulletTemplate Data{
		get{ 
            // A non-null rage skill overrides _data entirely, and setting RageSkill back to null
            // makes the stored _data visible again.
            if (RageSkill == null)
            {
                return _data;
            }
            else
            {
                return RageSkill.BulletTemplete;
            }			
		}
		set{ _data = value; }
	}
    
    public SkillTemplate Skill
    {
        get { return m_skill; }
        set 
        {
            m_skill = value;
            // A null skill, or one whose bulletId is absent from the bullet template dictionary,
            // leaves _data as it was.
            if (m_skill != null)
            {
                if (TemplateMgr<BulletTemplateMgr, BulletTemplate>.Dic.CheckID(m_skill.bulletId))
                {
                    _data = TemplateMgr<BulletTemplateMgr, BulletTemplate>.Dic[m_skill.bulletId];
                }
            }
        }
    }

    public float Angle
    {
        get { return m_angle;}
        set { m_angle = value;}
    }

    public bool isLockState
    {
        get { return m_isLockState; }
        set { m_isLockState = value; }
    }

    public bool RobotLockItem
    {
        get { return m_robotLockItem; }
        set { m_robotLockItem = value; }
    }

    public JsonObject ClickPos
    {
        get { return m_clickPos; }
        set { m_clickPos = value; }
    }
    
}
