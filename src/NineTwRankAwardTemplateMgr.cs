/*
 * Constructing it loads the "ninetowerRankaward" table, one NineTwRankAwardTemplate per row.
 */
using UnityEngine;

public class NineTwRankAwardTemplateMgr : FrameWork.TemplateMgr<NineTwRankAwardTemplateMgr, NineTwRankAwardTemplate> {

	public NineTwRankAwardTemplateMgr()
	{
		Load ("ninetowerRankaward");
	}
}
