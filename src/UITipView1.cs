/*
 * Prize-match entry dialog: when enabled, it lists the selected prize room's entry requirements as
 * item icons. Its Yes button maps the room's match type, status and registration flag to a
 * register, cancel or enter request, then hides the dialog. The prizeRoom property must be set
 * before the object is enabled, because OnEnable reads m_prizeRoom at once. No closes the dialog
 * without sending anything.
 */
using System;
using SimpleJson;
using FrameWork;
using UnityEngine;

[AddComponentMenu("AwardRoom/UITipView1")]
public class UITipView1 : MonoBehaviour
{
    private PrizeRoom m_prizeRoom;
    private UIGrid m_grid;             

    public Transform m_imgwordPrefab;
  	private Utils.SimplePool<UIItemIcon> m_listPool;
    void Awake()
    {
        m_listPool = new Utils.SimplePool<UIItemIcon>(m_imgwordPrefab);
        Utils.OnClick(transform.Find("Bg/Container/YesBtn"), OnYes, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(transform.Find("Bg/Container/NoBtn"), OnClose, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_grid = transform.Find("Bg/Container/grid").GetComponent<UIGrid>();
    }
    void OnEnable()
    {
       UpdateContent();
    }
    private void UpdateContent()
    {
        // Reads roomLimit from the room that RoomMgr returns for this id, not from m_prizeRoom
        // itself.
        JsonObject  list = Singleton<RoomMgr>.Instance().PrizeRoomById(m_prizeRoom.RoomID).detail.roomLimit;
        Debuger.Log("RoomLimit:" + list);
        // Old icons are released first, so repeated enables do not stack entries.
        m_listPool.DestoryAll();
        foreach(string key in list.Keys)
        {
            Item item = null;
            // Keys become item template ids: 2001 to 1001, 2002 to 2001, 2003 to 1101, and fatigue
            // or 1201 to 1201. Keys 1001, 1003, 1004 and 1005 are skipped, and any other key is
            // parsed as the id itself. Example: a 2001 key with value 500 becomes Item(1001, 500),
            // pooled under the name 1001.
            if(key == "2001")
            {
                item = new Item(1001, Utils.GetInt(list, key, -1));
            }
            else if(key == "2002")
            {
                item = new Item(2001, Utils.GetInt(list, key, -1));
            }
            else if(key == "2003")
            {
                item = new Item(1101, Utils.GetInt(list, key, -1));
            }
            else if(key == "fatigue" || key == "1201")
            {
                item = new Item(1201, Utils.GetInt(list, key, -1));
            }
            else if(key == "1005" || key == "1004" || key == "1003" || key == "1001")
            {
                continue;
            }
            else
            {
                int id = Utils.TryParseInt(key);
                item = new Item(id, Utils.GetInt(list, key, -1));
            }

            // -1 is the fallback passed to GetInt, so entries without a value are dropped here, as
            // are zero amounts and items whose IsExist is false.
            if(item != null && item.IsExist && item.Num > 0)
            {
                var entity = m_listPool.Create(item.ItemTemplateId.ToString(), m_grid.transform, Vector3.zero, null);
                entity.Set(item, true);
            }
        }
        m_grid.Reposition();
    }
    /// <summary>
    /// 满足条件，立即参赛
    /// </summary>
    void OnYes(GameObject obj)
    {
        // Combinations the helpers below do not handle send nothing, but the dialog still hides
        // afterwards.
        if (m_prizeRoom.Type == PrizeMatchType.WHOLE_DAY_OPEN)
        {
            UpdateWholeDayOpen();
        }
        else if (m_prizeRoom.Type == PrizeMatchType.DEPEND_TIME_OPEN)
        {
            UpdateDependTimeOpen();
        }
        else if (m_prizeRoom.Type == PrizeMatchType.DEPEND_PEOPLE_OPEN)
        {
            UpdateDepenPeopleOpen();
        }
        transform.gameObject.SetActive(false);
    }
    /// <summary>
    /// 每天开放
    /// </summary>
    private void UpdateWholeDayOpen()
    {
        // Both status 1 and status 2 go to OnEnterMatchRoom, which registers for status 1 and
        // either sits down or warns for status 2.
        if (m_prizeRoom.Status == 1)   //未开赛
        {
            OnEnterMatchRoom();
        }
        else if (m_prizeRoom.Status == 2)       //报名中
        {
            OnEnterMatchRoom();
        }
        else if (m_prizeRoom.Status == 3)       //比赛中
        {
        }
        else if (m_prizeRoom.Status == -100)
        {
        }
    } 
    /// <summary>
    /// 按时间开赛
    /// </summary>
    private void UpdateDependTimeOpen()
    {
        // In status 1 and 2, IsRegistration 0 leads to a registration request and 1 to a
        // cancellation, so the same button toggles sign-up.
        if (m_prizeRoom.Status == 1)        //未开赛
        {
            //报名开关打开
            if (m_prizeRoom.IsRegistration == 0)
            {
                OnApplyMatchRoom(); 
            }
            else if (m_prizeRoom.IsRegistration == 1)
            {
                OnCancelApplyMatchRoom();
            }
        }
        else if (m_prizeRoom.Status == 2)        //报名中
        {
            //报名开关打开
            if (m_prizeRoom.IsRegistration == 0)
            {
                OnApplyMatchRoom(); 
            }
            else if (m_prizeRoom.IsRegistration == 1)
            {
                OnCancelApplyMatchRoom();
            }
        }
        else if (m_prizeRoom.Status == 3)    //比赛中
        {
            // Once the match is running or over, only a registered player (1) is sent in; an
            // unregistered one gets no action.
            if (m_prizeRoom.IsRegistration == 0)
            {
            }
            else if (m_prizeRoom.IsRegistration == 1)
            {
                OnEnterMatchRoom(); 
            }
        }
        else if (m_prizeRoom.Status == 4)     //比赛结束
        {
            if (m_prizeRoom.IsRegistration == 0)
            {
            }
            else if (m_prizeRoom.IsRegistration == 1)
            {
                OnEnterMatchRoom(); 
            }
        }
        else if (m_prizeRoom.Status == -100)   //已结束
        {
        }
    } 
    /// <summary>
    /// 按人开赛
    /// </summary>
    private void UpdateDepenPeopleOpen()
    {
        if (m_prizeRoom.Status == 1)        //未开赛
        {
          	//报名开关打开
            if (m_prizeRoom.IsRegistration == 0)
            {
                OnApplyMatchRoom(); 
            }
            else if (m_prizeRoom.IsRegistration == 1)
            {
                OnCancelApplyMatchRoom();  
            }
        }
        else if (m_prizeRoom.Status == 2)        //报名中
        {
          	//报名开关打开
            if (m_prizeRoom.IsRegistration == 0)
            {
            }
            else if (m_prizeRoom.IsRegistration == 1)
            {
                // In status 2 only a registered player is sent in; an unregistered one gets no
                // action.
                OnEnterMatchRoom();  
            }
        }
        else if (m_prizeRoom.Status == 3)     //比赛中
        {
            if (m_prizeRoom.IsRegistration == 0)
            {
            }
            else if (m_prizeRoom.IsRegistration == 1)
            {
                OnEnterMatchRoom();  
            }
        }
        else if (m_prizeRoom.Status == -100)   //已结束
        {
        }
    } 
    void OnClose(GameObject button)
    {
        transform.gameObject.SetActive(false);
    }
    /// <summary>
    /// 报名
    /// </summary>
    private void OnApplyMatchRoom()
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_002_SELECTROOM,false);
        MonoSingleton<NetMgr>.Instance().RequestRegistration(m_prizeRoom.RoomID, false);
    } 
    /// <summary>
    /// 取消报名
    /// </summary>
    private void OnCancelApplyMatchRoom()
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_002_SELECTROOM,false);
        MonoSingleton<NetMgr>.Instance().RequestCancelRegistration(m_prizeRoom.RoomID);
    } 
    /// <summary>
    /// 进入房间
    /// </summary>
    private void OnEnterMatchRoom()
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_002_SELECTROOM,false);
        // An all-day room in status 1 is registered with the second argument true instead of being
        // entered.
        if (m_prizeRoom.Type == PrizeMatchType.WHOLE_DAY_OPEN && m_prizeRoom.Status == 1)
        {
            MonoSingleton<NetMgr>.Instance().RequestRegistration(m_prizeRoom.RoomID, true);
            return;
        }
        else if (m_prizeRoom.Type == PrizeMatchType.WHOLE_DAY_OPEN && m_prizeRoom.Status == 2 && m_prizeRoom.IsRegistration == 0)
        {
            // An all-day room in status 2 with no registration shows the LessThan2M popup instead
            // of sitting down.
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("LessThan2M");
            return;
        }
        // Every other case sits down in any chair with chair changing allowed.
        MonoSingleton<NetMgr>.Instance().RequestSitdown(m_prizeRoom.RoomID, null, (int)ChairState.AnyChair, string.Empty, -1, string.Empty, (int)ChangeChair.canChangeChair);
    } 

    public PrizeRoom prizeRoom
    {
        get
        {
            return m_prizeRoom;
        }
        set
        {
            m_prizeRoom = value;
        }
    }
}
