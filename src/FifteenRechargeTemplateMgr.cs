/*
 * Manager whose constructor calls Load with fifteenRecharge for FifteenRechargeTemplate entries.
 */
using SimpleJson;

public class FifteenRechargeTemplateMgr : FrameWork.TemplateMgr<FifteenRechargeTemplateMgr, FifteenRechargeTemplate>
{
	
	public FifteenRechargeTemplateMgr()
	{
		Load("fifteenRecharge");
	}
}
