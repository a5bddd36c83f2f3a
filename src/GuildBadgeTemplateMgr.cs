/*
 * Loads the "GuildBadge" table into GuildBadgeTemplate records when the manager is constructed.
 */
using FrameWork;
using SimpleJson;

public class GuildBadgeTemplateMgr : TemplateMgr<GuildBadgeTemplateMgr, GuildBadgeTemplate>
{
    public GuildBadgeTemplateMgr()
    {
        this.Load("GuildBadge");
    }
}
