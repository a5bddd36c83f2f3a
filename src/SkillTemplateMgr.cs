/// <summary>
/// Constructing it loads "Skill" as SkillTemplate rows.
/// </summary>
public class SkillTemplateMgr : FrameWork.TemplateMgr<SkillTemplateMgr, SkillTemplate>
{
	public SkillTemplateMgr() { Load( "Skill" ); }
}
