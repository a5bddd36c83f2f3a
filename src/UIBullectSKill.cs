/*
 * Drives the bullet-skill button for the local player and shows the skill pictures of other
 * players' skill shots. The widget reacts only to broadcast messages. A skill or equipment-level
 * change loads the skill template and works out whether it is locked. A click moves the shared
 * CurSkill status from ACTIVE to CLICK. The refresh message then swaps the panels and starts a
 * 30-second clock, and an expired clock broadcasts an auto-skill request. OnSkillChange must run
 * before any level change or refresh, because those read m_Skill.
 */
using UnityEngine;
using System.Collections;
using SimpleJson;
using System.Collections.Generic;
using FrameWork;

public class UIBullectSKill : MonoBehaviour
{
	public Transform m_skillCanUse;		
	public Transform m_skillCanClick;
	public Transform mSkillShow;    

    /// <summary>
    /// Seconds given to the BULLETSKILL clock when the skill enters the CLICK state.
    /// </summary>
    const int SKILLTIME = 30;
    UISprite m_skillCanClickIcon;
    UILabel m_time;
	UILabel m_rate;
	UILabel m_des;
    FrameWork.Player m_player;
    /// <summary>
    /// One sprite per displayed seat, found under mSkillShow as children named "0" to "3".
    /// </summary>
    UISprite[] m_tfShow = new UISprite[4];
	SkillTemplate m_Skill;
    bool m_canBuy;
    bool m_Locked;
	public bool IsLocked { get { return m_Locked; } }

