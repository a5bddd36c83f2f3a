/// <summary>
/// Constructing it loads "online" as OnLineTemplate rows.
/// </summary>
public class OnLineTemplateMgr : FrameWork.TemplateMgr<OnLineTemplateMgr, OnLineTemplate>
{
	public OnLineTemplateMgr() { Load( "online" ); }
}
