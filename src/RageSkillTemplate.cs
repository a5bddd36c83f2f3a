/*
 * Holds one row of the rage skill table. Analysic copies values from a JsonObject into read-only
 * properties, passing -1, 0f or an empty string as the fallback for each key. It localizes the
 * name and description, builds the upgrade cost Item from the nested "upgrade" object, and
 * resolves the bullet template by id from the bullet template manager's Dic.
 */
using FrameWork;
using SimpleJson;

//暴怒技能模板
public class RageSkillTemplate : ITemplate
{
    #region 属性

    public BulletTemplate BulletTemplete { get; private set; }//子弹模板类型

    public int ID { get; private set; }//技能ID
    public string Name { get; private set; }//技能名称
    public int level { get; private set; }//技能等级
    public int MaxLevel { get; private set; }//技能最大等级
    public EN_RAGESKILL_TYPE Type { get; private set; }//技能类型
    public string SkillIcon { get; private set; }//技能图标
    public int UnlockLevel { get; private set; }//解锁需要的AI等级
    public Item UpGradeConsume { get; private set; }//升级消耗
    public string SkillDes { get; private set; }//技能描述
    public int LastSkill { get; private set; }//之前的技能类型
    public int NextSkill { get; private set; }//下一个技能类型
    public int Energy { get; private set; }//使用暴怒技能需要能量
    public int SkillLastTime { get; private set; }//技能维持时间
    public float BulletRange { get; private set; }//子弹伤害率
    public float SkillParam { get; private set; }//技能参数
    public string BuffPath { get; private set; }//特效路径
    #endregion

    #region 方法
    //初始化静态表
    public void Analysic(int templateId, JsonObject templateJson)
    {
        // ID is the table key. Other code looks rows up as the skill type's int value plus the
        // level, for example type 3000 at level 1 reads key 3001.
        ID = templateId;
        Name = Localization.Get(Utils.GetString(templateJson, "name", string.Empty));
        level = Utils.GetInt(templateJson, "level", -1);
        MaxLevel = Utils.GetInt(templateJson, "maxlevel", -1);
        Type = (EN_RAGESKILL_TYPE)Utils.GetInt(templateJson, "type", -1);
        // The bullet lookup reads the bullet manager's Dic while parsing, so bullet templates must
        // be loaded before this table.
        BulletTemplete = TemplateMgr<BulletTemplateMgr, BulletTemplate>.Dic[Utils.GetInt(templateJson, "bulletId", -1)];
        SkillIcon = Utils.GetString(templateJson, "skillIcon", string.Empty);
        UnlockLevel = Utils.GetInt(templateJson, "unlockLevel", -1);
        UpGradeConsume = Item.CreateItemFromJson(Utils.GetJson(templateJson, "upgrade"), false);
        SkillDes = Localization.Get(Utils.GetString(templateJson, "skillDesc", string.Empty));
        LastSkill = Utils.GetInt(templateJson, "lastSkill", -1);
        NextSkill = Utils.GetInt(templateJson, "nextSkillId", -1);
        Energy = Utils.GetInt(templateJson, "energy", -1);
        SkillLastTime = Utils.GetInt(templateJson, "skillLastTime", -1);
        BulletRange = Utils.GetFloat(templateJson, "bulletRange", 0f);
        // SkillParam is read from the "Probabilty" key, not from a key named after the property.
        SkillParam = Utils.GetFloat(templateJson, "Probabilty", 0f);
        BuffPath = Utils.GetString(templateJson, "buffPath", string.Empty);
    }
    #endregion
}
