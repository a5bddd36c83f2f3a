/*
 * Drives the end-of-match panel for a prize room in one of two modes: SetReStartGameUI shows quit
 * and restart buttons plus entry requirements read from the room's detail, while TimeIsNotEnough
 * shows only scores and an Ensure button that closes. m_prizeRoom must be set before either call,
 * since the requirement lookup and every button action read its RoomID, Type and Status. Restart
 * routes through OnYes by match type to register, cancel registration or re-enter the room over
 * the network. Each frame, Update finds the room in RoomMgr's list, compares its status with the
 * one the active mode expects, and destroys the panel when they no longer match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FrameWork;

/// <summary>
/// 　描  述：比赛重开
/// </summary>
public class UIReStartGame : MonoBehaviour
{
    /// <summary>
    /// 比赛重开
    /// </summary>
    bool m_isReStart = false;

    /// <summary>
    /// Set by TimeIsNotEnough; together with m_isReStart it selects which status check Update
    /// applies, and both are cleared whenever the panel closes itself.
    /// </summary>
    bool m_isTimeNotEnough = false;

    /// <summary>
    /// Room this panel acts on, assigned from outside before SetReStartGameUI or TimeIsNotEnough,
    /// which read its RoomID and type.
    /// </summary>
    public PrizeRoom m_prizeRoom;

    Transform m_quitButton;
    Transform m_reStartButton;
    Transform m_ensure;

    Transform m_challengeNumObj;
    UILabel m_challengeNumLabel;

    Transform m_roomTopScore;
    UILabel m_roomTopScoreLabel;

    Transform m_roomTopRank;
    UILabel m_roomTopRankLabel;

    Transform m_challengeNeed;
    UILabel m_challengeNeedLabel;

    /// <summary>
    /// Template cloned under Grid once per displayed entry requirement.
    /// </summary>
    public Transform m_reStartNeedObj;
    /// <summary>
    /// Clones made from m_reStartNeedObj; they are destroyed and the list cleared on every
    /// SetReStartGameUI call, so repeated calls do not stack entries.
    /// </summary>
    List<Transform> m_limitObjList = new List<Transform>();
    Transform m_grid;

    Transform m_isReStartOrNot;
    Transform m_timeIsNotEnough;

    /// <summary>
    /// Latest copy of this room found in RoomMgr's list during Update; the status checks read its
    /// Type and Status.
    /// </summary>
    PrizeRoom m_netPrizeRoom;

    /// <summary>
    /// Children are resolved by fixed names, which must match the prefab hierarchy.
    /// </summary>
    void Awake()
    {
        m_quitButton = transform.Find("Quit");
        m_reStartButton = transform.Find("ReStart");
        m_challengeNumObj = transform.Find("CanChallengeNum");
        m_challengeNumLabel = m_challengeNumObj.GetComponent<UILabel>();

        m_roomTopScore = transform.Find("RoomTopScore");
        m_roomTopScoreLabel = m_roomTopScore.GetComponent<UILabel>();

        m_roomTopRank = transform.Find("RoomTopRank");
        m_roomTopRankLabel = m_roomTopRank.GetComponent<UILabel>();

        m_challengeNeed = transform.Find("ChallengeNeed");
        m_challengeNeedLabel = m_challengeNeed.GetComponent<UILabel>();

        m_ensure = transform.Find("Ensure");

        m_isReStartOrNot = transform.Find("isRestartOrNot");
        m_timeIsNotEnough = transform.Find("TimeIsNotEnough");

        m_grid = transform.Find("Grid");
    }

    public void SetReStartGameUI(int topScore, int topRank, int num)
    {
        // Restart mode: Update will close the panel once the room leaves its enterable status.
        m_isReStart = true;
        m_isTimeNotEnough = false;

        m_quitButton.gameObject.SetActive(true);
        m_reStartButton.gameObject.SetActive(true);
        m_challengeNumObj.gameObject.SetActive(true);
        m_roomTopScore.gameObject.SetActive(true);
        m_roomTopRank.gameObject.SetActive(true);
        m_challengeNeed.gameObject.SetActive(true);
        m_ensure.gameObject.SetActive(false);

        m_isReStartOrNot.gameObject.SetActive(false);
        m_timeIsNotEnough.gameObject.SetActive(false);
        Debuger.Log("请求的RoomID" + m_prizeRoom.RoomID);
        // Assigning onClick replaces any earlier handler, so calling this again does not stack
        // callbacks.
        UIEventListener.Get(m_quitButton.gameObject).onClick = Quit;
        UIEventListener.Get(m_reStartButton.gameObject).onClick = ReStart;

        if (m_limitObjList != null)
        {
            foreach (Transform item in m_limitObjList)
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }
            m_limitObjList.Clear();
        }
        // Requirements come from the room detail held by RoomMgr, looked up by this room's id, not
        // from m_prizeRoom itself.
        PrizeRoomDetail detail = Singleton<RoomMgr>.Instance().PrizeRoomById(m_prizeRoom.RoomID).detail;

        SimpleJson.JsonObject json = detail.roomLimit;
        int index = 0;
        // Each roomLimit key is mapped to an item id for display: 2001 to 1001, 2002 to 2001, 2003
        // to 1101, fatigue or 1201 to 1201; 1001, 1003, 1004 and 1005 keep -1 and are skipped; any
        // other key is parsed as the id. For example key 2002 with value 5 yields one entry whose
        // text is Utils.GetLabelById(2001), then the literal 0x0, then 5.
        foreach(string key in json.Keys)
        {
           int ID= Utils.TryParseInt(key);
           int item = -1;
           if (key == "2001")
           {
               item = 1001;
           }
           else if (key == "2002")
           {
               item = 2001;
           }
           else if (key == "2003")
           {
               item = 1101;
           }
           else if ((key == "fatigue") || (key == "1201"))
           {
               item = 1201;
           }
           else if (key != "1005" && key != "1004" && key != "1003" && key != "1001")
           {
               item = Utils.TryParseInt(key);
           }

           // Only positive ids produce an entry, so skipped keys and keys whose parsed value is
           // not positive add nothing; index counts only created entries, naming them 1001, 1002,
           // 1003 and so on.
           if (item > 0)
           {
               index++;
               GameObject childGo = NGUITools.AddChild(m_grid.gameObject, m_reStartNeedObj.gameObject);
               m_limitObjList.Add(childGo.transform);
               childGo.transform.localScale = Vector3.one;
               childGo.name = "100" + index.ToString();
               Debuger.Log("物品Id" + ID);

               // The value shown is read with the original key, so it belongs to the key, not to
               // the mapped id.
               childGo.GetComponent<UILabel>().oldText = Utils.GetLabelById(item) + "0x0" + json[key];
               childGo.GetComponent<UILabel>().depth = 100;
               childGo.GetComponent<UILabel>().fontSize = 15;
           }
        }
        // One to three entries are laid out at x 0, 118 and 235; with more than three, positions
        // are left unchanged.
        if (m_limitObjList.Count == 1)
        {
            m_limitObjList[0].transform.localPosition = Vector3.zero; ;
        }
        else if (m_limitObjList.Count == 2)
        {
            m_limitObjList[0].transform.localPosition = new Vector3(0, 0, 0);;
            m_limitObjList[1].transform.localPosition = new Vector3(118, 0, 0);;
        }
        else if (m_limitObjList.Count == 3)
        {
            m_limitObjList[0].transform.localPosition = Vector3.zero; ;
            m_limitObjList[1].transform.localPosition = new Vector3(118, 0, 0);;
            m_limitObjList[2].transform.localPosition = new Vector3(235, 0, 0);;
        }

        m_roomTopScoreLabel.text = topScore.ToString();
        m_roomTopRankLabel.text = topRank.ToString();
        m_challengeNumLabel.text = num.ToString();
    }

    /// <summary>
    /// Time-out mode: only the scores and Ensure stay visible, and Ensure closes the panel through
    /// Quit; Update closes it earlier if the room leaves its not-enterable status.
    /// </summary>
    public void TimeIsNotEnough(int topScore, int topRank, int needMoney = 0, int num = 0)
    {
        m_isReStart = false;
        m_isTimeNotEnough = true;

        m_quitButton.gameObject.SetActive(false);
        m_reStartButton.gameObject.SetActive(false);
        m_challengeNumObj.gameObject.SetActive(false);
        m_roomTopScore.gameObject.SetActive(true);
        m_roomTopRank.gameObject.SetActive(true);
        m_challengeNeed.gameObject.SetActive(false);
        m_ensure.gameObject.SetActive(true);

        m_isReStartOrNot.gameObject.SetActive(false);
        m_timeIsNotEnough.gameObject.SetActive(true);

        m_roomTopScoreLabel.text = topScore.ToString();
        m_roomTopRankLabel.text = topRank.ToString();

        UIEventListener.Get(m_ensure.gameObject).onClick = Quit;
    }

    /// <summary>
    /// Shared by the Quit and Ensure buttons; clearing both flags stops Update from polling before
    /// the deferred destroy takes effect.
    /// </summary>
    void Quit(object obj)
    {
        m_isReStart = false;
        m_isTimeNotEnough = false;
        UnityEngine.Object.Destroy(gameObject);
    }

    void ReStart(object obj)
    {
        OnYes();
    }

    /// <summary>
    /// Dispatch on match type; a type other than the three handled ones makes the restart click do
    /// nothing.
    /// </summary>
    void OnYes()
    {
        Debuger.Log("结束ReStart" + m_prizeRoom.Type + m_prizeRoom.Status);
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
    }

    /*
     * 全天开赛
     * 可进入状态1
     * 不可进入2
     */
    void UpdateWholeDayOpen()
    {
        // Whole-day rooms skip registration; OnEnterMatchRoom sends the request only when Status
        // is 1, so other statuses just close the panel.
        OnEnterMatchRoom();
    }

    /*
     * 定时开赛
     * 未报名未进入1
     * 报名1未进入2
     * 可进入状态3
     * 不可进入状态4
     */
    void UpdateDependTimeOpen()
    {
        // Statuses 1 and 2 toggle registration: unregistered players register and registered ones
        // cancel. Statuses 3 and 4 act only when registered, and OnEnterMatchRoom sends the enter
        // request only for status 3, so status 4 just closes the panel.
        Debuger.Log("定时大奖赛是否注册" + m_prizeRoom.IsRegistration + "状态是" + m_prizeRoom.Status);
        if (m_prizeRoom.Status == 1)
        {
            if (m_prizeRoom.IsRegistration == 0)
            {
                OnApplyMatchRoom();
            }
            else if (m_prizeRoom.IsRegistration== 1)
            {
                OnCancelApplyMatchRoom();
            }
        }
        else if (m_prizeRoom.Status == 2)
        {
            if (m_prizeRoom.IsRegistration == 0)
            {
                OnApplyMatchRoom();
            }
            else if (m_prizeRoom.IsRegistration == 1)
            {
                OnCancelApplyMatchRoom();
            }
        }
        else if (m_prizeRoom.Status == 3)
        {
            Debuger.Log("定时大奖赛进入条件状态是3");
            if (m_prizeRoom.IsRegistration == 1)
            {
                OnEnterMatchRoom();
            }
        }
        else if (m_prizeRoom.Status == 4)
        {
            if (m_prizeRoom.IsRegistration == 1)
            {
                OnEnterMatchRoom();
            }
        }
    }

    void UpdateDepenPeopleOpen()
    {
        // Status 1 toggles registration; statuses 2 and 3 act only when registered, and since
        // OnEnterMatchRoom sends the request only for status 2, status 3 just closes the panel.
        if (m_prizeRoom.Status == 1)
        {
            if (m_prizeRoom.IsRegistration == 0)
            {
                OnApplyMatchRoom();
            }
            else if (m_prizeRoom.IsRegistration == 1)
            {
                OnCancelApplyMatchRoom();
            }
        }
        else if (m_prizeRoom.Status == 2)
        {
            if (m_prizeRoom.IsRegistration == 1)
            {
                OnEnterMatchRoom();
            }
        }
        else if (m_prizeRoom.Status == 3)
        {
            if (m_prizeRoom.IsRegistration == 1)
            {
                OnEnterMatchRoom();
            }
        }
    }

    void OnEnterMatchRoom()
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_002_SELECTROOM);
        // Each check pairs a type with its enterable status (whole-day 1, timed 3, by-people 2);
        // at most one matches, and the panel is destroyed whether or not a request was sent.
        if (m_prizeRoom.Type == PrizeMatchType.WHOLE_DAY_OPEN && m_prizeRoom.Status == 1)
        {
            Debuger.Log("进入全天大奖赛比赛比赛RoomID是" + m_prizeRoom.RoomID);
            NetMgr.Instance().OnEnterPrizeRoomAgain(m_prizeRoom.RoomID);
        }
        if (m_prizeRoom.Type == PrizeMatchType.DEPEND_TIME_OPEN && m_prizeRoom.Status == 3)
        {
            NetMgr.Instance().OnEnterPrizeRoomAgain(m_prizeRoom.RoomID);
        }
        if (m_prizeRoom.Type == PrizeMatchType.DEPEND_PEOPLE_OPEN && m_prizeRoom.Status == 2)
        {
            NetMgr.Instance().OnEnterPrizeRoomAgain(m_prizeRoom.RoomID);
        }
        UnityEngine.Object.Destroy(gameObject);
    }

    void OnApplyMatchRoom()
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_002_SELECTROOM);
        // Registering or cancelling leaves the panel open; it then closes through the buttons or
        // through Update's status check.
        NetMgr.Instance().RequestRegistration(m_prizeRoom.RoomID, false);
    }

    void OnCancelApplyMatchRoom()
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_002_SELECTROOM);
        NetMgr.Instance().RequestCancelRegistration(m_prizeRoom.RoomID);
    }
    void Update()
    {
        // Restart mode closes the panel when the room is no longer enterable: whole-day status
        // other than 1, timed other than 3, by-people other than 2. A room missing from the list
        // leaves the panel open.
        if (m_isReStart)
        {
            List<PrizeRoom> prizeRoomList = Singleton<RoomMgr>.Instance().PrizeRoomList;
            foreach (PrizeRoom item in prizeRoomList)
            {
                if (item.RoomID == m_prizeRoom.RoomID)
                {
                    m_netPrizeRoom = item;
                    if (m_netPrizeRoom.Type == PrizeMatchType.WHOLE_DAY_OPEN)
                    {
                        if (m_netPrizeRoom.Status != 1)
                        {
                            Debuger.Log("此时对UI销毁roomID" + m_prizeRoom.RoomID + "状态" + m_prizeRoom.Status);
                            // Clearing both flags keeps later frames from running the checks again
                            // on a panel already queued for destruction.
                            m_isReStart = false;
                            m_isTimeNotEnough = false;
                            UnityEngine.Object.Destroy(gameObject);
                        }
                    }
                    else if (m_netPrizeRoom.Type == PrizeMatchType.DEPEND_TIME_OPEN)
                    {
                        if (m_netPrizeRoom.Status != 3)
                        {
                            Debuger.Log("此时对UI销毁roomID" + m_prizeRoom.RoomID + "状态" + m_prizeRoom.Status);
                            m_isReStart = false;
                            m_isTimeNotEnough = false;
                            UnityEngine.Object.Destroy(gameObject);
                        }
                    }
                    else if (m_netPrizeRoom.Type == PrizeMatchType.DEPEND_PEOPLE_OPEN)
                    {
                        if (m_netPrizeRoom.Status != 2)
                        {
                            Debuger.Log("此时对UI销毁roomID" + m_prizeRoom.RoomID + "状态" + m_prizeRoom.Status);
                            m_isReStart = false;
                            m_isTimeNotEnough = false;
                            UnityEngine.Object.Destroy(gameObject);
                        }
                    }
                }
            }
        }
        // Time-out mode expects the not-enterable statuses instead: whole-day 2, timed 4,
        // by-people 3; any other status closes the panel.
        if (m_isTimeNotEnough)
        {
            List<PrizeRoom> prizeRoomList = Singleton<RoomMgr>.Instance().PrizeRoomList;
            foreach (PrizeRoom item in prizeRoomList)
            {
                if (item.RoomID == m_prizeRoom.RoomID)
                {
                    m_netPrizeRoom = item;
                    if (m_netPrizeRoom.Type == PrizeMatchType.WHOLE_DAY_OPEN)
                    {
                        if (m_netPrizeRoom.Status != 2)
                        {
                            Debuger.Log("此时对UI销毁roomID" + m_prizeRoom.RoomID + "状态" + m_prizeRoom.Status);
                            m_isReStart = false;
                            m_isTimeNotEnough = false;
                            UnityEngine.Object.Destroy(gameObject);
                        }
                    }
                    else if (m_netPrizeRoom.Type == PrizeMatchType.DEPEND_TIME_OPEN)
                    {
                        if (m_netPrizeRoom.Status != 4)
                        {
                            Debuger.Log("此时对UI销毁roomID" + m_prizeRoom.RoomID + "状态" + m_prizeRoom.Status);
                            m_isReStart = false;
                            m_isTimeNotEnough = false;
                            UnityEngine.Object.Destroy(gameObject);
                        }
                    }
                    else if (m_netPrizeRoom.Type == PrizeMatchType.DEPEND_PEOPLE_OPEN)
                    {
                        if (m_netPrizeRoom.Status != 3)
                        {
                            Debuger.Log("此时对UI销毁roomID" + m_prizeRoom.RoomID + "状态" + m_prizeRoom.Status);
                            m_isReStart = false;
                            m_isTimeNotEnough = false;
                            UnityEngine.Object.Destroy(gameObject);
                        }
                    }
                }
            }
        }
    }
}
