/// <summary>
/// Constructing it loads "rankConfigure" as RankTemplate rows.
/// </summary>
public class RankTemplateMgr : FrameWork.TemplateMgr<RankTemplateMgr, RankTemplate>
{
	public RankTemplateMgr() { Load( "rankConfigure" ); }
}
