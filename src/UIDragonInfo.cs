/*
 * Fills one row of a dragon status list for the given status template id: name sprite, current
 * marker, finished marker, two bomb icons and a background tint.
 */
using FrameWork;
using UnityEngine;

public class UIDragonInfo : MonoBehaviour
{
	[NguiBufField(new int[] { 0 })]
	private UISprite m_labDragonName;

	[NguiBufField(new int[] { 1 })]
	private Transform m_spCur;

	[NguiBufField(new int[] { 2 })]
	private Transform m_tfFinish;

	[NguiBufField(new int[] { 3 })]
	private UISprite m_tfBG;

	[NguiBufField(new int[] { 4 })]
	private UISprite m_tfIcon1;

	[NguiBufField(new int[] { 5 })]
	private UISprite m_tfIcon2;

	private DragonBombTemplate m_curDragonStatus;

	public void InitView(int status)
	{
		NguiBuf.Instance.DeSerilize(this, base.gameObject);
		m_curDragonStatus = Singleton<DragonNestMgr>.Instance().CurDragonStatus;
		DragonBombTemplate dragonBombTemplate = TemplateMgr<DragonBombTemplateMgr, DragonBombTemplate>.Dic[status];
		m_labDragonName.spriteName = dragonBombTemplate.Icon;
		// The current marker compares template references with DragonNestMgr's current status and
		// is toggled only when its state differs.
		if (m_spCur.gameObject.activeInHierarchy != (dragonBombTemplate == m_curDragonStatus))
		{
			Utils.SetActive(m_spCur, dragonBombTemplate == m_curDragonStatus);
		}
		// Rows whose id is below the current status id count as finished and get the first tint;
		// e.g. a current id of 3 marks rows 1 and 2.
		Utils.SetActive(m_tfFinish, status < m_curDragonStatus.TemplateId);
		m_tfIcon1.spriteName = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[TemplateMgr<DragonBombTemplateMgr, DragonBombTemplate>.Dic[status].BombId].Icon;
		m_tfIcon2.spriteName = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[TemplateMgr<DragonBombTemplateMgr, DragonBombTemplate>.Dic[status].BombId].Icon;
		m_tfBG.color = ((status < m_curDragonStatus.TemplateId) ? new Color(98f / 255f, 31f / 85f, 22f / 51f) : new Color(27f / 51f, 91f / 255f, 81f / 85f));
	}
}
