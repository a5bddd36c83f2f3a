/// <summary>
/// Constructing it loads "NotificationTemplate" as NotificationTemplate rows.
/// </summary>
public class NotificationTemplateMgr : FrameWork.TemplateMgr<NotificationTemplateMgr, NotificationTemplate>
{
    public NotificationTemplateMgr()
    {
        Load("NotificationTemplate");
    }
}
