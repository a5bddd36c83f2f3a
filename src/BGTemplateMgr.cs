/*
 * Manager whose constructor calls Load with bgConfig for BGTemplate entries.
 */
using SimpleJson;

public class BGTemplateMgr : FrameWork.TemplateMgr<BGTemplateMgr, BGTemplate>
{
	
	public BGTemplateMgr()
	{
		Load("bgConfig");
	}
}
