/*
 * Manager whose constructor calls Load with activeInfo for ActiveInfoTemplate entries.
 */
using SimpleJson;

public class ActiveInfoTemplateMgr : FrameWork.TemplateMgr<ActiveInfoTemplateMgr, ActiveInfoTemplate>
{

	public ActiveInfoTemplateMgr()
	{
		Load("activeInfo");
	}

}
