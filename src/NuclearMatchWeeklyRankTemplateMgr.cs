using UnityEngine;

/// <summary>
/// Constructing it loads "nuclearMatchWeeklyRank" as NuclearMatchWeeklyRankTemplate rows.
/// </summary>
public class NuclearMatchWeeklyRankTemplateMgr : FrameWork.TemplateMgr<NuclearMatchWeeklyRankTemplateMgr, NuclearMatchWeeklyRankTemplate> {
	
	public NuclearMatchWeeklyRankTemplateMgr()
	{
		Load ("nuclearMatchWeeklyRank");
	}
}
