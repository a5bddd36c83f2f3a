/*
 * Drives the rage-skill popup: it lists the player's rage skills in a pooled grid and shows the
 * selected skill's stars, stats, upgrade cost and install, equipped or locked button. Init builds
 * the list, and Init or the UINotify_Refresh_RageSkill message refreshes the detail pane through
 * ShowSkillMsg, which also caches the template that the Install and UpStar handlers later act on.
 * When Init receives a skill type, the view runs a three-step hint overlay advanced by taps.
 * RageGuideMgr keys, checked per player uid, make sure the upgrade hint and the in-game rage guide
 * opened on close are each shown only once per player.
 */
using FrameWork;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRageSkill : UIPopView
{
    /// <summary>
    /// Pooled grid entries are keyed by the skill type's name, so a type can be looked up again by
    /// that same string after creation.
    /// </summary>
    Utils.SimplePool<UIRageSingleSkill> m_pool_RageSingleSkill;

    [NguiBuf(0)]
    UILabel m_firstTitle;

    [NguiBuf(1)]
    UIGrid m_skillShowGrid;

    [NguiBuf(2)]
    UILabel m_skillName;

    [NguiBuf(3)]
    Transform m_Stars;

    [NguiBuf(4)]
    UISprite m_MaterialIcon;

    [NguiBuf(5)]
    UISlider m_slider;

    [NguiBuf(6)]
    UISprite m_UpButton;

    [NguiBuf(7)]
    UILabel m_PropLabel;

    [NguiBuf(8)]
    UILabel m_EnergyLabel;

    [NguiBuf(9)]
    Transform m_Buttons;

    [NguiBuf(10)]
    Transform m_Button1;

    [NguiBuf(11)]
    Transform m_Button2;

    [NguiBuf(12)]
    UILabel m_Button3;

    [NguiBuf(13)]
    UILabel m_SkillDes;

    [NguiBuf(14)]
    Transform m_BackButton;

    [NguiBuf(15)]
    Transform m_RageSingleSkill;

    [NguiBuf(16)]
    UILabel m_SliderLabel;

    [NguiBuf(17)]
    UILabel m_upLabel;

    [NguiBuf(18)]
    UISprite m_SkillIcon;

    [NguiBuf(19)]
    UILabel m_RangeLabel;

    [NguiBuf(20)]
    UILabel m_LastTimeLabel;

    [NguiBuf(21)]
    Transform m_Effect;

    [NguiBuf(22)]
    Transform m_desButton;

    [NguiBuf(23)]
    Transform m_DesView;

    [NguiBuf(24)]
    Transform m_DesViewCancel;

    [NguiBuf(25)]
    UILabel m_DesLabel;

    [NguiBuf(26)]
    Transform m_Guide;

    [NguiBuf(27)]
    Transform m_GuideHint1;

    [NguiBuf(28)]
    Transform m_GuideHint2;

    [NguiBuf(29)]
    Transform m_GuideHint3;

    [NguiBuf(30)]
    Transform m_GuideBox;

    [NguiBuf(31)]
    Transform m_UpStarGuide;

    //控制星星
    Transform[] m_starsTF;

    //选中技能
    RageSkillTemplate m_rageSkill;

    //技能类型
    EN_RAGESKILL_TYPE m_type;

    //技能等级
    int m_level;

    //技能聚集能量值
    int m_energy;

    //当前技能
    SinglRageSkill m_SelfSkill;

    //是否新手引导
    bool m_isGuide;

    //强化特效
    List<ParticleSystem> EffectList = new List<ParticleSystem>();

    //引导页面码
    int GuideIndex = 1;

    /// <summary>
    /// Time of the last guide step, used by PlayGuide to ignore taps that come less than 0.5
    /// seconds apart.
    /// </summary>
    float GuideLastTime = 0;

    /// <summary>
    /// Item template id of the current upgrade material, read by ShowTips; it is set only for
    /// skills below max level, so at max level it keeps its previous value.
    /// </summary>
    int m_itemId;

    void Awake()
    {
        // Must run first, because every NguiBuf-tagged field used below is never assigned anywhere
        // else in this class.
        NguiBuf.Instance.DeSerilize(this, this.gameObject);
        //初始化技能对象池
        m_pool_RageSingleSkill = new Utils.SimplePool<UIRageSingleSkill>(m_RageSingleSkill);
        //初始化星星
        m_starsTF = new Transform[m_Stars.GetChild(0).childCount];
        // The star array is sized from the children of m_Stars' first child, and ShowSkillMsg
        // lights its first level entries.
        for (int i = 0; i < m_Stars.GetChild(0).childCount; i++)
        {
            m_starsTF[i] = m_Stars.GetChild(0).GetChild(i);
            Utils.SetActive(m_starsTF[i], false);
        }
        UIListener();
        // Other code, including PlayGuide's last step, refreshes the detail pane by sending this
        // message rather than calling ShowSkillMsg directly.
        Utils.Register(UIGameMsgType.UINotify_Refresh_RageSkill, this, FreshSkill);
        Utils.SetActive(m_Guide, false);
        Utils.SetActive(m_UpStarGuide, false);
    }

    public void Init(object obj)
    {
        // A non-null argument both turns on guide mode and is cast to the skill type whose grid
        // entry the first hint points at.
        m_isGuide = obj != null;
        Utils.SetActive(m_Effect, false);
        CreatSkill();
        if (m_isGuide)
        {
            Guide((EN_RAGESKILL_TYPE)obj);
        }
    }

    void UIListener()
    {
        Utils.OnClick(m_UpButton.transform, UpStar);
        Utils.OnClick(m_Button1, Install);
        Utils.OnClick(m_BackButton, OnBackEvent);
        Utils.OnClick(m_desButton, DesView);
        Utils.OnClick(m_DesViewCancel, go => Utils.SetActive(m_DesView, false));
        Utils.OnClick(m_GuideBox, go => PlayGuide(GuideIndex));
        // Press shows the material's item popup and release destroys it, so the tooltip stays only
        // while the icon is held.
        UIEventListener.Get(m_MaterialIcon.gameObject).onPress = ShowTips;
    }

    void ShowTips(GameObject go, bool b)
    {
        if (b)
        {
            // The popup opens only for ids present in the item template table; release still
            // destroys the popup either way.
            if (TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(m_itemId))
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIITEMPOP).GetComponent<UIItemPop>().Set(m_itemId);
            }
        }
        else
        {
            MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIITEMPOP);
        }
    }

    void FreshSkill(object obj)
    {
        // A null payload, such as a player with no equipped rage skill sent from PlayGuide, leaves
        // the pane unchanged.
        SinglRageSkill s = obj == null ? null : (SinglRageSkill)obj;
        if (s != null)
        {
            ShowSkillMsg(s.type, s.level, s.energy, s.unLock);
        }
    }

    //安装狂暴技
    void Install(GameObject go)
    {
        if (m_rageSkill != null)
        {
            // Uses the type and level of the skill last shown by ShowSkillMsg, not a grid
            // selection read at click time.
            Singleton<RageSkillMgr>.Instance().ChangeSkill(m_rageSkill.Type, m_rageSkill.level, null);
        }
    }

    //升级
    void UpStar(GameObject go)
    {
        if (m_rageSkill != null)
        {
            // The callback runs only when RageSkillMgr invokes it; it plays every particle system
            // under m_Effect, opens the forge popup for the cached template and hides the upgrade
            // hint if it is visible.
            Singleton<RageSkillMgr>.Instance().UpgradeSkill(m_rageSkill.Type, m_rageSkill.level, (() =>
            {
                Utils.SetActive(m_Effect, true);
                EffectList = Utils.GetAllComponents<ParticleSystem>(m_Effect);
                EffectList.ForEach(e => e.Play());
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.FORGEPOP).GetComponent<ForgePopView>().InitRageView(m_rageSkill, null);
                if (m_UpStarGuide.gameObject.activeInHierarchy)
                {
                    Utils.SetActive(m_UpStarGuide, false);
                }
            }));
        }
        else
        {
            // With no cached template there is nothing to upgrade, so a localized notice pops up
            // instead.
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_RAGESKILL_016");
        }
    }

    //技能说明
    void DesView(GameObject go)
    {
        Utils.SetActive(m_DesView, true);
        m_DesLabel.text = Localization.Get("Skill_Rankexplain_Content001");
        // Resets the scroll view so each opening of the explanation starts at the top.
        m_DesLabel.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    //创建技能
    void CreatSkill()
    {
        // With no arguments this shows the default skill type at level 1 as locked, so the pane
        // has content before any entry is chosen.
        ShowSkillMsg();
        foreach (var item in Singleton<RageSkillMgr>.Instance().rageSkills)
        {
            SinglRageSkill s = Singleton<RageSkillMgr>.Instance().Get(item);
            if (s != null)
            {
                // The first pass only creates entries; each is initialized in the second pass,
                // after the grid is laid out and the toggle group refreshed.
                m_pool_RageSingleSkill.Create(s.type.ToString(), m_skillShowGrid.transform, new Vector3(0, 0, 0), s.type.ToString());
            }
        }
        m_skillShowGrid.Reposition();
        m_skillShowGrid.GetComponent<UIBetterToggleGroup>().RefreshToggle();

        foreach (var item in Singleton<RageSkillMgr>.Instance().rageSkills)
        {
            SinglRageSkill s = Singleton<RageSkillMgr>.Instance().Get(item);
            if (s != null)
            {
                // Looks the entry up by the same type-name key used when creating it; m_isGuide is
                // passed on to each entry.
                m_pool_RageSingleSkill[s.type.ToString()].Init(s.type, s.level, s.energy, s.unLock, m_isGuide);
            }
        }
    }

    //刷新技能
    public void ShowSkillMsg(EN_RAGESKILL_TYPE type = EN_RAGESKILL_TYPE.KUANG_NU_FEI_DAN, int level = 1, float energy = 0, bool unLock = false, bool isFirstGuide = false)
    {
        // The template key is the enum value plus the level, so a type value of 100 at level 3
        // reads key 103.
        m_rageSkill = TemplateMgr<RageSkillTemplateMgr, RageSkillTemplate>.Dic[(int)type + level];
        if (m_rageSkill != null)
        {
            m_skillName.text = m_rageSkill.Name;
            for (int i = 0; i < m_Stars.GetChild(0).childCount; i++)
            {
                Utils.SetActive(m_starsTF[i], false);
            }
            // Clears every star first so lowering the level leaves no stale stars, then lights one
            // per level.
            for (int i = 0; i < level; i++)
            {
                Utils.SetActive(m_starsTF[i], true);
            }
            m_SkillIcon.spriteName = m_rageSkill.SkillIcon;
            if (level != m_rageSkill.MaxLevel)
            {
                int num;
                // The amount owned comes from the player's money, the diamond balance or the bag
                // count, depending on which consume item id the template names.
                if (m_rageSkill.UpGradeConsume.ItemTemplateId == Utils.TryParseInt(1001))
                {
                    num = (int)Singleton<GameMgr>.Instance().Self.Money;
                }
                else if (m_rageSkill.UpGradeConsume.ItemTemplateId == Utils.TryParseInt(2001))
                {
                    num = (int)Singleton<GameMgr>.Instance().Self.Diamond;
                }
                else
                {
                    num = Singleton<Bag>.Instance().GetItemNum(m_rageSkill.UpGradeConsume.ItemTemplateId);
                }
                // Progress toward the upgrade: owning 30 of 120 gives a slider value of 0.25 and
                // the label "30/120".
                m_slider.value = (float)num / (float)m_rageSkill.UpGradeConsume.Num;
                m_SliderLabel.text = string.Format("{0}/{1}", num, m_rageSkill.UpGradeConsume.Num);
                m_itemId = m_rageSkill.UpGradeConsume.ItemTemplateId;
                m_upLabel.text = "TEXT_RAGESKILL_008";
                Utils.SetActive(m_MaterialIcon, true);
                m_MaterialIcon.SetIcon(m_rageSkill.UpGradeConsume, 60);
                // Not enough material grays the button and label; enough turns them active and may
                // show the one-time upgrade hint.
                if (num < m_rageSkill.UpGradeConsume.Num)
                {
                    m_upLabel.color = Define.Gray;
                    m_UpButton.color = Define.Gray;
                }
                else
                {
                    m_upLabel.color = new Color32(1, 99, 30, 255);
                    m_UpButton.color = Color.white;
                    UpstarGuide();
                }
            }
            else
            {
                // At max level the material icon is hidden and the bar shown full, with the
                // max-level text on both labels.
                Utils.SetActive(m_MaterialIcon, false);
                m_slider.value = 1;
                m_SliderLabel.text = "TEXT_RAGESKILL_017";
                m_upLabel.text = "TEXT_RAGESKILL_017";
            }
            m_PropLabel.text = m_rageSkill.SkillParam.TryParsePerCent();
            // The percentage row is hidden when the skill parameter is zero.
            Utils.SetActive(m_PropLabel.transform.parent, m_rageSkill.SkillParam != 0);
            m_EnergyLabel.text = m_rageSkill.Energy.ToString();
            m_RangeLabel.text = m_rageSkill.BulletRange.ToString();
            m_LastTimeLabel.text = m_rageSkill.SkillLastTime.ToString();
            m_SkillDes.text = m_rageSkill.SkillDes;

            //判断是否装备
            m_SelfSkill = Singleton<GameMgr>.Instance().Self.CurRageSkill;
            if (unLock)
            {
                Utils.SetActive(m_Buttons, true);
                // Shows the equipped-state button only when this type is the one currently
                // equipped and the view isn't in first-guide mode; otherwise the install button is
                // shown.
                if (m_SelfSkill != null && m_SelfSkill.type == type && !isFirstGuide)
                {
                    ShowButton(m_Button2);
                }
                else
                {
                    ShowButton(m_Button1);
                }
            }
            else
            {
                Utils.SetActive(m_Buttons, false);
                ShowButton(m_Button3.transform);
                // Locked skills hide the button group and show the unlock-level text, formatted
                // from a localized pattern.
                m_Button3.text = string.Format(Localization.Get("TEXT_RAGESKILL_009"), m_rageSkill.UnlockLevel);
            }
        }
    }

    void ShowButton(Transform button)
    {
        // Hides all three buttons first so only the requested one stays visible.
        Utils.SetActive(m_Button1, false);
        Utils.SetActive(m_Button2, false);
        Utils.SetActive(m_Button3, false);
        Utils.SetActive(button, true);
    }

    protected override void OnBackEvent(object obj)
    {
        // In guide mode, closing this popup also tries to start the in-game rage guide before the
        // base close runs.
        if (m_isGuide) PlayRageGuide();
        base.OnBackEvent(obj);
    }

    void PlayRageGuide()
    {
        // The guide starts only in a regular room while playing and with a rage skill equipped;
        // the check against a per-uid key keeps it to one showing per player.
        if (Singleton<GameMgr>.Instance().IsInRegularRooms && Singleton<GameMgr>.Instance().IsPlaying&&Singleton<GameMgr>.Instance().Self.CurRageSkill!=null)
        {
            string rageGuide_scenes = "rageGuide_scenes";
            int uid = Singleton<GameMgr>.Instance().Self.Uid;
            int chairId = Singleton<GameMgr>.Instance().Self.ChairId;
            if (!Singleton<RageGuideMgr>.Instance().CheckAcount(rageGuide_scenes, uid))
            {
                Utils.Notify(UIGameMsgType.UINotify_Close_Forge_View, true);
                // Sends the player's gun position by chair id, a times count of 2 and this panel's
                // depth to the guide view, then records the guide as seen.
                Vector3 pos = Singleton<GameMgr>.Instance().UIPlayerList[chairId].Gunscript.transform.position;
                SimpleJson.JsonObject jsObjataX = new SimpleJson.JsonObject();
                jsObjataX["times"] = 2;
                jsObjataX["x"] = pos.x;
                jsObjataX["y"] = pos.y;
                jsObjataX["z"] = pos.z;
                jsObjataX["depth"] = NGUITools.FindInParents<UIPanel>(transform).depth;
                Utils.Notify(UIGameMsgType.UINotify_Open_RageGuide, jsObjataX);
                Singleton<RageGuideMgr>.Instance().SetGuideData(rageGuide_scenes, uid);
            }
        }
    }

    void Guide(EN_RAGESKILL_TYPE type)
    {
        // The guide's parent may be inactive, so it is turned on first or the overlay would stay
        // hidden.
        if (!m_Guide.parent.gameObject.activeInHierarchy)
        {
            Utils.SetActive(m_Guide.parent, true);
        }
        Utils.SetActive(m_Guide, true);
        Transform t = m_skillShowGrid.transform.Find(type.ToString());
        if (t != null)
        {
            // Puts the first hint 10 units above the grid entry named after the skill type; if no
            // entry has that name, the hint keeps its previous position.
            m_GuideHint1.localPosition = new Vector3(0, 10, 0) + t.localPosition;
        }
        Utils.SetActive(m_GuideHint1, true);
        Utils.SetActive(m_GuideHint2, false);
        Utils.SetActive(m_GuideHint3, false);
        // Starts the debounce clock so the tap that opened the guide can't skip the first hint.
        GuideLastTime = Time.time;
    }


    void PlayGuide(int index)
    {
        // Taps within 0.5 seconds of the last step are dropped so one tap can't advance two steps.
        if (Time.time - GuideLastTime < 0.5f)
        {
            return;
        }
        GuideLastTime = Time.time;
        switch (index)
        {
            case 1:
                Utils.SetActive(m_GuideHint1, false);
                Utils.SetActive(m_GuideHint2, true);
                Utils.SetActive(m_GuideHint3, false);
                GuideIndex++;
                break;
            case 2:
                Utils.SetActive(m_GuideHint1, false);
                Utils.SetActive(m_GuideHint2, false);
                Utils.SetActive(m_GuideHint3, true);
                GuideIndex++;
                break;
            // The last step closes the overlay, resets to step 1 and sends the equipped skill
            // through the refresh message so the pane shows it.
            case 3:
                Utils.SetActive(m_Guide, false);
                GuideIndex = 1;
                Utils.Notify(UIGameMsgType.UINotify_Refresh_RageSkill, Singleton<GameMgr>.Instance().Self.CurRageSkill);
                break;
        }
    }

    void UpstarGuide()
    {
        string key = string.Empty;
        key = "rageGuideUpStar_UI";
        // Shown once per uid: the key is recorded as soon as the hint appears, and UpStar hides it
        // after a successful upgrade.
        if (!Singleton<RageGuideMgr>.Instance().CheckAcount(key, Singleton<GameMgr>.Instance().Self.Uid))
        {
            Utils.SetActive(m_UpStarGuide, true);
            Singleton<RageGuideMgr>.Instance().SetGuideData(key, Singleton<GameMgr>.Instance().Self.Uid);
        }
    }
}
