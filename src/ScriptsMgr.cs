/// <summary>
/// An empty singleton with only a parameterless constructor and no state.
/// </summary>
public class ScriptsMgr : Singleton<ScriptsMgr>
{
    public ScriptsMgr()
    {
    }
}
