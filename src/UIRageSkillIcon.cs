/*
 * Shows the current rage skill's name and icon. A rage-skill change notification fills them in or
 * hides the Main group. Each frame the cd sprite's fill follows the skill held by GameMgr's Self
 * while that skill is not valid.
 */
using UnityEngine;
using FrameWork;

public class UIRageSkillIcon : MonoBehaviour
{
	private UILabel m_skillName;

	private UISprite m_skillIcon;

	private Transform m_main;

	private UISprite m_cd;

	private void Awake()
	{
		m_main = transform.Find("Main");
		m_skillName = transform.Find("Main/Label").GetComponent<UILabel>();
		m_skillIcon = transform.Find("Main/icon").GetComponent<UISprite>();
		m_cd = transform.Find("Main/cd").GetComponent<UISprite>();
		Utils.Register(UIGameMsgType.UINotify_Change_Rage_Skill, this, new NotifyCallBack(OnRefresh));
	}

	private void OnRefresh(object o)
	{
		if (!gameObject.activeInHierarchy)
		{
			return;
		}
		// A null payload hides the whole Main group, and Update then stops touching the cd sprite.
		if (o == null)
		{
			Utils.SetActive(m_main, false);
			return;
		}
		RageSkillTemplate rageSkillTemplate = (RageSkillTemplate)o;
		m_skillName.text = rageSkillTemplate.Name;
		m_skillIcon.spriteName =rageSkillTemplate.SkillIcon;
		Utils.SetActive(m_main, true);
	}

	private void Update()
	{
		if (!m_main.gameObject.activeInHierarchy)
		{
			return;
		}
		// Fill only updates while a skill exists and its isValid is false; for example, a percent
		// of 0.25 gives a fillAmount of 0.75.
		if (Singleton<GameMgr>.Instance().Self.CurRageSkill == null || Singleton<GameMgr>.Instance().Self.CurRageSkill.isValid)
		{
			return;
		}
		m_cd.fillAmount = 1f - Singleton<GameMgr>.Instance().Self.CurRageSkill.percent;
	}
}
