/*
 * Loads the "level" table into LevelTemplate records when the manager is constructed.
 */
using FrameWork;
using SimpleJson;

public class LevelTemplateMgr : TemplateMgr<LevelTemplateMgr, LevelTemplate>
{
    public LevelTemplateMgr()
    {
        this.Load("level");
    }
}
