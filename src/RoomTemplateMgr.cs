using SimpleJson;

/// <summary>
/// Constructing it loads "room" as RoomTemplate rows.
/// </summary>
public class RoomTemplateMgr : FrameWork.TemplateMgr<RoomTemplateMgr, RoomTemplate>
{
	public RoomTemplateMgr() { Load("room"); }
}
