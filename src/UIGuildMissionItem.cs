/*
 * One row of the guild mission list: it shows a task template's description, contribution value,
 * rewards and progress, and one of three action buttons chosen by the mission status. InitView
 * fills the row from a GuildMissionInfo and its TaskTemplate, and the mission-item notification
 * re-runs it for the row whose template matches. The action button performs the task's jump while
 * DOING, requests the reward at FINISH_NONAWARD, or shows a popup at END. OnChangeView moves the
 * row to END after a successful claim.
 */
using System.Collections.Generic;
using UnityEngine;

using FrameWork;
using SimpleJson;

public class UIGuildMissionItem : MonoBehaviour
{
    [NguiBufField(0)]
	UILabel m_labMissionName;
	[NguiBufField(1)]
	UILabel m_labMissionCBValue;
	[NguiBufField(2)]
	UIProgressBar m_proNotFinish;
    [NguiBufField(3)]
	UILabel m_labNotFinish;
	[NguiBufField(4)]
	UIProgressBar m_proFinish;
	[NguiBufField(5)]
	UILabel m_labFinish;
	[NguiBufField(6)]
	Transform m_tfButtonStatus2;
	[NguiBufField(7)]
	Transform m_tfButtonStatus1;
	[NguiBufField(8)]
	Transform m_tfButtonStatus3;
	[NguiBufField(9)]
    Transform m_tfMissionBtn;
    [NguiBufField(10)]
    Transform m_awardList;
    //奖励的item；
    public GameObject m_awardPref;
    GuildMissionInfo m_MissionInfo;
	TaskTemplate m_itTask;
	Transform[] m_tfButtonStatus;
	/// <summary>
	/// Public so that UIGuildMission's sort can read it; it always holds the status last shown.
	/// </summary>
	public int m_status;
	BoxCollider m_bcMissionBtn;
	void Awake()
	{
		NguiBuf.Instance.DeSerilize(this, this.gameObject);
        m_tfMissionBtn.OnClick(OnMissionBtn, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		
        m_bcMissionBtn = m_tfMissionBtn.GetComponent<BoxCollider>();

		// Index i-1 holds the button for status value i, so statuses 1 to 3 each show one button
		// and any other value hides all three.
		m_tfButtonStatus = new Transform [3];
		m_tfButtonStatus[0] = m_tfButtonStatus1;
		m_tfButtonStatus[1] = m_tfButtonStatus2;
		m_tfButtonStatus[2] = m_tfButtonStatus3;

		Utils.Register(UIGameMsgType.UINotify_Update_GuildMissionItem, this, ChangeBoxItemView);
        
    }

    public void ChangeBoxItemView(object obj)
	{
		// Every row receives this broadcast; null payloads are ignored, and only the row whose
		// template ID matches the info's ID redraws.
		if (obj!=null)
		{
			GuildMissionInfo info = (GuildMissionInfo)obj;
			if (info.ID == m_itTask.TemplateId)
			{
				InitView(info);
			}
		}    
    }

	public void InitView(GuildMissionInfo MissionInfo)
	{
		m_itTask = TemplateMgr <TaskTemplateMgr, TaskTemplate>.Dic[MissionInfo.ID];
		InitAwards(m_itTask.Awards);
		m_labMissionName.text = m_itTask.Desc;
		m_labMissionCBValue.text = string.Format((Localization.Get("TEXT_GUILD_VALUE_CONTRIBUTION")),m_itTask.Guildexp);
		m_MissionInfo =MissionInfo;
		m_status = MissionInfo.Status;

		// DOING shows the unfinished bar and label, and any other status shows the finished pair,
		// so only one pair is active at a time.
		if (MissionInfo.Status != (int)GuildMission_Status.DOING)
		{
			Utils.SetActive(m_proNotFinish.transform, false);
			Utils.SetActive(m_labNotFinish.transform, false);
				
			Utils.SetActive(m_proFinish.transform, true);
			Utils.SetActive(m_labFinish.transform, true);
			m_proFinish.value = MissionInfo.Progress / m_itTask.Progress;
			m_labFinish.text = string.Format((Localization.Get("TEXT_BACKSLASH")), MissionInfo.Progress, m_itTask.Progress);
		}
		else
		{
			Utils.SetActive(m_proNotFinish.transform, true);
			Utils.SetActive(m_labNotFinish.transform, true);
				
			Utils.SetActive(m_proFinish.transform, false);
			Utils.SetActive(m_labFinish.transform, false);
			// Both operands are cast so the bar gets a fraction, e.g. progress 3 of 5 gives 0.6.
			m_proNotFinish.value = (float)MissionInfo.Progress / (float)m_itTask.Progress;
			m_labNotFinish.text = string.Format((Localization.Get("TEXT_BACKSLASH")), MissionInfo.Progress, m_itTask.Progress);
		}

		for (int i = 1; i < m_tfButtonStatus.Length+1; i++)
		{
			if (i == m_MissionInfo.Status)
			{
				Utils.SetActive(m_tfButtonStatus[i - 1], true);
			}
			else
			{
				Utils.SetActive(m_tfButtonStatus[i - 1], false);
			}
		}

	}
    
	public void OnChangeView()
	{
		// The stored info is updated along with m_status, so a later button press takes the END
		// branch and the grid sort sees the new status.
		m_MissionInfo.Status = (int)GuildMission_Status.END;
		m_status = (int)GuildMission_Status.END;
		for (int i = 1; i < m_tfButtonStatus.Length+1; i++)
		{
			if (i == m_MissionInfo.Status)
			{
				Utils.SetActive(m_tfButtonStatus[i - 1], true);
			}
			else
			{
				Utils.SetActive(m_tfButtonStatus[i - 1], false);
			}
		}
	}

    //去完成任务，需要解析goto协议
    void OnGoto()
    {
		// TurnNotify is a JSON object whose keys are UIGameMsgType names and whose values are sent
		// as payloads; Enum.Parse throws for a key that is not such a name. An empty TurnNotify
		// falls back to TurnRoomId, and with neither one the popup is shown and no panel switching
		// happens.
		if (m_itTask.TurnNotify != string.Empty)
        {
            var obj2 = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(m_itTask.TurnNotify);
            foreach (var item in obj2.Keys)
            {
                var cmd = (UIGameMsgType)System.Enum.Parse(typeof(UIGameMsgType), item.ToString());
                Singleton<GameMgr>.Instance().Notify(cmd, obj2[item.ToString()]);  
            }

        }
        else if (m_itTask.TurnRoomId>0)
        {
            MonoSingleton<NetMgr>.Instance().RequestEnterRoom((GameType)m_itTask.TurnRoomId);
        }
        else
        {
            //100399 (玩法未开启)
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("POPS_GUILD_MESSAGE_23");
            return;
        }

        // The guild-hall switch is skipped when the jump itself targets the red-packet message;
        // the mission switch message is sent after every jump that gets this far.
        if (!m_itTask.TurnNotify.Contains("UINotify_Switch_GuildRedPacket"))
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Switch_GuildHall);
        }
		Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Switch_GuildMission);
	}

    //领取奖励
    public void OnGetAward()
    {
		// The collider stays disabled while the request is pending, so repeated taps cannot send
		// duplicate claims. It is turned back on only on failure and stays off after success.
		m_bcMissionBtn.enabled = false;
        Singleton<GuildMgr>.Instance().GetMissionAward(m_MissionInfo.ID, (IsGetAward) =>
            {      
                if (IsGetAward)
                {
                    OnChangeView();
                    //领取奖励成功后要刷新公会个人信息界面
					Singleton<GuildMgr>.Instance().GetSelfInfo();

                    //领取奖励成功后播放领取动画
					Singleton<UIPopsMgr>.Instance().CreateAwardPop(m_itTask.Awards);
                }
                else
                {
                    m_bcMissionBtn.enabled = true;
                }
              
            });
    }

	void OnMissionBtn(object obj)
	{	
		switch (m_MissionInfo.Status)
		{
		case (int)GuildMission_Status.DOING:
			OnGoto();
			break;
		case (int)GuildMission_Status.FINISH_NONAWARD:
			OnGetAward();
			break;
		case (int)GuildMission_Status.END:
			// The collider is disabled here as well, and InitView never turns it back on.
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("POPS_GUILD_MESSAGE_24");
			m_bcMissionBtn.enabled = false;
			break;
		}
	}
    
    /// <summary>
    /// 初始化奖励信息
    /// </summary>
    /// <param name="items"></param>
    void InitAwards(List<Item> items) 
    {
        //首先清除旧的奖励item
        List<Transform> childList = m_awardList.GetComponent<UIGrid>().GetChildList();
        foreach (var item in childList)
        {
            // Unity defers Destroy to the end of the frame, so the old children still exist while
            // the new ones are added.
            UnityEngine.Object.DestroyObject(item.gameObject);
        }

        m_awardList.GetComponent<UIGrid>().GetChildList().Clear();


        //重新生成奖励item
        var enumerator = (items).GetEnumerator();
        while (enumerator.MoveNext())
        {
            GameObject award = GameObject.Instantiate(m_awardPref) as GameObject;

            // Assigning parent keeps the world transform, so the local position and scale are
            // reset to make the icon a plain grid cell.
            award.transform.parent = m_awardList;
            award.transform.localPosition = Vector3.zero;
            award.transform.localScale = Vector3.one;

            award.GetComponent<UIItemIcon>().Set(enumerator.Current, false);
        }
        // The grid lays out the new icons on its next update, not immediately.
        m_awardList.GetComponent<UIGrid>().repositionNow = true;


    }
    
}
