/*
 * Guild mission popup: it shows the player's guild experience against the task-box thresholds, a
 * grid of box items and a sorted grid of mission rows, both rebuilt from GuildMgr data through
 * simple pools. Awake binds the buttons, installs the custom sort and subscribes to self-info and
 * mission-list updates, which rebuild the boxes and the missions. OnEnable rebuilds both. The
 * collect-all button sends one award request for each mission whose status is FINISH_NONAWARD and
 * updates the matching row when its reply succeeds.
 */
using System.Collections;
using UnityEngine;
using FrameWork;

public class UIGuildMission : UIPopView
{
    [NguiBufField(0)]
	UILabel m_labWeekCBValue;
	[NguiBufField(1)]
	UIProgressBar m_progress;
    [NguiBufField(2)]
    Transform m_tfMissionDesBtn;
    [NguiBufField(3)]
    Transform m_tfGetAward;
    [NguiBufField(4)]
	Transform m_close;
    [NguiBufField(5)]
	UIScrollView m_missionScrollview;
    [NguiBufField(6)]
	UIGrid m_missionGrid;
    [NguiBufField(7)]
	Transform m_tfmissionItem;
    [NguiBufField(8)]
	UIGrid m_boxGrid;
    [NguiBufField(9)]
	Transform m_tfboxItem;

