/*
 * Manager whose constructor calls Load with active for ActivityTemplate entries.
 */
using SimpleJson;

public class ActivityTemplateMgr : FrameWork.TemplateMgr<ActivityTemplateMgr, ActivityTemplate>
{

	public ActivityTemplateMgr()
	{
		Load("active");
	}

}
