/*
 * Manager whose constructor calls Load with Bullet for BulletTemplate entries.
 */
using SimpleJson;

public class BulletTemplateMgr:FrameWork.TemplateMgr<BulletTemplateMgr, BulletTemplate>
{
	
	public BulletTemplateMgr()
	{
		Load("Bullet");
	}

}
