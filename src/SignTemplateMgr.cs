/// <summary>
/// Constructing it loads "signAward" as SignTemplate rows.
/// </summary>
public class SignTemplateMgr : FrameWork.TemplateMgr<SignTemplateMgr, SignTemplate>
{
	public SignTemplateMgr() { Load( "signAward" ); }
}
