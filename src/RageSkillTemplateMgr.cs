/*
 * Rage skill template container; constructing it loads the "pubSkill" table through the
 * TemplateMgr base.
 */
using FrameWork;

//暴怒技能模板容器
public class RageSkillTemplateMgr : TemplateMgr<RageSkillTemplateMgr, RageSkillTemplate>
{
    public RageSkillTemplateMgr()
    {
        Load("pubSkill");//静态表里面
    }
}
