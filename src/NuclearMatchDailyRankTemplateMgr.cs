using UnityEngine;

/// <summary>
/// Constructing it loads "nuclearMatchDailyRank" as NuclearMatchDailyRankTemplate rows.
/// </summary>
public class NuclearMatchDailyRankTemplateMgr : FrameWork.TemplateMgr<NuclearMatchDailyRankTemplateMgr, NuclearMatchDailyRankTemplate> {

	public NuclearMatchDailyRankTemplateMgr()
	{
		Load ("nuclearMatchDailyRank");
	}
}
