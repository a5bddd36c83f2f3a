/*
 * Constructing it loads "nuclearGunV2" as NuclearGunTemplate rows.
 */
using UnityEngine;

public class NuclearGunTemplateMgr : FrameWork.TemplateMgr<NuclearGunTemplateMgr,NuclearGunTemplate> {

	public NuclearGunTemplateMgr()
	{
		Load ("nuclearGunV2");
	}
}
