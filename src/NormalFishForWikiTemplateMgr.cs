/// <summary>
/// Constructing it loads "normalFishListForWiki" as NormalFishForWikiTemplate rows.
/// </summary>
public class NormalFishForWikiTemplateMgr : FrameWork.TemplateMgr<NormalFishForWikiTemplateMgr, NormalFishForWikiTemplate> {

	public NormalFishForWikiTemplateMgr ()
	{
		Load ("normalFishListForWiki");
	}
}
