/*
 * Loads the "lunpan" table as turntable templates when constructed.
 */
using FrameWork;

public class TurnTableTemplateMgr : TemplateMgr<TurnTableTemplateMgr, TurnTableTemplate>
{
    public TurnTableTemplateMgr()
    {
        Load("lunpan");
    }
}
