/*
 * Fills and animates one row of the upgrade popup, showing a stat's previous value, the gain and
 * the new total. ForgePopView clones the row prefab and calls InitPopModel for equipment stats or
 * InitRagePopModel for rage skill stats. Both restart the slide-in tween with a delay staggered by
 * index, pick the stat to show from the localization key, and start Play, which flashes a sweep
 * effect once all rows have arrived. Awake must have cached the labels, tween and particle layer
 * before either init method runs.
 */
using FrameWork;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ForgePopModel : MonoBehaviour
{
    UILabel mName;//模型
    UILabel mCurAuttitude;//当前枪械属性
    UILabel mAddNum;//加成
    UILabel mTotalAdd;//总加成

    TweenPosition tp;//变化
    ParticleLayer pl;

    void Awake()
    {
        mName = transform.Find("model").GetComponent<UILabel>();
        mCurAuttitude = transform.Find("model/PriSpeed").GetComponent<UILabel>();
        mAddNum = transform.Find("model/PriSpeedNext").GetComponent<UILabel>();
        mTotalAdd = transform.Find("model/TotalSpped").GetComponent<UILabel>();
        tp = transform.Find("model").GetComponent<TweenPosition>();
        pl = transform.Find("model/VFX_zitisaoguang").GetComponent<ParticleLayer>();
    }
    public void InitPopModel(Equipment eq, string Name, int index, int total, bool otherColor = false)
    {
        // Rows are staggered by 0.15 s each; ForgePopView passes indexes starting at 2, so rows
        // wait 0.3 s, 0.45 s, 0.6 s and so on.
        tp.delay = index * 0.15f;
        tp.Replay();
        mName.text = Localization.Get(Name);
        setAuttitude(Name, eq);

        // The last row has index total + 1, so this wait ends just as its tween does: with total 3
        // and a tween duration of 0.5 s, Play waits 3 × 0.15 + 0.5 + 0.15 = 1.1 s.
        StartCoroutine(Play(total * 0.15f + tp.duration + 0.15f));
    }
    public void InitRagePopModel(RageSkillTemplate rageSkill, string Name, int index, int total, bool otherColor = false)
    {
        Debuger.Log("----InitRagePopModel-------");
        tp.delay = index * 0.15f;
        tp.Replay();
        mName.text = Localization.Get(Name);
        SetRageAuttitude(Name, rageSkill);

        StartCoroutine(Play(total * 0.15f + tp.duration + 0.15f));
    }

    /// <summary>
    /// The sweep effect stays hidden and stopped through the wait, is shown and replayed for 1.5 s,
    /// then is hidden and stopped again.
    /// </summary>
    IEnumerator Play(float time)
    {
        Utils.SetActive(pl, false);
        pl.Stop();
        yield return new WaitForSeconds(time);
        Utils.SetActive(pl, true);
        pl.Replay();
        yield return new WaitForSeconds(1.5f);
        Utils.SetActive(pl, false);
        pl.Stop();
    }
    /// <summary>
    /// 设置枪械属性
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="eq"></param>
    void setAuttitude(string msg, Equipment eq)
    {
        string cur = string.Empty, add = string.Empty, total = string.Empty;
        // Colors are reset first so that only the UID_GUNDESC_5 and UID_GUNDESC_6 rows keep the
        // violet tint set below.
        mName.color = Color.white;
        mCurAuttitude.color = Color.white;
        switch (msg)
        {
            case "UID_GUNDESC_1":
                // Speed is shown as 550 minus speed, so a lower speed shows a higher number: last
                // speed 400 and new speed 380 give cur 150, add 20 and total 170.
                int t = (550 - eq.TheLastLevelAttitude.speed);
                cur = t.ToString();
                add = (550 - eq.Attitude.speed - (550 - eq.TheLastLevelAttitude.speed)).ToString();
                total = (550 - eq.Attitude.speed).ToString();
                break;
            case "UID_GUNDESC_2":
                cur = Utils.TryParsePerCent(eq.TheLastLevelAttitude.expAdd);
                add = Utils.TryParsePerCent(eq.Attitude.expAdd - eq.TheLastLevelAttitude.expAdd);
                total = Utils.TryParsePerCent(eq.Attitude.expAdd);
                break;
            case "UID_GUNDESC_3":
                cur = Utils.TryParsePerCent(eq.TheLastLevelAttitude.critical);
                add = Utils.TryParsePerCent(eq.Attitude.critical - eq.TheLastLevelAttitude.critical);
                total = Utils.TryParsePerCent(eq.Attitude.critical);
                break;
            case "UID_GUNDESC_4":
                cur = Utils.TryParsePerCent(eq.TheLastLevelAttitude.socreAdd);
                add = Utils.TryParsePerCent(eq.Attitude.socreAdd - eq.TheLastLevelAttitude.socreAdd);
                total = Utils.TryParsePerCent(eq.Attitude.socreAdd);
                break;
            case "UID_GUNDESC_5":
                mName.color = new Color(228f / 255, 100f / 255, 1f, 1f);
                mCurAuttitude.color = new Color(228f / 255, 100f / 255, 1f, 1f);
                cur = eq.TheLastLevelAttitude.maxLimitAdd.ToString();
                add = (eq.Attitude.maxLimitAdd - eq.TheLastLevelAttitude.maxLimitAdd).ToString();
                total = eq.Attitude.maxLimitAdd.ToString();
                break;
            case "UID_GUNDESC_6":
                mName.color = new Color(228f / 255, 100f / 255, 1f, 1f);
                mCurAuttitude.color = new Color(228f / 255, 100f / 255, 1f, 1f);
                cur = Utils.TryParsePerCent(eq.TheLastLevelAttitude.dropAdd);
                add = Utils.TryParsePerCent(eq.Attitude.dropAdd - eq.TheLastLevelAttitude.dropAdd);
                total = Utils.TryParsePerCent(eq.Attitude.dropAdd);
                break;
            case "UID_GUNDESC_7":
                // The before value comes from the skill template named by theLastSkillId on the
                // equipped skill's template, not from a field on the equipment.
                int skillId = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[eq.SKill.ID].theLastSkillId;
                cur = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[skillId].skillBet.ToString();
                add = (eq.SKill.skillBet - TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[skillId].skillBet).ToString();
                total = eq.SKill.skillBet.ToString();
                break;
        }
        mCurAuttitude.text = cur;
        mAddNum.text = add;
        mTotalAdd.text = total;
    }

    void SetRageAuttitude(string msg, RageSkillTemplate rageSkill)
    {
        string cur = string.Empty, add = string.Empty, total = string.Empty;
        mName.color = Color.white;
        mCurAuttitude.color = Color.white;
        // The baseline template is read at key (int)Type + level - 1 and serves as the before
        // value, with rageSkill as the after value.
        RageSkillTemplate curRageSkill = TemplateMgr<RageSkillTemplateMgr, RageSkillTemplate>.Dic[((int)rageSkill.Type) + rageSkill.level - 1];
        if (rageSkill != null && curRageSkill != null)
        {
            switch (msg)
            {
                case "UID_RAGEDESC_1":
                    cur = curRageSkill.SkillLastTime.ToString();
                    add = (rageSkill.SkillLastTime - curRageSkill.SkillLastTime).ToString();
                    total = rageSkill.SkillLastTime.ToString();

                    break;
                case "UID_RAGEDESC_2":
                    cur = curRageSkill.Energy.ToString();
                    add = (rageSkill.Energy - curRageSkill.Energy).ToString();
                    total = rageSkill.Energy.ToString();

                    break;
                case "UID_RAGEDESC_3":
                    cur = curRageSkill.BulletRange.ToString();
                    // The difference is computed in decimal, so the printed gain follows decimal
                    // arithmetic rather than the field's own type.
                    add = ((decimal)rageSkill.BulletRange - (decimal) curRageSkill.BulletRange).ToString();
                    total = rageSkill.BulletRange.ToString();

                    break;
                case "UID_RAGEDESC_4":
                    cur = Utils.TryParsePerCent(curRageSkill.SkillParam);
                    add = Utils.TryParsePerCent(rageSkill.SkillParam - curRageSkill.SkillParam);
                    total = Utils.TryParsePerCent(rageSkill.SkillParam);
                    break;
            }
        }
        mCurAuttitude.text = cur;
        mAddNum.text = add;
        mTotalAdd.text = total;

    }
}
