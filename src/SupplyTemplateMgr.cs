/// <summary>
/// Constructing it loads "supply" as SupplyTemplate rows.
/// </summary>
public class SupplyTemplateMgr : FrameWork.TemplateMgr<SupplyTemplateMgr, SupplyTemplate>
{
	public SupplyTemplateMgr() { Load( "supply" ); }
}
