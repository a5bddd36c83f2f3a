/*
 * Loads the "inviteRoomScoreLevel" table into InviteRoomScoreLevelTemplate records when the
 * manager is constructed.
 */
using FrameWork;
using SimpleJson;

public class InviteRoomScoreLevelTemplateMgr : TemplateMgr<InviteRoomScoreLevelTemplateMgr, InviteRoomScoreLevelTemplate>
{
    public InviteRoomScoreLevelTemplateMgr()
    {
        this.Load("inviteRoomScoreLevel");
    }
}
