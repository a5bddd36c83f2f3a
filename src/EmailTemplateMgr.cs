/*
 * Manager whose constructor calls Load with Mail for EmailTemplate entries.
 */
using SimpleJson;

public class EmailTemplateMgr : FrameWork.TemplateMgr<EmailTemplateMgr,EmailTemplate>
{
    public EmailTemplateMgr()
    {
        Load("Mail");
    }
}
