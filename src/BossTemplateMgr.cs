/*
 * Manager whose constructor calls Load with Boss for BossTemplate entries.
 */
using SimpleJson;

public class BossTemplateMgr : FrameWork.TemplateMgr<BossTemplateMgr, BossTemplate>
{

	public BossTemplateMgr()
	{
		Load("Boss");
	}

}
