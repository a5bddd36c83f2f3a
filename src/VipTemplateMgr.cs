/// <summary>
/// Constructing it loads "vip" as VipTemplate rows.
/// </summary>
public class VipTemplateMgr : FrameWork.TemplateMgr<VipTemplateMgr, VipTemplate>
{
	public VipTemplateMgr() { Load( "vip" ); }
}
