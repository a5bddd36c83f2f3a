using UnityEngine;

/// <summary>
/// Constructing it loads the "ninetower" table as NineTwTemplate rows.
/// </summary>
public class NineTwTemplateMgr : FrameWork.TemplateMgr<NineTwTemplateMgr, NineTwTemplate> {

	public NineTwTemplateMgr()
	{
		Load ("ninetower");
	}
}
