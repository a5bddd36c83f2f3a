/*
 * Keeps one SinglRageSkill per rage-skill type and syncs these entries with the server. A skill id
 * encodes type and level as one number: the type is a multiple of 1000 and the level is added to
 * it. Refresh rebuilds the whole set from server data and picks the current skill. The change,
 * upgrade and notify paths update single entries and the player's CurRageSkill, then send a
 * refresh notice. The affordability checks read the skill template at type plus level.
 */
using System.Collections.Generic;
using FrameWork;
using UnityEngine;

public class RageSkillMgr : GameData<RageSkillMgr, EN_RAGESKILL_TYPE, SinglRageSkill>
{
    
    /// <summary>
    /// Every Refresh re-creates entries for exactly these six types before applying server data.
    /// </summary>
    public List<EN_RAGESKILL_TYPE> rageSkills = new List<EN_RAGESKILL_TYPE> {
        EN_RAGESKILL_TYPE.KUANG_NU_FEI_DAN, EN_RAGESKILL_TYPE.XI_SU_LIE_YAN,
        EN_RAGESKILL_TYPE.DIAN_GUANG_TU_XI, EN_RAGESKILL_TYPE.BING_DAN_TU_XI,
        EN_RAGESKILL_TYPE.LIN_HUN_SUO_LIAN, EN_RAGESKILL_TYPE.SHUANG_BEI_JIN_XI };

    public RageSkillMgr()
    {
        // All entries are dropped on logout.
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(DeleteAll);
    }

    public void NotifyRageSkill(SimpleJson.JsonObject js)
    {
        GameMgr gameMgr = Singleton<GameMgr>.Instance();
        // Pushes are ignored unless a game is running in a regular room.
        if (gameMgr.IsPlaying && gameMgr.IsInRegularRooms)
        {
            int cid = Utils.GetInt(js, "chairID", -1);
            float time = Utils.GetFloat(js, "skillTime");
            int skillId = Utils.GetInt(js, "skillID", -1);
            float value = Utils.GetFloat(js, "skillValue", 0);
            if (gameMgr.CheckUserPlayerChairId(cid))
            {

                // Splits the pushed id: for 3005, the type is 3005 - 5 = 3000 and the level is 5.
                EN_RAGESKILL_TYPE type = (EN_RAGESKILL_TYPE)(skillId - skillId % 1000);
                var x = Get(type);
                if (x == null)
                {
                    return;
                }

                x.time = time;
                x.level = skillId % 1000;
                x.energy = value;
                gameMgr.Self.CurRageSkill = x;
            }
            else
            {
                FrameWork.Player player = gameMgr.GetPlayer(cid);
                if (player != null)
                {
                    // Other players get a fresh skill built from the id rather than a stored
                    // entry. If its isValid flag is set, the push is dropped.
                    var x = new SinglRageSkill(skillId, value, false);
                    if (x.isValid)
                    {
                        return;
                    }

                    x.time = time;
                    x.energy = value;
                    player.CurRageSkill = x;
                }
            }

        }
    }

