/// <summary>
/// Activity page whose content is drawn from Lua: InitView passes this transform and the activity
/// id to GlobalCSharpCallLua.
/// </summary>
public class LuaUIActiveBase : UIActiveBase
{
    public override void InitView(int activeId)
    {
        Singleton<GlobalCSharpCallLua>.Instance().ShowActivityContent(transform, activeId);
    }
}
