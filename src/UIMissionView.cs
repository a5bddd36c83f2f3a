/*
 * Runs the mission window. InitView clears the old panels, builds a tab label and a list panel for
 * daily and achievement missions, then fills the panels from MissionMgr data. Two dictionaries map
 * each mission type to its tab and its panel, and later code indexes them by a mission's template
 * type. Status changes forwarded from rows are written back to MissionMgr, then re-sort the
 * matching panel and refresh the tab's finished mark. The one-key button claims every FINISHED
 * mission through the row that shows it.
 */
using System.Collections.Generic;
using FrameWork;
using UnityEngine;
/// <summary>
/// 任务
/// </summary>
public class UIMissionView : UIPopView
{
	private Transform m_cancel;
	private Transform m_togDailyMission;
	private Transform m_togAchieveMission;
	private Transform m_typePanels;
	private Transform m_OneKeyGetAward;
	/// <summary>
	/// 任务类型预制
	/// </summary>
	public GameObject m_typePref;
	/// <summary>
	/// 标签预制
	/// </summary>
	public GameObject m_labelPref;
	private Dictionary<MissionType, UIMissinoLabel> m_labelTran = new Dictionary<MissionType, UIMissinoLabel>();
	private Dictionary<MissionType, UIMissionPanel> m_panelTran = new Dictionary<MissionType, UIMissionPanel>();
	private void Awake()
	{
		m_togDailyMission = transform.Find ("Title/DailyMission");
		m_togAchieveMission = transform.Find ("Title/AchieveMission");
		m_typePanels = transform.Find ("Typepanels");
		m_cancel = transform.Find ("UIFrame/Cancel");
		m_OneKeyGetAward = transform.Find ("getAward");
		UIEventListener.Get(m_cancel.gameObject).onClick = OnBackEvent;
		UIEventListener.Get (m_OneKeyGetAward.gameObject).onClick = OneKeyGetMissionAward;
		// Registered once for the life of the view; OnChangeStatus returns early while the view is
		// inactive.
		Singleton<GameMgr>.Instance ().Register (UIGameMsgType.UINotify_Fresh_Mission_Status, this, OnChangeStatus);
	}
	/// <summary>
	/// 需要进行处理的消息
	/// </summary>
	/// <param name="obj"></param>
	void OnChangeStatus(object obj) {
		// 非激活状态下不接收数据更新的消息
		if (!this.gameObject.activeInHierarchy) {
			return;
		}
		if (obj == null) {
			return;
		}

		Mission m1 = (Mission)obj;
		// The status is stored in MissionMgr before the panel check, so this also happens for
		// types without a panel.
		Singleton<MissionMgr>.Instance ().SetMissionStatus (m1);
		if (!m_panelTran.ContainsKey (m1.Template.Type))
		{
			return;
		}
		m_panelTran [m1.Template.Type].OnRefreshMission (m1);
		m_labelTran [m1.Template.Type].InitLabel (m1.Template.Type);
	}
	/// <summary>
	/// 初始化窗口
	/// </summary>
	/// <param name="args"></param>
	public void InitView(params object[] args)
	{
		// Order matters: panels must be cleared before InitLabel adds new ones with
		// Dictionary.Add, and InitMission needs those panels to exist.
		DestoryList ();
		InitLabel ();
		InitMission ();
	}
	/// <summary>
	/// 初始化标签
	/// </summary>
	private void InitLabel()
	{
        // With no missions, the window hides itself and InitLabel builds no tabs or panels.
        if (Singleton<MissionMgr>.Instance().Count <= 0)
        {
            this.gameObject.SetActive(false);
            return;
        }
		InitMissionLabel(m_togDailyMission, MissionType.DAILY_MISSION);
		InitMissionLabel(m_togAchieveMission, MissionType.ACHIEVE_MISSION);
		ResetToggle ();
	}

	/// <summary>
	/// 创建每个类型标签
	/// </summary>
	/// <param name="toggle"></param>
	/// <param name="type"></param>
	private void InitMissionLabel(Transform toggle, MissionType type)
	{
		toggle.GetComponent<UIMissinoLabel> ().InitLabel (type);
        m_labelTran.Add(type, toggle.transform.GetComponent<UIMissinoLabel>());
		// Each tab gets its own panel, named by the type's integer value, which the tab's
		// UIToggledObjects shows and hides.
		var nTypeGo = Instantiate (m_typePref) as GameObject;
		nTypeGo.transform.parent = m_typePanels;
		nTypeGo.transform.localPosition = Vector3.zero;
		nTypeGo.transform.localScale = Vector3.one;
		nTypeGo.name = ((int)type).ToString ();
		toggle.GetComponent<UIToggledObjects> ().activate.Add (nTypeGo);
		m_panelTran.Add (type, nTypeGo.transform.GetComponent<UIMissionPanel> ());
	}
	/// <summary>
	/// 清空
	/// </summary>
	private void DestoryList()
	{
		foreach (var v in m_panelTran.Values)
		{
			if (v != null)
			{
				DestroyObject(v.gameObject);	
			}
		}
		m_togDailyMission.GetComponent<UIToggledObjects> ().activate.Clear ();
		m_togAchieveMission.GetComponent<UIToggledObjects> ().activate.Clear ();
		// Clearing both maps keeps the Add calls in InitMissionLabel from failing on a second
		// InitView.
		m_labelTran.Clear();
		m_panelTran.Clear ();
	}

	private void ResetToggle()
	{
		// Sets the achievement tab first and the daily tab last.
		m_togAchieveMission.GetComponent<UIToggle> ().value = true;
		m_togDailyMission.GetComponent<UIToggle> ().value = true;
	}
	/// <summary>
	/// 初始化任务
	/// </summary>
	private void InitMission()
	{
		var m1 = Singleton<MissionMgr>.Instance ().Data;
		var m2 = m1.GetEnumerator ();
		var last = -1;
		while (m2.MoveNext ())
		{
		    var mission = m2.Current.Value;
		    //如果任务已经领取，并且存在下一个阶段任务，则不显示；下一阶段任务紧跟在上一阶段之后时也不显示
		    if (mission.Template.Next > 0 && mission.Status == MissionStatus.GAINED)
		    {
		        last = -1;
		    }
		    else
		    {
		        // last holds the Next id of the previous mission that was not hidden. If this
		        // entry's key equals it, this stage follows an unclaimed earlier stage and is
		        // hidden too, while last moves on to its own Next. For example, unclaimed mission
		        // 100 with Next 101 is shown, and 101 coming right after it is hidden.
		        if (last == m2.Current.Key)
		        {
		            last = mission.Template.Next;
		        }
		        else
		        {
		            //按照类型，添加页面
		            m_panelTran[mission.Template.Type].InitMissions(mission);
		            last = mission.Template.Next;
		        }
		    }
		}
	}
	/// <summary>
	/// 一键领取奖励
	/// </summary>
	private void OneKeyGetMissionAward(object obj)
	{
        if (Singleton<MissionMgr>.Instance().Count <= 0)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_MISSION_01");
            return;
        }
		var dics = Singleton<MissionMgr>.Instance ().Data;
		foreach (var v in dics.Values)
		{
			// Only FINISHED missions are claimed, and each claim goes through its row's OnGetAward
			// as a separate request.
			if (v.Status != MissionStatus.FINISHED)
			{
				continue;
			}
			m_panelTran [v.Template.Type].OneKeyGetAward (v);
		}
	}
}