    // 获取怒气技能信息
    public void GetSkillInfo(System.Action cb = null)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.getSkillInfo, null, res =>
        {
            Debuger.Log("getSkillInfo:<color=darkblue>" + res + "</color>");
            var code = Utils.GetInt(res, "code", -1);

            if (code == 0)
            {
                Refresh(Utils.GetJson(res, "data"));
            }
            // The callback runs whether or not the request succeeded.
            if (cb != null) cb();
        });
    }

    // 重写父类方法
    public override void Refresh(SimpleJson.JsonObject js)
    {
        GameMgr gameMgr = Singleton<GameMgr>.Instance();
        // Because each Refresh starts from defaults, any type missing from the server data ends up
        // at level 1, locked, with energy 0.
        DeleteAll();
        rageSkills.ForEach((EN_RAGESKILL_TYPE skillType) =>
        {
            Add(skillType, new SinglRageSkill(skillType, 1, 0, false));
        });
        float value = 0;
        Utils.ForEach(js, (string k, object v) =>
        {
            SimpleJson.JsonObject x = Utils.GetJson(js, k);
            // Keys are the type divided by 1000, so key "3" maps to type 3000.
            var r = Get((EN_RAGESKILL_TYPE)(Utils.TryParseInt(k) * 1000));
            r.level = Utils.GetInt(x, "lv", 1);
            // Only the largest value across all entries is kept, and it is later given to the
            // current skill.
            value = Mathf.Max(value, Utils.GetFloat(x, "value", 0));
            r.unLock = Utils.GetInt(x, "unlock", -1) == 1;
            if (Utils.GetInt(x, "state", -1) == 1)
            {
                gameMgr.Self.CurRageSkill = r;
            }
        });

        // The collected maximum is written to whichever skill is current at this point.
        if (gameMgr.Self.CurRageSkill != null)
        {
            gameMgr.Self.CurRageSkill.energy = value;
        }

        Utils.Notify(UIGameMsgType.UINotify_Refresh_RageSkill);
    }


    // 更改武器
    public void ChangeSkill(EN_RAGESKILL_TYPE type, int level, System.Action cb = null)
    {
        SimpleJson.JsonObject reqParams = new SimpleJson.JsonObject();
        // The request id is type plus level, the same encoding the push uses.
        reqParams["skillId"] = (int)type + level;
        Debuger.Log("ChangeSkillID=============" + reqParams["skillId"]);
        MonoSingleton<Net>.Instance().Request(RequestPro.changeSkill, reqParams, res =>
        {
            Debuger.Log("ChangeSkill:<color=darkblue>" + res + "</color>");

            var code = Utils.GetInt(res, "code", -1);

            if (code == 0)
            {
                // The response carries the type divided by 1000, hence the multiply.
                var s = Get((EN_RAGESKILL_TYPE)(Utils.GetInt(res, "skillId", -1) * 1000));
                if (s != null)
                {
                    Singleton<GameMgr>.Instance().Self.CurRageSkill = s;
                    Utils.Notify(UIGameMsgType.UINotify_Refresh_RageSkill, s);
                }
            }
            if (cb != null) cb();
        });
    }

    // 升级
    public void UpgradeSkill(EN_RAGESKILL_TYPE type, int level, System.Action cb = null)
    {
        // Affordability is checked locally first; if the player lacks the cost, no request is
        // sent.
        if (CheckUpGradeItem(type, level))
        {
            SimpleJson.JsonObject reqParams = new SimpleJson.JsonObject();
            reqParams["skillId"] = (int)type + level;
            Debuger.Log("UpgradeSkillID=============" + reqParams["skillId"]);
            MonoSingleton<Net>.Instance().Request(RequestPro.upgradeSkill, reqParams, res =>
            {
                Debuger.Log("UpgradeSkill:<color=darkblue>" + res + "</color>");

                var code = Utils.GetInt(res, "code", -1);

                if (code == 0)
                {
                    var s = Get((EN_RAGESKILL_TYPE)(Utils.GetInt(res, "skillId", -1) * 1000));
                    if (s != null)
                    {
                        s.level = Utils.GetInt(res, "lv", -1);
                        Utils.Notify(UIGameMsgType.UINotify_Refresh_RageSkill, s);
                    }
                   // The callback runs only on success. Code 2 and other failures show popups
                   // without calling it.
                   if (cb != null) cb();
                 
                }
                else if (code == 2)
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_RAGESKILL_018");//等级已达上限
                }
                else
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_RAGESKILL_019");//升级失败
                }
            });
        }
        else
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_RAGESKILL_020");//升级失败
        }
    }
    public bool CheckIsMaxStar(EN_RAGESKILL_TYPE type, int level)
    {
        // A skill is at max star when the given level equals the MaxLevel stored in that level's
        // own template.
        RageSkillTemplate tempSkill = TemplateMgr<RageSkillTemplateMgr, RageSkillTemplate>.Dic[(int)type + level];
        if (tempSkill != null)
        {
            if (level == tempSkill.MaxLevel)
            {
                return true;
            }
        }
        return false;
    }
    public bool CheckUpGradeItem(EN_RAGESKILL_TYPE type, int level)
    {
        GameMgr gm = Singleton<GameMgr>.Instance();
        RageSkillTemplate tempSkill = TemplateMgr<RageSkillTemplateMgr, RageSkillTemplate>.Dic[(int)type + level];
        if (tempSkill != null && tempSkill.UpGradeConsume != null)
        {
            int myNum = 0;
            // Cost item 1001 is compared with the player's Money and 2001 with Diamond; any other
            // item is compared with the bag count.
            if (tempSkill.UpGradeConsume.ItemTemplateId == Utils.TryParseInt(1001))
            {
                myNum = (int)gm.Self.Money;
            }
            else if (tempSkill.UpGradeConsume.ItemTemplateId == Utils.TryParseInt(2001))
            {
                myNum = (int)gm.Self.Diamond;
            }
            else
            {
                myNum = Singleton<Bag>.Instance().GetItemNum(tempSkill.UpGradeConsume.ItemTemplateId);
            }
            return myNum >= tempSkill.UpGradeConsume.Num;
        }
        else
        {
            // A template with no upgrade cost counts as affordable; a missing template does not.
            if (tempSkill != null && tempSkill.UpGradeConsume == null)
            {
                return true;
            }
        }
        return false;
    }
    //技能升级检查
    public bool CheckUpGradeState()
    {
        // Returns true as soon as one unlocked skill is affordable and below its max level.
        foreach (EN_RAGESKILL_TYPE t in rageSkills)
        {
            SinglRageSkill templink = this.Get(t);
            if (templink != null)
            {
                if (templink.unLock)
                {
                    if (CheckUpGradeItem(templink.type, templink.level))
                    {
                        if (!CheckIsMaxStar(templink.type, templink.level))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    //更新多炮台数据
    public void UpdateMyGun(EN_RAGESKILL_TYPE type, int level, System.Action cb = null)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.changeSkill, null, res =>
        {
            // Only an unlockSkill entry in the response changes the current skill, and its id is
            // used directly as the type key.
            var unlock = res.ContainsKey("unlockSkill");
            if (unlock)
            {
                SimpleJson.JsonObject unlockSkillJson = Utils.GetJson(res, "unlockSkill");
                var s = Get((EN_RAGESKILL_TYPE)Utils.GetInt(unlockSkillJson, "id", -1));
                if (s != null)
                {
                    Singleton<GameMgr>.Instance().Self.CurRageSkill = s; 
                    Utils.Notify(UIGameMsgType.UINotify_Refresh_RageSkill);
                }
            }
            if (cb != null) cb();
        });
    }
}
