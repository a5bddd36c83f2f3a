/*
 * Models one gun owned by the player, resolving its item, gun, skill and per-level attitude
 * templates by id from the global template dictionaries. The constructor must load the gun
 * template before setting EquipmentLevel, because the level setter builds its attitude keys from
 * the gun id. ChangeSkill swaps the active skill and raises a UI notification only for the
 * equipped gun, and only when called on behalf of the player.
 */
using System.Linq;
using UnityEngine;
using FrameWork;
using SimpleJson;

public class Equipment
{
  
    public Equipment(int id, EquipmentState state)
    {
        m_item = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[id];
		m_gun = TemplateMgr<GunTemplateMgr,GunTemplate>.Dic[id];
        m_normalSkill = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[m_gun.normalSkill];

        if (m_gun.bornSkillid.Count > 0)
        {
			m_SkillAwardID = Utils.TryParseInt( m_gun.bornSkillid[0]);
        }

        // Runs before m_state is assigned, and because isPlayer is left false, no notification is
        // sent from here.
        ChangeSkill(m_gun.bornSkillid);
		EquipmentLevel=1;
		m_state=state;
    }

    public void ChangeSkill(JsonArray ja, bool isPlayer = false)
    {
        // Only the first array entry is used. An empty array keeps the current skill, and an
        // unchanged skill skips both the reassignment and the notification.
        if (ja.Count > 0)
        {
            if (m_skill != TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[Utils.TryParseInt(ja[0])])
            {
                m_skill = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[Utils.TryParseInt(ja[0])];
                if (m_state == global::EquipmentState.Equipped && isPlayer)
                {
                    Utils.Notify(FrameWork.UIGameMsgType.UINotify_Equipment_Skill_Change, m_skill.ID);
                }
            }    
        }
    }

	public GunAttitudeTemplate TheLastLevelAttitude{
		get{
			return m_TheLastLevelAttitude;
		}
	}
	public GunAttitudeTemplate Attitude{
		get{
			return m_Attitude;
		}
	}
	public GunAttitudeTemplate NextLevelAttitude{
		get{
			return m_NextLavelAttitude;
		}
	}

    public SkillTemplate normalSkill
    {
        get { return m_normalSkill; }
    }

    public SkillTemplate SKill
    {
        get { return m_skill; }
    }

    public EquipmentState EquipmentState
    {
        get { return m_state; }
        set { m_state = value; }
    }

    public int EquipmentLevel
    {
        get { return m_Level; }
        set 
        { 
			m_Level = value;
			// Keys join the gun id and the level as text. Gun 101 at level 2 looks up 1011, 1012
			// and 1013 for the previous, current and next level; level 1 uses 1010 as the previous
			// key.
			m_TheLastLevelAttitude=TemplateMgr<GunAttitudeTemplateMgr,GunAttitudeTemplate>.Dic[Utils.TryParseInt(m_gun.ID.ToString()+ (m_Level-1).ToString())];
			m_Attitude=TemplateMgr<GunAttitudeTemplateMgr,GunAttitudeTemplate>.Dic[Utils.TryParseInt(m_gun.ID.ToString()+m_Level.ToString())];
			m_NextLavelAttitude=TemplateMgr<GunAttitudeTemplateMgr,GunAttitudeTemplate>.Dic[Utils.TryParseInt(m_gun.ID.ToString()+(m_Level+1).ToString())];
		}
    }

    public int EquipmentGetAwardLevel
    {
        set
        {
            // Values below 1 are clamped, so 0 or -5 are stored as 1.
            m_AwardLevel = Mathf.Max(1, value);
        }
        get { return m_AwardLevel; }
    }

    public int SkillGetAwardID
    {
        set{m_SkillAwardID = value;}
        get { return m_SkillAwardID; }
    }

    public ItemTemplate IemTemplate
    {
        get{ return m_item;}
        set{ m_item = value;}
    }

	public GunTemplate GunTemplate
    {
        get { return m_gun; }
        set { m_gun = value; }
    }

    private ItemTemplate m_item;
	private GunTemplate m_gun;
    private EquipmentState m_state; 
    private SkillTemplate m_normalSkill;
    private SkillTemplate m_skill;
    private SkillTemplate m_theLastSkill;

	private GunAttitudeTemplate m_TheLastLevelAttitude;
	private GunAttitudeTemplate m_Attitude;
	private GunAttitudeTemplate m_NextLavelAttitude;	

    private int m_Level;
    private int m_SkillAwardID;
    private int m_AwardLevel = 1;
}
