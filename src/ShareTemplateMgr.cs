using UnityEngine;

/// <summary>
/// Constructing it loads "share" as ShareTemplate rows.
/// </summary>
public class ShareTemplateMgr : FrameWork.TemplateMgr<ShareTemplateMgr, ShareTemplate> {

	public ShareTemplateMgr()
	{
		Load ("share");
	}
}
