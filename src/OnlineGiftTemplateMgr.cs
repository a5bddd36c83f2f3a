/// <summary>
/// Loads "online", the table OnLineTemplateMgr also reads, as OnlineGiftTemplate rows.
/// </summary>
public class OnlineGiftTemplateMgr : FrameWork.TemplateMgr<OnlineGiftTemplateMgr, OnlineGiftTemplate>
{
    public OnlineGiftTemplateMgr()
    {
        Load("online");
    }
}
