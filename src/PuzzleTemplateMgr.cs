/// <summary>
/// Constructing it loads "puzzle" as PuzzleTemplate rows.
/// </summary>
public class PuzzleTemplateMgr : FrameWork.TemplateMgr<PuzzleTemplateMgr, PuzzleTemplate>
{

	public PuzzleTemplateMgr() { Load( "puzzle" ); }

}
