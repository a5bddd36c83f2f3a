/// <summary>
/// Constructing it loads "paomadeng" as PaoMaDengTemplate rows.
/// </summary>
public class PaoMaDengTemplateMgr : FrameWork.TemplateMgr<PaoMaDengTemplateMgr, PaoMaDengTemplate>
{

	public PaoMaDengTemplateMgr( )
	{
		Load( "paomadeng" );
	}

}
