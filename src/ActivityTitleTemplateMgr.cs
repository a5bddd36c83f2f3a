/*
 * Manager whose constructor calls Load with activityTitle for ActivityTitleTemplate entries.
 */
using SimpleJson;

public class ActivityTitleTemplateMgr : FrameWork.TemplateMgr<ActivityTitleTemplateMgr, ActivityTitleTemplate>
{

	public ActivityTitleTemplateMgr()
	{
		Load("activityTitle");
	}

}
