/*
 * Fills two rows of two GrowItem slots each. One row holds equipment level awards and the other
 * holds skill forge awards. For each slot it picks an award template and a claim state by
 * comparing the equipment's progress with the last award it collected. Awake caches the grids,
 * builds the slot lists through InitData, appends the two Max markers afterwards and registers
 * RefreshData for four equipment notifications. InitForgeAwardView stores the equipment, so each
 * later notification redraws that same one. When a row has no further template, its second slot is
 * hidden and that row's Max marker is shown in its place.
 */
using System.Collections.Generic;
using FrameWork;
using UnityEngine;

public class ForgeAward : MonoBehaviour
{
    private Transform mLevelGrid;
    private Transform mForgeGrid;
    private Transform mPref;
    /// <summary>
    /// Last equipment passed to InitForgeAwardView. RefreshData redraws this one, so it relies on
    /// InitForgeAwardView having run at least once.
    /// </summary>
    private Equipment mCureQuipment;
    private List<GrowItem> mLevelAwardList = new List<GrowItem>();
    private List<GrowItem> mForgeAwardList = new List<GrowItem>();
    /// <summary>
    /// Index 0 is the level row's Max marker and index 1 is the forge row's; InitForgeAwardView
    /// depends on this order.
    /// </summary>
    private List<Transform> mMaxT = new List<Transform>() ;

    void Awake()
    {
        mLevelGrid = transform.Find("AwardContent/LevelAward/levelAwardGrid");
        mForgeGrid = transform.Find("AwardContent/SkillForgeAward/ForgeAwardGrid");
        mPref = transform.Find("AwardContent/GO/GrowItem");
        InitData();
        Utils.Register(UIGameMsgType.UINotify_Equipment_Award_LevelUp, this, RefreshData);
        Utils.Register(UIGameMsgType.UINotify_Equipment_Award_SkillUp, this, RefreshData);
        Utils.Register(UIGameMsgType.UINotify_Equipment_Level_Change, this, RefreshData);
        Utils.Register(UIGameMsgType.UINotify_Equipment_Skill_LevelUp, this, RefreshData);
        // Must come after InitData, which clears mMaxT; adding the markers earlier would leave the
        // list empty when InitForgeAwardView indexes it.
        mMaxT.Add(transform.Find("AwardContent/LevelAward/levelAwardGrid/Max"));
        mMaxT.Add(transform.Find("AwardContent/SkillForgeAward/ForgeAwardGrid/Max"));
    }

    private void RefreshData(object obj)
    {
        InitForgeAwardView(mCureQuipment);
    }

    void InitData()
    {
        mMaxT.Clear();
        mLevelAwardList.Clear();
        mForgeAwardList.Clear();
        // Children are collected in sibling order. InitForgeAwardView reads indexes 0 and 1, so
        // each grid needs at least two children at the front carrying GrowItem.
        Utils.ForEach(mLevelGrid.childCount, p => mLevelAwardList.Add(mLevelGrid.GetChild(p).GetComponent<GrowItem>()));
        Utils.ForEach(mForgeGrid.childCount, p => mForgeAwardList.Add(mForgeGrid.GetChild(p).GetComponent<GrowItem>()));
    }

