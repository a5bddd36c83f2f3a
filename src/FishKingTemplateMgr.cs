/*
 * Manager whose constructor calls Load with fishKing for FishKingTemplate entries.
 */
using SimpleJson;

public class FishKingTemplateMgr : FrameWork.TemplateMgr<FishKingTemplateMgr, FishKingTemplate>
{

	public FishKingTemplateMgr()
	{
		Load("fishKing");
	}
}
