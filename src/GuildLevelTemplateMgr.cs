/*
 * Loads the "guildlevel" table into GuildLevelTemplate records when the manager is constructed.
 */
using FrameWork;
using SimpleJson;

public class GuildLevelTemplateMgr : TemplateMgr<GuildLevelTemplateMgr, GuildLevelTemplate>
{
    public GuildLevelTemplateMgr()
    {
        this.Load("guildlevel");
    }
}