    public void InitForgeAwardView(Equipment eq)
    {
        mCureQuipment = eq;
        GunAttitudeTemplate template = null;
        // Each pass fills slot i of both rows. Both slots are made visible and marker i is hidden
        // first, so a Max marker shown at i == 1 is not hidden again later in the same redraw.
        for (int i = 0; i < 2; i++)
        {
            Utils.SetActive(mLevelAwardList[i], true);
            Utils.SetActive(mForgeAwardList[i], true);
            mMaxT[i].gameObject.SetActive(false);
            if (eq.EquipmentState == EquipmentState.NotHave)
            {
                // Level template keys are built by string concatenation, not addition. For gun ID
                // 12 and award level 3, slot 0 looks up "12"+"5" = 125 and slot 1 looks up 126,
                // both shown as not reached.
                template = GunAttitudeTemplateMgr.Dic[Utils.TryParseInt(eq.GunTemplate.ID.ToString() + (eq.EquipmentGetAwardLevel + 2 + i).ToString())];
                if (template != null)
                {
                    mLevelAwardList[i].InitItem(i == 0, template.Awards[0], eq, AWARDTYPE.EQUIPMENTLEVEL, GrowBtnSatues.NOT_ATTAIN);
                }
            }
            else if (eq.EquipmentLevel == eq.EquipmentGetAwardLevel)
            {
                // Level equals the last claimed award level. A missing template for the following
                // level means the row has ended: slot 0 shows the current level as claimed, and
                // slot 1 gives way to the Max marker.
                if (GunAttitudeTemplateMgr.Dic[Utils.TryParseInt(eq.GunTemplate.ID.ToString() + (eq.EquipmentGetAwardLevel + 1).ToString())] == null)
                {
                    if (i == 0)
                    {
                        template = GunAttitudeTemplateMgr.Dic[Utils.TryParseInt(eq.GunTemplate.ID.ToString() + eq.EquipmentGetAwardLevel.ToString())];
                        if (template != null)
                        {
                            mLevelAwardList[i].InitItem(i == 0, template.Awards[0], eq, AWARDTYPE.EQUIPMENTLEVEL, GrowBtnSatues.HAS_GET);
                        }
                    }
                    else
                    {
                        mMaxT[0].gameObject.SetActive(true);
                        Utils.SetActive(mLevelAwardList[i], false);
                    }

                }
                else if (eq.EquipmentLevel == 1)
                {
                    // At level 1 the slots preview award+1 and award+2 as not reached.
                    template = GunAttitudeTemplateMgr.Dic[Utils.TryParseInt(eq.GunTemplate.ID.ToString() + (eq.EquipmentGetAwardLevel + 1 + i).ToString())];
                    if (template != null)
                    {
                        mLevelAwardList[i].InitItem(i == 0, template.Awards[0], eq, AWARDTYPE.EQUIPMENTLEVEL, GrowBtnSatues.NOT_ATTAIN);
                    }
                }
                else
                {
                    // Above level 1, slot 0 shows the claimed award level and slot 1 shows the
                    // next one, both marked HAS_GET.
                    template = GunAttitudeTemplateMgr.Dic[Utils.TryParseInt(eq.GunTemplate.ID.ToString() + (eq.EquipmentGetAwardLevel + i).ToString())];
                    if (template != null)
                    {
                        mLevelAwardList[i].InitItem(i == 0, template.Awards[0], eq, AWARDTYPE.EQUIPMENTLEVEL, GrowBtnSatues.HAS_GET);
                    }
                }
            }
            else if (eq.EquipmentLevel > eq.EquipmentGetAwardLevel)
            {
                // Level is past the last claimed award. With award level 4, slot 0 shows level 5
                // as claimed and slot 1 shows level 6 as claimable; a missing level-6 template
                // turns slot 1 into the Max marker.
                template = GunAttitudeTemplateMgr.Dic[Utils.TryParseInt(eq.GunTemplate.ID.ToString() + (eq.EquipmentGetAwardLevel + 1 + i).ToString())];
                if (template != null)
                {
                    mLevelAwardList[i].InitItem(i == 0, template.Awards[0], eq, AWARDTYPE.EQUIPMENTLEVEL, i == 0 ? GrowBtnSatues.HAS_GET : GrowBtnSatues.CAN_GET);
                }
                if (template == null && i == 1)
                {
                    mMaxT[0].gameObject.SetActive(true);
                    Utils.SetActive(mLevelAwardList[i], false);
                }
            }
            else
            {
                Debuger.Log("@error");
            }

            SkillTemplate forgeTemplate = null;
            // The forge row adds to integer skill template IDs, treating IDs one apart as
            // neighbouring entries. This branch handles unowned equipment whose entry before
            // SkillGetAwardID is missing, and it previews the two entries after the current skill
            // level.
            if (SkillTemplateMgr.Dic[eq.SkillGetAwardID- 1] == null && eq.EquipmentState == EquipmentState.NotHave)
            {
                forgeTemplate = SkillTemplateMgr.Dic[eq.SKill.ID + (SkillTemplateMgr.Dic[eq.SKill.ID].level + 1 + i)];
                if (forgeTemplate != null)
                {
                    mForgeAwardList[i].InitItem(i == 0, forgeTemplate.Awards[0], eq, AWARDTYPE.FORGELEVEL, GrowBtnSatues.NOT_ATTAIN);
                }
            }
            else if (SkillTemplateMgr.Dic[eq.SkillGetAwardID].level == eq.SKill.level)
            {
                // As in the level row, a missing next entry ends the row: slot 0 shows the claimed
                // entry and slot 1 becomes the forge Max marker.
                if (SkillTemplateMgr.Dic[eq.SkillGetAwardID + 1] == null)
                {
                    if (i == 0)
                    {
                        forgeTemplate = SkillTemplateMgr.Dic[eq.SkillGetAwardID];
                        if (forgeTemplate != null)
                        {
                            mForgeAwardList[i].InitItem(i == 0, forgeTemplate.Awards[0], eq, AWARDTYPE.FORGELEVEL, GrowBtnSatues.HAS_GET);
                        }
                    }
                    else
                    {
                        mMaxT[1].gameObject.SetActive(true);
                        Utils.SetActive(mForgeAwardList[i], false);
                    }
                }
                else if (eq.SKill.minlevel == eq.SKill.level)
                {
                    forgeTemplate = SkillTemplateMgr.Dic[eq.SkillGetAwardID + 1 + i];
                    if (forgeTemplate != null)
                    {
                        mForgeAwardList[i].InitItem(i == 0, forgeTemplate.Awards[0], eq, AWARDTYPE.FORGELEVEL, GrowBtnSatues.NOT_ATTAIN);
                    }
                }
                else
                {
                    forgeTemplate = SkillTemplateMgr.Dic[eq.SkillGetAwardID + i];
                    if (forgeTemplate != null)
                    {
                        mForgeAwardList[i].InitItem(i == 0, forgeTemplate.Awards[0], eq, AWARDTYPE.FORGELEVEL, GrowBtnSatues.HAS_GET);
                    }
                }
            }
            else if (eq.SKill.level > SkillTemplateMgr.Dic[eq.SkillGetAwardID].level)
            {
                // Skill is above the claimed entry's level: slot 0 shows the next entry as claimed
                // and slot 1 the one after as claimable, or the Max marker if that entry is
                // missing.
                forgeTemplate = SkillTemplateMgr.Dic[eq.SkillGetAwardID + 1 + i];
                if (forgeTemplate != null)
                {
                    mForgeAwardList[i].InitItem(i == 0, forgeTemplate.Awards[0], eq, AWARDTYPE.FORGELEVEL, i == 0 ? GrowBtnSatues.HAS_GET : GrowBtnSatues.CAN_GET);
                }
                if (forgeTemplate == null && i == 1)
                {
                    mMaxT[1].gameObject.SetActive(true);
                    Utils.SetActive(mForgeAwardList[i], false);
                }
            }
            else
            {
                Debuger.Log("@error");
            }
        }
    }
}
