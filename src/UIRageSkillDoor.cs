/*
 * Entry widget for the player's current rage skill. It shows the skill name, icon, one star per
 * level and a new marker, or an unequipped state, and clicking it opens the rage skill view. It
 * redraws on enable and whenever a refresh notification arrives.
 */
using FrameWork;
using UnityEngine;

public class UIRageSkillDoor : MonoBehaviour
{
    [NguiBuf(0)]
    UILabel m_SkillName;

    [NguiBuf(1)]
    Transform m_Button;

    [NguiBuf(2)]
    UISprite m_icon;

    [NguiBuf(3)]
    Transform m_Stars;

    [NguiBuf(4)]
    Transform m_new;

    [NguiBuf(5)]
    Transform m_UnEquipIcon;

    //控制星星
    Transform[] m_starsTF;

    void Awake()
    {
        // Fills the NguiBuf-tagged fields from this object's hierarchy; the star caching below
        // needs m_Stars to be set.
        NguiBuf.Instance.DeSerilize(this, this.gameObject);
        // Stars are cached from the first child of m_Stars so that InitSkill can toggle them by
        // level index.
        m_starsTF = new Transform[m_Stars.GetChild(0).childCount];
        for (int i = 0; i < m_Stars.GetChild(0).childCount; i++)
        {
            m_starsTF[i] = m_Stars.GetChild(0).GetChild(i);
        }
        Utils.OnClick(m_Button, go => Utils.Notify(UIGameMsgType.UINotify_Open_RageSkill_View, null));
        Utils.Register(UIGameMsgType.UINotify_Refresh_RageSkill, this, FreshSkill);
    }

    void OnEnable()
    {
        InitSkill();
    }

    void FreshSkill(object obj)
    {
        InitSkill();
    }

    void InitSkill()
    {
        // Every star is hidden first, so a lower level after a refresh leaves no stale stars lit.
        for (int i = 0; i < m_Stars.GetChild(0).childCount; i++)
        {
            Utils.SetActive(m_starsTF[i], false);
        }
        SinglRageSkill s = Singleton<GameMgr>.Instance().Self.CurRageSkill;
        if (s != null)
        {
            // The template key is the type's integer value plus the level; for example, type value
            // 100 at level 3 looks up key 103.
            RageSkillTemplate m_rageSkill = TemplateMgr<RageSkillTemplateMgr, RageSkillTemplate>.Dic[(int)s.type + s.level];
            if (m_rageSkill != null)
            {
                Utils.SetActive(m_icon, true);
                Utils.SetActive(m_new, Singleton<RageSkillMgr>.Instance().CheckUpGradeState());
                Utils.SetActive(m_Stars, true);
                Utils.SetActive(m_UnEquipIcon, false);
                m_SkillName.text = m_rageSkill.Name;
                m_icon.spriteName = m_rageSkill.SkillIcon;
                // Lights stars 0 through level-1, so the level is expected to stay within the
                // cached star count.
                for (int i = 0; i < m_rageSkill.level; i++)
                {
                    Utils.SetActive(m_starsTF[i], true);
                }
            }
        }
        else
        {
            // Unequipped state: fixed label text, with the icon, new marker and stars swapped for
            // the unequipped icon.
            m_SkillName.text = "未装备";
            Utils.SetActive(m_icon, false);
            Utils.SetActive(m_new, false);
            Utils.SetActive(m_Stars, false);
            Utils.SetActive(m_UnEquipIcon, true);
        }

    }
}