    Utils.SimplePool<UIGuildMissionItem> m_missionPool;
    Utils.SimplePool<UIGuildBoxItem> m_missionBoxPool;
    
    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, this.gameObject);

        m_close.OnClick((GameObject go) =>
        {
            Utils.SetActive(transform, false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        m_tfMissionDesBtn.OnClick((GameObject go) =>
           {
               Singleton<UIPopsMgr>.Instance().ShowRuleDescribe("TEXT_GUILD_TITLE_MISSIONDES", "TEXT_GUILD_LABEL_48");
           }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_tfGetAward.OnClick(OnGetAllAward, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        m_missionPool = new Utils.SimplePool<UIGuildMissionItem>(m_tfmissionItem);
        m_missionBoxPool = new Utils.SimplePool<UIGuildBoxItem>(m_tfboxItem);

        // Set before any Reposition so that every layout of the mission grid goes through
        // SortGuildMission.
        m_missionGrid.sorting = UIGrid.Sorting.Custom;
        m_missionGrid.onCustomSort = SortGuildMission;

        //注册事件
        Utils.Register(UIGameMsgType.UINotify_Update_GuildSelfInfo, this, UpdateBox);
        Utils.Register(UIGameMsgType.UINotify_Update_GuildMissionList, this, UpdateMission);
    }

    /// <summary>
    /// The key for a finished (END) mission is END itself; for any other mission it is END minus
    /// its status. Keys are compared as strings, so the order follows their text rather than their
    /// numeric value.
    /// </summary>
    private int SortGuildMission(Transform a, Transform b)
    {
        string ai = (a.GetComponent<UIGuildMissionItem>().m_status == (int)GuildMission_Status.END ? (int)GuildMission_Status.END : (int)GuildMission_Status.END - a.GetComponent<UIGuildMissionItem>().m_status).ToString();
        string bi = (b.GetComponent<UIGuildMissionItem>().m_status == (int)GuildMission_Status.END ? (int)GuildMission_Status.END : (int)GuildMission_Status.END - b.GetComponent<UIGuildMissionItem>().m_status).ToString();

        return ai.CompareTo(bi);
    }

    private void OnGetAllAward(object obj)
    {
       
        // Requests go out in a loop without waiting for replies, and each callback acts on its
        // own, so some missions can be claimed while others fail.
        foreach (var item in Singleton<GuildMgr>.Instance().GuildMissionlList)
        {  
            if (item.Status == (int)GuildMission_Status.FINISH_NONAWARD)
            {
                // The template is looked up before the request so that the callback can show its
                // Awards and find its row.
                var itTask = TemplateMgr<TaskTemplateMgr, TaskTemplate>.Dic[item.ID];
                
                Singleton<GuildMgr>.Instance().GetMissionAward(item.ID, (IsGetAward) =>
                    {
                        // On success the row is found by GameObject name, which UpdateMission sets
                        // to the mission ID, so Find only succeeds when the template's TemplateId
                        // equals that ID.
                        if (IsGetAward)
                        {
                            //领取奖励成功后要刷新公会个人信息界面
                            Singleton<GuildMgr>.Instance().GetSelfInfo();

                            //领取奖励成功后播放领取动画
                            Singleton<UIPopsMgr>.Instance().CreateAwardPop(itTask.Awards);

                            (m_missionGrid.transform.Find((itTask.TemplateId).ToString())).GetComponent<UIGuildMissionItem>().OnChangeView();
                        }

                    });
            }

        }

    }

	/// <summary>
	/// Maps a value onto a bar on which the k-th of N sorted thresholds sits at k/N, interpolating
	/// linearly between neighbours. It inserts _num into the caller's list and sorts it. E.g.
	/// thresholds 100,300,600 and 200 give [100,200,300,600], index 1, (1+(200-100)/(300-100))/3 =
	/// 0.5. A value of 50 gives 50/100/3 ≈ 0.167, and a value of 100 takes the first matching index
	/// and gives 1/3.
	/// </summary>
	public float GetInequalityProgress(ArrayList _list,int _num)
	{
	   _list.Add(_num);
	   _list.Sort();

	   int nIndex = _list.IndexOf(_num);
      
		if(nIndex == 0)
		{
			return (float)_num / (float)Utils.TryParseInt(_list[1]) * (1.0f / (float)(_list.Count - 1));
		}

		if(nIndex == _list.Count-1)
		{
			return 1;
		}
        
		float end =	(nIndex + (float)(_num - Utils.TryParseInt(_list[nIndex - 1])) / (float)(Utils.TryParseInt(_list[nIndex + 1]) - Utils.TryParseInt(_list[nIndex - 1]))) * (1.0f / (float)(_list.Count - 1));
		return end;
    
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
        UpdateMission();

        UpdateBox();
    }

    
    /// <summary>
    /// 更新额外任务宝箱
    /// </summary>
    void UpdateBox(object obj=null)
    {
        ulong exp = Singleton<GuildMgr>.Instance().SelfMemberInfo.Experience;

		m_labWeekCBValue.text = exp.ToString();
        ArrayList tempList = new ArrayList();
	    foreach (var item in TemplateMgr<TaskBoxTemplateMgr, TaskBoxTemplate>.Dic.GetTotalDic)
        {
			tempList.Add(item.Exp);
        }
        m_progress.value = GetInequalityProgress(tempList,(int)exp);

        // Boxes are destroyed and recreated on every update, each named by its index so that names
        // stay unique in the grid.
        m_missionBoxPool.DestoryAll();
        for (int i = 0; i < Singleton<GuildMgr>.Instance().GuildBoxesList.Length; i++)
        {
          m_missionBoxPool.Create(i.ToString(), m_boxGrid.transform, Vector3.zero, i.ToString()).InitView(i,Singleton<GuildMgr>.Instance().GuildBoxesList[i], exp);
        }

        m_boxGrid.Reposition();
    }

    /// <summary>
    /// 更新任务信息
    /// </summary>
    void UpdateMission(object obj=null)
    {
        // Rows are rebuilt from scratch and named by mission ID, which is the name OnGetAllAward
        // later looks up.
        m_missionPool.DestoryAll();
        foreach (var item in Singleton<GuildMgr>.Instance().GuildMissionlList)
        {
            var itemCell =m_missionPool.Create(item.ID.ToString(), m_missionGrid.transform, Vector3.zero, item.ID.ToString());
				
			itemCell.InitView( item);
        }

        m_missionGrid.Reposition();
        // Reposition applies the custom sort, and resetting the scroll view afterwards brings the
        // list back to its start.
        m_missionScrollview.ResetPosition();
    }
}
