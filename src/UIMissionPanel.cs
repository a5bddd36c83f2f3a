/*
 * Holds the rows of one mission type in a UIGrid and keeps them in order with a custom comparer.
 * Each row's object name encodes its status and id as status_id. Every refresh rewrites that name
 * and asks the grid to reposition, which re-sorts the rows. m_missionList maps each mission id to
 * its row, so status changes and staged missions can find it.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using UnityEngine;
/// <summary>
/// 任务列表
/// </summary>
public class UIMissionPanel : MonoBehaviour
{
	private const int MAIN_TASK_ID = 21001;

	private Transform m_transform;
	private Transform m_grid;
	private Transform m_bar;
	public GameObject m_missionPref;
	private UIGrid m_gd;
	private Dictionary<int, Transform> m_missionList = new Dictionary<int, Transform> ();
	private void Awake()
	{
		m_transform = transform;
		m_grid = m_transform.Find ("List/Grid");
		m_bar = m_transform.Find ("VerticalBar");
		m_gd = m_grid.GetComponent<UIGrid> ();
		m_gd.sorting = UIGrid.Sorting.Custom;
		m_gd.onCustomSort = SortingMission;
	}

	private void OnEnable()
	{
		m_bar.GetComponent<UIScrollBar> ().value = 0;

	}

	/// <summary>
	/// 排序规则
	/// </summary>
	private int SortingMission(Transform a, Transform b)
	{
		// Both names are split as status_id, and parts [0] and [1] are parsed as integers.
		var c = a.name.Split ('_');
		var d = b.name.Split ('_');
	    //新手引导任务固定顺序
	    if (int.Parse(c[1]) == MAIN_TASK_ID && int.Parse(d[1]) == MAIN_TASK_ID)
	    {
	        return 0;
	    }
	    // The main task sorts before every other row.
	    if (int.Parse(c[1]) == MAIN_TASK_ID)
	    {
	        return -1;
	    }
	    if (int.Parse(d[1]) == MAIN_TASK_ID)
	    {
	        return 1;
	    }
        // For the same status, the lower id comes first, so 3_120 sorts before 3_500. For
        // different statuses, FINISHED rows come first and the other statuses sort by their
        // numeric value.
        if (c[0].Equals(d[0]))
		{
			return int.Parse(c[1]).CompareTo(int.Parse(d[1]));
		}
		else
		{
			if (int.Parse(c[0]) == (int)MissionStatus.FINISHED)
				return -1;
			else if (int.Parse(d[0]) == (int)MissionStatus.FINISHED)
				return 1;
			else
				return int.Parse(c[0]).CompareTo(int.Parse(d[0]));
			
		}
	}

	/// <summary>
	/// Ignores ids that have no row in this panel.
	/// </summary>
	public void OnRefreshMission(Mission mission)
	{
		if (!m_missionList.ContainsKey (mission.Id))
		{
			return;
		}
        m_missionList[mission.Id].name = ((int)mission.Status) + "_" + mission.Id;

		m_gd.repositionNow=true;
	}
    // 生成任务单条
    private void OnRefreshMission(Transform mt, Mission mission)
    {
        // Maps the next stage's id to the reused row before renaming it, so later refreshes for
        // that id find the row.
        m_missionList[mission.Id] = mt;
        m_missionList[mission.Id].name = ((int)mission.Status) + "_" + mission.Id;
        m_gd.repositionNow = true;
    }

	public void InitMissions(Mission mission)
	{
		var nMissionGo = Instantiate (m_missionPref) as GameObject;
		nMissionGo.transform.parent = m_grid;
		nMissionGo.transform.localPosition = Vector3.zero;
		nMissionGo.transform.localScale = Vector3.one;
        nMissionGo.name = ((int)mission.Status) + "_" + mission.Id;
		// Dictionary.Add throws if a row for this id already exists, so each mission can be added
		// only once per panel.
		m_missionList.Add (mission.Id, nMissionGo.transform);
        // Callback is set before InitMission so that a claim on this row can report its next
        // stage.
        nMissionGo.GetComponent<UIMissionItem>().Callback = OnRefreshMission;
		nMissionGo.GetComponent<UIMissionItem> ().InitMission (mission);
		m_gd.repositionNow = true;
	}
	/// <summary>
	/// 一键领取
	/// </summary>
	/// <param name="mission"></param>
	public void OneKeyGetAward(Mission mission)
	{
	    m_gd.GetChildList().ForEach(p =>
	    {
	            // Rows are matched by their status_id name, so the mission's status must still
	            // equal the one the row was last named with.
	            if (p.name == ((int)mission.Status) + "_" + mission.Id)
	            {
	                p.GetComponent<UIMissionItem>().OnGetAward();
	            }
	    });
	}
	
}
