/*
 * One entry in the rage skill list. Init reads the template at key (int)type + level and draws the
 * name, icon, lock state, stars and upgrade hint, then sets the toggle's select state. A click
 * sends the stored type, level, energy and unlock flag to the parent UIRageSkill. A
 * UINotify_Refresh_RageSkill for this entry's type re-runs Init, and any other refresh only
 * recomputes the upgrade hint. The selected marker is then set from the player's current skill.
 * Awake must run before Init, because it fills StarTF_1_4.
 */
using UnityEngine;
using FrameWork;

public class UIRageSingleSkill : MonoBehaviour
{
    [NguiBufField(0)]
    Transform m_plag;
    [NguiBufField(1)]
    UILabel m_skillName;
    [NguiBufField(2)]
    UISprite m_icon;
    [NguiBufField(3)]
    Transform m_stars;
    /// <summary>
    /// StarTF_1_4 holds the children of m_stars' first child, one per star for levels below 5.
    /// starTf_5 is the second child, shown alone from level 5 up.
    /// </summary>
    Transform[] StarTF_1_4;
    Transform starTf_5;
    [NguiBufField(5)]
    UILabel m_lockLabel;
    [NguiBufField(6)]
    TweenPosition m_upStar;
    [NguiBufField(7)]
    UIBetterToggle m_Sprite;
    [NguiBufField(8)]
    Transform m_Slect;

    /// <summary>
    /// With these defaults, a click before Init sends KUANG_NU_FEI_DAN at level 1.
    /// </summary>
    private EN_RAGESKILL_TYPE m_type = EN_RAGESKILL_TYPE.KUANG_NU_FEI_DAN;
    private int m_level = 1;
    private float m_energy;
    private bool m_unLock;
    private SinglRageSkill m_SelfSkill;
    /// <summary>
    /// Set from RageSkillMgr in Init; FreshSkill reads it, so a refresh needs Init to have run
    /// first.
    /// </summary>
    private SinglRageSkill m_CurSkill;
    private bool m_ShowOff;
    private int m_UnLockLevel;
    private bool m_isGuide;

	void Awake () {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        StarTF_1_4 = new Transform[m_stars.GetChild(0).childCount];
        for (int i = 0; i < m_stars.GetChild(0).childCount; i++)
        {
            StarTF_1_4[i] = m_stars.GetChild(0).GetChild(i);
            Utils.SetActive(StarTF_1_4[i], false);
        }

        starTf_5 = m_stars.GetChild(1);
        Utils.SetActive(starTf_5, false);

        Utils.OnClick(m_Sprite.transform, GetSkillMsg, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.Register(UIGameMsgType.UINotify_Refresh_RageSkill, this, FreshSkill);
    }

    void FreshSkill(object obj)
    {
        // A null payload leaves skill null, which also hides the selected marker below.
        SinglRageSkill skill = obj == null ? null : (SinglRageSkill)obj;
        if (skill != null && skill.type == m_type)
            Init(skill.type, skill.level, skill.energy, skill.unLock, false, skill.isSkipGuide);
        else if (m_CurSkill.unLock )
        {
            // For example, a type valued 2000 at level 3 reads key 2003.
            RageSkillTemplate temp = TemplateMgr <RageSkillTemplateMgr,RageSkillTemplate>.Dic[(int)m_type + m_CurSkill.level];
            // The hint shows only while an upgrade item is available and the level is below the
            // template's MaxLevel.
            Utils.SetActive(m_upStar.transform, Singleton<RageSkillMgr>.Instance().CheckUpGradeItem(m_type, m_CurSkill.level) && m_CurSkill.level!= temp.MaxLevel);
        }

        Utils.SetActive(m_plag, skill != null && Singleton<GameMgr>.Instance().Self.CurRageSkill != null && Singleton<GameMgr>.Instance().Self.CurRageSkill.type == m_type);
    }

    public void Init(EN_RAGESKILL_TYPE type = EN_RAGESKILL_TYPE.KUANG_NU_FEI_DAN, int level = 1, float energy = 0f, bool unLock= false, bool isFirstGuide = false,bool isSkipGuide = false)
    {
        // The hint and its tween are cleared first, so an old hint does not stay when the check
        // below fails.
        Utils.SetActive(m_upStar, false);
        m_upStar.enabled = false;

        RageSkillTemplate selfTemp = TemplateMgr<RageSkillTemplateMgr, RageSkillTemplate>.Dic[(int)type + level];
        m_CurSkill = Singleton<RageSkillMgr>.Instance().Get(type);
        if (selfTemp != null)
        {
            m_skillName.text = selfTemp.Name;
            m_icon.spriteName = selfTemp.SkillIcon;
            if (!unLock)
            {
                Utils.SetActive(m_lockLabel, true);
                m_icon.color = FrameWork.Define.Gray;
            }
            else
            {
                Utils.SetActive(m_lockLabel, false);
                m_icon.color = Color.white;

                if (Singleton<RageSkillMgr>.Instance().CheckUpGradeItem(type, level) && level != selfTemp.MaxLevel)
                {
                    Utils.SetActive(m_upStar, true);
                    m_upStar.Replay();
                }
            }

            //星级
            if (level < 5)
            {
                // For level 3, indexes 0 to 2 are shown; the first group needs at least four
                // children to cover levels up to 4.
                for (int i = 0; i < level; i++)
                {
                    Utils.SetActive(StarTF_1_4[i], true);
                }

                Utils.SetActive(m_stars.GetChild(0), true);
            }
            else
            {
                // From level 5 up, the whole first group is hidden and only starTf_5 shows.
                Utils.SetActive(m_stars.GetChild(0), false);
                Utils.SetActive(starTf_5, true);
            }

            // m_SelfSkill is refreshed only when the template was found.
            m_SelfSkill = Singleton<GameMgr>.Instance().Self.CurRageSkill;

            m_UnLockLevel = selfTemp.UnlockLevel;

        }

        // These are stored even without a template, so GetSkillMsg always sends the latest
        // arguments.
        m_type = type;
        m_level = level;
        m_energy = energy;
        m_unLock = unLock;
        m_isGuide = isFirstGuide;

        Utils.SetActive(m_plag, false);

        //是否显示选择中
        if (m_SelfSkill != null && m_SelfSkill.type == type)
        {
            // The selected marker is hidden during the first guide. The entry that matches the
            // current skill pushes its details to the parent at once.
            Utils.SetActive(m_plag, !isFirstGuide);
            if (!isSkipGuide)
            m_Sprite.state = EN_BETTER_TOGGLE_STATE.SELECT;
            GetSkillMsg(null);
        }
        else if (m_SelfSkill == null && type == EN_RAGESKILL_TYPE.KUANG_NU_FEI_DAN)
        {
            // With no current skill, KUANG_NU_FEI_DAN is the default selection.
            m_Sprite.state = EN_BETTER_TOGGLE_STATE.SELECT;
        }
        else
            m_Sprite.state = EN_BETTER_TOGGLE_STATE.UNSELECT;

        // isSkipGuide overrides every branch above and forces SELECT.
        if (isSkipGuide)
            m_Sprite.state = EN_BETTER_TOGGLE_STATE.SELECT;
    }

    private void GetSkillMsg(object obj)
    {
        // A UIRageSkill must exist among the parents, since its ShowSkillMsg is called on the
        // search result.
        NGUITools.FindInParents<UIRageSkill>(gameObject).ShowSkillMsg(m_type, m_level, m_energy, m_unLock, m_isGuide);
    }
}
