/*
 * Drives one row of the mission list. InitMission fills the name, description, progress, award
 * icons and button state from a Mission. The single button either claims the award, reports it as
 * already claimed, or jumps to where the mission can be played. Progress and status messages for
 * the same mission id replace the row's Mission object and redraw the row, and status changes are
 * forwarded as UINotify_Fresh_Mission_Status for the list and the tabs. After a successful claim
 * of a staged mission, the row reports its next stage through Callback and then redraws itself as
 * that stage.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

/// <summary>
/// 任务列表单条
/// </summary>
public class UIMissionItem : MonoBehaviour
{
	/// <summary>
	/// The main task may show the MissionMgr XinShouAwards list instead of its template awards, and
	/// UIMissionPanel also sorts it first.
	/// </summary>
	private const int MAIN_TASK_ID = 21001;
	/// <summary>
	/// This mission id claims its award on click whatever its status.
	/// </summary>
	private const int ONE_OPEN_GIFT_TASK_ID = 20007;
	/// <summary>
	/// The highest status value that has a button-state child under the OnClick node.
	/// </summary>
	private const int LAST_BUTTON_STATUS = 3;

	private Transform m_transform;
	/// <summary>
	/// 奖励列表
	/// </summary>
	private Transform m_awardList;
	/// <summary>
	/// 奖励领取按钮
	/// </summary>
	private Transform m_awardButton;
	/// <summary>
	/// 名称
	/// </summary>
	private UILabel m_name;
	/// <summary>
	/// 进度
	/// </summary>
	private UILabel m_progress;
	/// <summary>
	///描述
	/// </summary>
	private UILabel m_desc;
	/// <summary>
	/// 任务
	/// </summary>
	private Mission m_mission;
	/// <summary>
	/// 奖励
	/// </summary>
	private List<Item> m_award;
	/// <summary>
	/// 奖励图片
	/// </summary>
	public GameObject m_awardPref;

	/// <summary>
	/// Set by UIMissionPanel before InitMission. It is called with this row's transform and the
	/// next-stage mission so the panel can re-key and rename the row.
	/// </summary>
	public MissionFreshDeleg Callback;

	public delegate void MissionFreshDeleg(Transform mt,Mission mission);
	/// <summary>
	/// 按钮碰撞盒
	/// </summary>
	private BoxCollider m_bcAwardBtn;

	private void Awake()
	{
		m_transform = transform;
		m_name = m_transform.Find ("name").GetComponent<UILabel> ();
		m_progress = m_transform.Find ("progress").GetComponent<UILabel> ();
		m_desc = m_transform.Find ("desc").GetComponent<UILabel> ();
		m_awardList = m_transform.Find ("Awards");
		m_awardButton = m_transform.Find ("OnClick");
		m_bcAwardBtn = m_awardButton.GetComponent<BoxCollider> ();
		UIListener();
	}

	private void UIListener()
	{
		Singleton<GameMgr>.Instance().Register (UIGameMsgType.UINotify_Change_Mission_Progress, this,OnChabgeProgress);
		Singleton<GameMgr>.Instance().Register (UIGameMsgType.UINotify_Change_Mission_Status, this,OnChangeStatus);
	}

	void OnChangeStatus(object obj) {
		// 非激活状态下不接收数据更新的消息
		if (!this.gameObject.activeInHierarchy) {
			return;
		}
		if (obj == null) {
			return;
		}
		if (m_mission.Id != ((Mission)obj).Id) {
			return;
		}
		m_mission = (Mission)obj;
        InitStatus(m_mission.Status);
        // Forwards the change so UIMissionView can store it in MissionMgr and re-sort the list.
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Fresh_Mission_Status, m_mission);
	}

	void OnChabgeProgress(object obj) {
		// 非激活状态下不接收数据更新的消息
		if (!this.gameObject.activeInHierarchy) {
			return;
		}
		if (obj == null) {
			return;
		}
		Mission m1 = (Mission)obj;
		if (m1.Id != m_mission.Id) {
			return;
		}
		m_mission = m1;
		// The mission object from the message replaces the stored one, and progress is redrawn as
		// current and target through the TEXT_BACKSLASH format.
		m_progress.text = string.Format (Localization.Get ("TEXT_BACKSLASH"), m_mission.Progress, m_mission.Template.Progress);
	}

	public void InitMission(Mission mission)
	{
		m_mission = mission;
		if (m_mission.Id == MAIN_TASK_ID && Singleton<MissionMgr>.Instance().IsXinShou && Singleton<MissionMgr>.Instance().XinShouAwards != null)
		{
			m_award = Singleton<MissionMgr>.Instance().XinShouAwards;
		}
		else
		{
			m_award = m_mission.Template.Awards;
		}
		m_name.text = m_mission.Template.Name;
		// The template description is a format string whose {0} receives the target count.
		m_desc.text = string.Format(m_mission.Template.Desc, m_mission.Template.Progress);
		// Large targets show a truncated percentage: progress 37 of 200 gives 0.185, shown as 18%,
		// and the clamp keeps the value between 0% and 100%. Smaller targets show progress 3 of 5
		// as 3/5.
		if (m_mission.Template.Progress >= 100)
		{
			var pro = Mathf.Clamp((float) m_mission.Progress/(float) m_mission.Template.Progress, 0, 1);
			m_progress.text = string.Format("{0}%", ((int)(pro*100)).ToString());
		}
		else
		{
			m_progress.text = string.Format("{0}/{1}", m_mission.Progress, m_mission.Template.Progress);
		}
		
		InitStatus (m_mission.Status);
		InitAwards(m_award);
	}
    
	private void InitStatus(MissionStatus status)
	{
		// Binds the click handler each time the status is redrawn.
		Utils.OnClick (m_awardButton, OnClickBt,EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		
        // Walks the status values up to LAST_BUTTON_STATUS and shows only the button child named
        // after the current status. It hides the others and sets the shown child's status label to
        // the localized status name.
        for (MissionStatus v = MissionStatus.INVALID; (int)v <= LAST_BUTTON_STATUS; v++)
        {
            // The INVALID child is never looked up. For an INVALID status, both v and status step
            // to the next value, so that value's child is shown instead; for any other status,
            // INVALID is skipped.
            if (v == MissionStatus.INVALID)
            {
                if (v == status)
                {
                    v++;
                    status = ++status;
                }
                else
                {
                    continue;
                }
            }
            
            m_awardButton.Find(v.ToString()).gameObject.SetActive(v==status);
            if (v == status)
            {
                m_awardButton.Find(v.ToString()+"/status").GetComponent<UILabel>().text = Localization.Get(v.ToString());
            }
        }
    }
	/// <summary>
	/// 按钮点击事件
	/// </summary>
	/// <param name="bt">Bt.</param>
	private void OnClickBt(GameObject bt)
	{
		// This is checked before the status, so this mission always goes to OnGetAward.
		if (m_mission.Id == ONE_OPEN_GIFT_TASK_ID)
		{
			OnGetAward();
			return;
		}
		if (m_mission.Status == MissionStatus.GAINED)
		{
            // An already claimed mission only shows a pop keyed by the status name.
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(m_mission.Status.ToString());
		}
		else if (m_mission.Status == MissionStatus.FINISHED)
		{
			OnGetAward();
		}
		else
		{
			OnGoto();
		}
	}
	/// <summary>
	/// 前往
	/// </summary>
	private void OnGoto()
	{
		Player mSelf = Singleton<GameMgr>.Instance().Self;

        // Jumping needs the player's level to be at least the template TurnLevel.
        if (mSelf.Level < m_mission.Template.TurnLevel)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ITEM_ERROR_03");
            return;
        }


		// A non-empty TurnNotify holds a JSON object whose keys are UIGameMsgType names. Each key
		// is parsed and sent with its value, and Enum.Parse throws on a key that is not a member.
		if (m_mission.Template.TurnNotify != string.Empty)
		{
			var m1 = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(m_mission.Template.TurnNotify);
			foreach (var v in m1.Keys)
			{
				var msgType = (UIGameMsgType)Enum.Parse(typeof(UIGameMsgType), v.ToString());
				Singleton<GameMgr>.Instance().Notify(msgType, m1[v.ToString()]);
			}
		}
		else if (m_mission.Template.TurnRoomId > 0)
		{
			// Without TurnNotify, a positive TurnRoomId is cast to GameType and used to request
			// entering that room.
			MonoSingleton<NetMgr>.Instance().RequestEnterRoom((GameType)m_mission.Template.TurnRoomId);
		}
		else
		{
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_JUMP_ERROR");
			return;
		}
		// The mission view closes only after a jump was made, because the error branches return
		// first.
		Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Mission_View, false);
	}
	/// <summary>
	/// 领取奖励
	/// </summary>
	public void OnGetAward()
	{
		// The button's collider stays off until the server answer arrives, so repeated clicks
		// cannot send more claims in the meantime.
		m_bcAwardBtn.enabled = false;
		Singleton<MissionMgr>.Instance().GainAward(m_mission.Id, data =>
		{
			m_bcAwardBtn.enabled = true;
			if (data.Length <= 0) return;
			// The result code comes from the result field of the first returned object, defaults
			// to -1 when absent, and is read as a MissionStatus.
			var status = (MissionStatus)Utils.GetInt((JsonObject)data[0],"result", -1);
			if (status == MissionStatus.FREEGOLDLIMIT)
			{
				Singleton<UIPopsMgr>.Instance().ShowVipLimitPop();
			}
			else
			{
                // A FINISHED or INVALID result counts as a successful claim; any other result
                // leaves the row unchanged.
                if (status == MissionStatus.FINISHED || status == MissionStatus.INVALID)
                {
                    Singleton<UIPopsMgr>.Instance().CreateAwardPop(m_award);
                    m_mission.Status = MissionStatus.GAINED;
                    InitStatus(m_mission.Status);
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Fresh_Mission_Status, m_mission);
                    //任务领取时，判断是否存在下一阶段任务
                    if (m_mission.Template.Next > 0)
                    {
                        // A next stage is shown only if its template exists. The row itself is
                        // reused for it: the panel first re-keys it through Callback, then
                        // InitMission redraws it.
                        var m1 = TemplateMgr<MissionTemplateMgr, MissionTemplate>.Dic[m_mission.Template.Next];
                        if (m1 == null)
                            return;
                        Callback(this.transform, Singleton<MissionMgr>.Instance().Get(m_mission.Template.Next));
                        InitMission(Singleton<MissionMgr>.Instance().Get(m_mission.Template.Next));
                    }
                }

			}


		});
	}
	/// <summary>
	/// 初始化奖励列表
	/// </summary>
	/// <param name="items">Items.</param>
	private void InitAwards(List<Item> items)
	{
		// Old award icons are destroyed and the grid's child list is cleared before new icons are
		// made, one per item.
		List<Transform> children = m_awardList.GetComponent<UIGrid>().GetChildList();
		foreach (Transform v in children)
		{
				DestroyObject(v.gameObject);
		}
		m_awardList.GetComponent<UIGrid> ().GetChildList ().Clear ();
		var m1 = items.GetEnumerator();
		var index = 0;
		while (m1.MoveNext())
		{
			var v = Instantiate(m_awardPref);
			v.transform.parent = m_awardList;
			v.transform.localPosition = Vector3.zero;
			v.transform.localScale = Vector3.one;
			v.GetComponent<UIItemIcon>().Set(m1.Current,false);
			index++;
		}
		// Asks the grid to lay out the new icons.
		m_awardList.GetComponent<UIGrid>().repositionNow = true;
		
	}
	
}
