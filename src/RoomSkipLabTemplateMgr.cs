/// <summary>
/// Constructing it loads "roomLab" as RoomSkipLabTemplate rows.
/// </summary>
public class RoomSkipLabTemplateMgr : FrameWork.TemplateMgr<RoomSkipLabTemplateMgr, RoomSkipLabTemplate>
{
	public RoomSkipLabTemplateMgr() { Load( "roomLab" ); }

}