    void Awake()
    {
        m_player = Singleton<GameMgr>.Instance().Self;
		Utils.Register(FrameWork.UIGameMsgType.UINotify_Refresh_SKill, this, OnSkill);
		Utils.Register(FrameWork.UIGameMsgType.UINotify_Equipment_Level_Change,this,this.OnEquipmengLevelChange);
		Utils.Register(FrameWork.UIGameMsgType.UINotify_Equipment_Skill_Change,this,this.OnSkillChange);
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Skill_Bullet, this, OnSKillFire);
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Fresh_Time, this, OnSkillTime);

        m_time = m_skillCanUse.Find("Time").GetComponent<UILabel>();
		m_rate = m_skillCanUse.Find ("Rate").GetComponent<UILabel> ();
		m_des = m_skillCanUse.Find ("Des").GetComponent<UILabel> ();
        Utils.OnClick(m_skillCanClick.transform, OnCLickSKill, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_skillCanClickIcon = m_skillCanClick.Find("icon").GetComponent<UISprite>();
        // Each of the four children must exist, or Find returns null and GetComponent throws.
        Utils.ForEach(4, (i) =>
            {
                m_tfShow[i] = mSkillShow.Find(i.ToString()).GetComponent<UISprite>();
            });

    }

    void OnSkillTime(object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (obj == null)
            return;

        Clock clock = (Clock)obj;

        if (clock.Key != EN_CLOCK_TYPE.BULLETSKILL)
            return;

        // Fires once the countdown started in OnSkill reaches zero, so that other code can use the
        // skill automatically.
        if (clock.leftSecond <= 0)
        {
            Utils.Notify(FrameWork.UIGameMsgType.UINotify_AutoSkill,null);
        }

    }

    void OnSKillFire(object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (obj == null)
            return;
        Bullet bullet = (Bullet)obj;

        // Skips the local player's own bullets and bullets from seats with no player.
        if (Singleton<GameMgr>.Instance().CheckUserPlayerChairId(bullet.ChairId))
            return;

        if (!Singleton<GameMgr>.Instance().HasPlayer(bullet.ChairId))
            return;

        FrameWork.Player player = Singleton<GameMgr>.Instance().GetPlayer(bullet.ChairId);

        MusicMngr.Instance().Play(player.Sex == 0 ? bullet.Data.soundBoy : bullet.Data.soundGirl);


        // On a rotated table, seats are mirrored by swapping the top and bottom pairs. Chair 3 is
        // shown at 1 and chair 0 at 2.
        if (Singleton<GameMgr>.Instance().IsRotated)
        {
            if (bullet.ChairId > 1)
            {
                StartCoroutine(Show(bullet.ChairId - 2, bullet.Data));
            }
            else
                StartCoroutine(Show(bullet.ChairId + 2, bullet.Data));
        }
        else
            StartCoroutine(Show(bullet.ChairId, bullet.Data));

    }
	
	void OnEnable()
	{
		Utils.ForEach (4, (i) => {
			Utils.SetActive(m_tfShow[i], false);		
		});
	}

    void OnDisable()
    {
        Clock.StopClock(EN_CLOCK_TYPE.BULLETSKILL);
    }

    /// <summary>
    /// Shows the bullet's active picture at the given seat for six seconds, then hides it. A null
    /// template shows nothing.
    /// </summary>
    IEnumerator Show(int chairId, BulletTemplate bt)
    {
        if (bt == null)
            yield break;
        m_tfShow[chairId].spriteName = bt.activePic;
        m_tfShow[chairId].MakePixelPerfect();
        Utils.SetActive(m_tfShow[chairId], true);
        yield return new WaitForSeconds(6);
        Utils.SetActive(m_tfShow[chairId], false);
    }

	void OnEquipmengLevelChange(object o)
	{
        if (!gameObject.activeInHierarchy)
            return;
        if (o==null)
            return;
        Equipment equitment = (Equipment)o;

		// Ignores level changes for any equipment other than the local player's current one.
		if (equitment.IemTemplate.TemplateId!=m_player.Equipment.IemTemplate.TemplateId)
			return;

        // Locked while the stored equipment level is below the skill's unlock level. A locked
        // skill can never be bought.
        m_Locked = Singleton<Equipments>.Instance().Data[equitment.IemTemplate.TemplateId].EquipmentLevel < m_Skill.unlockLevel;

        if (m_Locked)
        {
            m_canBuy = false;
			return;
        }

        BulletSkillMessage skillMsg = Singleton<GameMgr>.Instance().Self.CurSkill;
        // Buying is allowed only when no skill is running (status NONE or END).
        if (skillMsg.curType == EN_SKILL_STATUS.NONE || skillMsg.curType == EN_SKILL_STATUS.END)
            m_canBuy = true;



	}

    void CallOnUpdate(float t)
    {
    }

	void CallOnComplete()
	{

	}

	void OnCLickSKill (GameObject go)
	{
        if (m_Locked)
        {
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SkillLevelUpError_3");
            return;
        }

        

        BulletSkillMessage skillMsg = Singleton<GameMgr>.Instance().Self.CurSkill;
        // The first click moves ACTIVE to CLICK and broadcasts a refresh with the player's own
        // chair id, which OnSkill uses to switch panels. A click while already in CLICK only shows
        // a message.
        if (skillMsg.curType == EN_SKILL_STATUS.ACTIVE)
        {
            skillMsg.curType = EN_SKILL_STATUS.CLICK;
            Utils.Notify(FrameWork.UIGameMsgType.UINotify_Refresh_SKill, m_player.ChairId);
        }
        else if (skillMsg.curType == EN_SKILL_STATUS.CLICK)
        {
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_SKILL_01");          
        }
	}

    void OnSkill(object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (obj == null)
            return;

        int chairId = (int)obj;

        // Refresh messages for other chairs are ignored.
        if (chairId != m_player.ChairId)
            return;

        BulletSkillMessage skillMsg = Singleton<GameMgr>.Instance().Self.CurSkill;
        if (skillMsg.curType == EN_SKILL_STATUS.CLICK)
        {

            Utils.SetActive(m_skillCanClick, false);
            Utils.SetActive(m_skillCanUse, true);

			// A triggered skill shows its rate, taking skillRate when it is positive and the
			// template's skillBet otherwise. A skill that was bought hides the rate label.
			if (!skillMsg.isGetFromBuy)
            {
                Utils.SetActive(m_rate, true);
				if(skillMsg.skillRate>0)
				{
					m_rate.text = skillMsg.skillRate.ToString();
				}else
					m_rate.text = m_Skill.skillBet.ToString();
				
				m_des.text = Localization.Get("TEXT_SKILL_TRIGGER");
			}else
			{
				Utils.SetActive(m_rate, false);
				m_des.text = Localization.Get("TEXT_SKILL_BUY");
			}

            // Starts the countdown that OnSkillTime watches for expiry.
            Clock.CreateClock(EN_CLOCK_TYPE.BULLETSKILL, SKILLTIME);

        }
        else if (skillMsg.curType == EN_SKILL_STATUS.ACTIVE)
        {
            Utils.SetActive(m_skillCanClick, true);
            Utils.SetActive(m_skillCanUse, false);
            Clock.StopClock(EN_CLOCK_TYPE.BULLETSKILL);
        }
        else
        {
            Utils.SetActive(m_skillCanClick, false);
            Utils.SetActive(m_skillCanUse, false);
            Clock.StopClock(EN_CLOCK_TYPE.BULLETSKILL);
        }

        m_canBuy = (skillMsg.curType == EN_SKILL_STATUS.END) || (skillMsg.curType == EN_SKILL_STATUS.NONE);

    }

	void OnSkillChange(object o)
	{
		var skillsId = Singleton<GameMgr>.Instance().Self.Equipment.SKill;
		if(skillsId!=null)
		{
			int id = skillsId.ID;
			// Unknown skill ids leave everything unchanged.
			if(TemplateMgr<SkillTemplateMgr,SkillTemplate>.Dic.CheckID(id))
			{
				m_canBuy = false;
				m_Skill = TemplateMgr<SkillTemplateMgr,SkillTemplate>.Dic[id];

				// Recomputes the lock against the new skill's unlock level, so m_Skill must be
				// assigned before this call.
				OnEquipmengLevelChange(m_player.Equipment);

                m_skillCanClickIcon.spriteName = m_Skill.skillIcon;
				Utils.SetActive(m_skillCanUse, false);
                Utils.SetActive(m_skillCanClick, false);
				Utils.ForEach(m_Skill.price,(k,v)=>{
					var skill=new Item(Utils.TryParseInt(k),Utils.TryParseInt(v));
				});			

                BulletSkillMessage skillMsg = Singleton<GameMgr>.Instance().Self.CurSkill;
				// Resets the shared skill status to NONE before the refresh, so OnSkill hides both
				// panels and allows buying again.
				skillMsg.curType = EN_SKILL_STATUS.NONE;

                Utils.Notify(FrameWork.UIGameMsgType.UINotify_Refresh_SKill, m_player.ChairId);
			    Singleton<Equipments>.Instance().IsSkilling=false;
			}
		}
	}

}
