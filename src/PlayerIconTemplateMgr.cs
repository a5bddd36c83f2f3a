/*
 * Constructing it loads "playerIconV1" as PlayerIconTemplate rows.
 */
using UnityEngine;

public class PlayerIconTemplateMgr : FrameWork.TemplateMgr<PlayerIconTemplateMgr, PlayerIconTemplate> {

	public PlayerIconTemplateMgr()
	{
		Load ("playerIconV1");
	}
}
