/*
 * Manager whose constructor calls Load with awardConfig for BGTemplate-style award entries of type
 * AwardTemplate.
 */
using SimpleJson;

public class AwardTemplateMgr : FrameWork.TemplateMgr<AwardTemplateMgr, AwardTemplate>
{
	public AwardTemplateMgr()
	{
		Load("awardConfig");
	}
}
