/*
 * Fills a mission-type tab with its localized type name and shows a mark when that type has
 * finished missions.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// 任务类型标签控制
/// </summary>
public class UIMissinoLabel : MonoBehaviour
{
	private Transform m_transform;
	private Transform m_mark;
	private MissionType m_type;

	private void Awake()
	{
		m_transform = transform;
		m_mark = m_transform.Find ("mark");
	}

	public void InitLabel(MissionType type)
	{
		// The enum name doubles as the localization key, and both the normal and the selected
		// label get the same text.
		m_transform.Find ("Type").GetComponent<UILabel> ().text = Localization.Get (type.ToString());
		m_transform.Find ("select/Type").GetComponent<UILabel> ().text = Localization.Get(type.ToString());
		// The mark shows when MissionMgr reports more than zero finished missions of this type,
		// and it is refreshed on every InitLabel call.
		m_mark.gameObject.SetActive (Singleton<MissionMgr>.Instance().GetFinishedMissionNum (type) > 0);
	}
}
