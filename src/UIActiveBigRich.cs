/*
 * Drives a two-tab activity panel: a 28-cell board that a player token walks on, and a luck
 * ranking. Init and InitInfo fetch the activity state, build the cells into four grids, place the
 * token, and fill the tasks, counters, costs, rank and a scrolling log. A roll asks the server for
 * positions, then Moving walks the token cell by cell. OnStep applies the landed cell's effect,
 * which can chain another move, reset the board or, in auto mode, trigger the next roll. isMove
 * and isAutoRoll are shared across these steps and decide which buttons are enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using FrameWork;

public class UIActiveBigRichMan : UIActiveBase
{
    [SerializeField]
    UITexture m_texLogo;

    // First
    [SerializeField]
    Transform m_trToggle0;
    [SerializeField]
    Transform m_trToggle0Select;
    [SerializeField]
    Transform m_trToggle1;
    [SerializeField]
    Transform m_trToggle1Select;
    /// <summary>
    /// Index 0 is the board tab and index 1 the ranking tab; Show switches them by alpha only.
    /// </summary>
    [SerializeField]
    UIWidget[] m_trLists;

    [Header("First Part")]
    [SerializeField]
    Transform m_trItemStart;
    [SerializeField]
    Transform m_trItemEnd;
    [SerializeField]
    Transform m_trItemFunc;
    [SerializeField]
    Transform m_trItemAward;

    /// <summary>
    /// One pool per cell template; CreateStep picks the pool from the cell's type and funcType.
    /// </summary>
    Utils.SimplePool<Transform> mPool_Start;
    Utils.SimplePool<Transform> mPool_End;
    Utils.SimplePool<Transform> mPool_Func;
    Utils.SimplePool<Transform> mPool_Award;
    /// <summary>
    /// CreateSteps places cells into all four grids, so the array needs at least four entries.
    /// </summary>
    [SerializeField]
    UIGrid[] m_gdList;

    [SerializeField]
    Transform m_trBtnRoll;
    [SerializeField]
    Transform m_trBtnAutoRoll;

    [SerializeField]
    UILabel[] m_labList;
    [SerializeField]
    UIAutoScro m_lsLog;
    /// <summary>
    /// Indexed by task together with m_labTasksContent; ShowTask needs both at least as long as the
    /// server's task list.
    /// </summary>
    [SerializeField]
    UILabel[] m_labTasksInfo;
    [SerializeField]
    UILabel[] m_labTasksContent;
    [SerializeField]
    UILabel m_labRollCount;
    [SerializeField]
    UILabel m_labItemCount;
    [SerializeField]
    UILabel m_labBoxCount;
    [SerializeField]
    Transform m_trBox;
    [SerializeField]
    Transform m_trRedDot;

    [SerializeField]
    UISprite m_trCostIcon;
    [SerializeField]
    UILabel m_labCostNum;
    
    [SerializeField]
    UISprite m_spCostIcon2;

    // Second
    [Header("Second Part")]
    [SerializeField]
    UILabel m_labLuck;
    [SerializeField]
    UILabel m_labRank;
    [SerializeField]
    UIActiveRank m_arRankList;
    [SerializeField]
    UILabel m_labTime;

    /// <summary>
    /// Cell data in board order; its index matches _steps, so one token index looks up both the
    /// cell's Transform and its effect.
    /// </summary>
    List<ActiveInfo1023.StepInfo> _infos = new List<ActiveInfo1023.StepInfo>();

    List<Transform> _steps = new List<Transform>();

    /// <summary>
    /// Board index of the token, set by SetPlayerPos and advanced one cell at a time by Moving.
    /// </summary>
    int currentStep;
    /// <summary>
    /// True while a Moving walk runs; Move drops new requests while it is set.
    /// </summary>
    bool isMove;
    float currentTime;
    /// <summary>
    /// When true, each finished step schedules another Roll after one second.
    /// </summary>
    bool isAutoRoll;

    /// <summary>
    /// Replaced by the id passed to Init once its info response arrives; every later request uses
    /// it.
    /// </summary>
    int activityID = 102301;

    [SerializeField]
    Transform m_trPlayer;

    void Awake()
    {
        Utils.OnClickNoScale(m_trToggle0, o =>
        {
            Show(0);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClickNoScale(m_trToggle1, o =>
        {
            Show(1);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        mPool_Start = new Utils.SimplePool<Transform>(m_trItemStart);
        mPool_End = new Utils.SimplePool<Transform>(m_trItemEnd);
        mPool_Func = new Utils.SimplePool<Transform>(m_trItemFunc);
        mPool_Award = new Utils.SimplePool<Transform>(m_trItemAward);

        Utils.OnClick(m_trBtnRoll, Roll, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_trBtnAutoRoll, AutoRoll, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_trBox, OpenBox, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void OnEnable()
    {
        // The token stays hidden until Reset, reached through SetPos after the data arrives,
        // places and shows it.
        Utils.SetActive(m_trPlayer, false);
        Show(0);
    }

    void Show(int index)
    {
        // Any index other than 0 shows the ranking tab; each toggle swaps between its plain and
        // selected forms.
        if (index == 0)
        {
            m_trLists[0].alpha = 1;
            m_trLists[1].alpha = 0;

            Utils.SetActive(m_trToggle0, false);
            Utils.SetActive(m_trToggle0Select, true);

            Utils.SetActive(m_trToggle1, true);
            Utils.SetActive(m_trToggle1Select, false);
        }
        else
        {
            m_trLists[0].alpha = 0;
            m_trLists[1].alpha = 1;

            Utils.SetActive(m_trToggle0, true);
            Utils.SetActive(m_trToggle0Select, false);

            Utils.SetActive(m_trToggle1, false);
            Utils.SetActive(m_trToggle1Select, true);
        }


    }

    public override void InitView(int activeId)
    {
        Init(activeId);
    }

    void Init(int activeId)
    {
        Singleton<ActiveMgr>.Instance().GetActiveInfo(activeId, o =>
        {
            // Assigned before the null check, so even a failed fetch switches later requests to
            // this id.
            activityID = activeId;
            if (o == null)
            {
                return;
            }
            ActiveInfo1023 info = ActiveInfo1023.CreateFromJsonObject(o);
            // Dictionary values become board order in enumeration order; CreateSteps rejects
            // anything but exactly 28 cells.
            List<ActiveInfo1023.StepInfo> infos = new List<ActiveInfo1023.StepInfo>();
            foreach (var item in info.stepInfos)
            {
                infos.Add(item.Value);
            }
            CreateSteps(infos);

            // currentPos minus one is used as a _steps index, so server position 1 puts the token
            // on cell 0; the coroutine waits half a second before placing it.
            StartCoroutine(SetPos(info.currentPos - 1));

            ShowTask(info);

            LuaUtils.AddNetPic(m_texLogo.transform, info.logoImage);
            m_labTime.text = info.activeTime;
            SetRule(info.desc);

            // The red dot shows when the first remaining-cost count is 500 or more: 499 hides it,
            // 500 shows it; remainCost must be non-empty.
            ResetDot(info.remainCost[0].Num >= 500);

            m_labBoxCount.text = info.treasureNum.ToString();
            // The box accepts clicks only while treasureNum is non-zero.
            m_trBox.GetComponent<BoxCollider>().enabled = info.treasureNum == 0 ? false : true;

            m_labRollCount.text = info.freeLotteryNum.ToString();
            m_labItemCount.text = info.remainCost[0].Num.ToString();

            Utils.SetIcon(m_trCostIcon, info.cost);
            Utils.SetIcon(m_spCostIcon2, info.cost);
            m_labCostNum.text = info.cost.Num.ToString();

            // A selfRank of -1 shows localized text instead of a number.
            m_labRank.text = info.selfRank == -1 ? Localization.Get("TEXT_RANK_05") : info.selfRank.ToString();
            m_labLuck.text = info.selfScore.ToString();

            ShowLog(info.luckList);
        });
        // Issued straight after the info request, without waiting for its callback, so it reads
        // activityID as it stands at that moment.
        InitRank();
    }

    /// <summary>
    /// Refreshes the panel without changing activityID or the cost icons. The board and token are
    /// rebuilt only when isResetStep is true, so the refresh after a roll leaves the token wherever
    /// Moving has put it.
    /// </summary>
    void InitInfo(bool isResetStep = false)
    {
        Singleton<ActiveMgr>.Instance().GetActiveInfo(activityID, o =>
        {
            if (o == null)
            {
                return;
            }
            ActiveInfo1023 info = ActiveInfo1023.CreateFromJsonObject(o);
            List<ActiveInfo1023.StepInfo> infos = new List<ActiveInfo1023.StepInfo>();
            int index = 0;
            foreach (var item in info.stepInfos)
            {
                index++;
                infos.Add(item.Value);
            }
            if (isResetStep)
            {
                CreateSteps(infos);
                StartCoroutine(SetPos(info.currentPos - 1));
            }
            ShowTask(info);

            LuaUtils.AddNetPic(m_texLogo.transform, info.logoImage);
            m_labTime.text = info.activeTime;
            SetRule(info.desc);

            ResetDot(info.remainCost[0].Num >= 500);

            m_labBoxCount.text = info.treasureNum.ToString();
            m_labRollCount.text = info.freeLotteryNum.ToString();
            m_labItemCount.text = info.remainCost[0].Num.ToString();

            m_labRank.text = info.selfRank == -1 ? Localization.Get("TEXT_RANK_05") : info.selfRank.ToString();
            m_labLuck.text = info.selfScore.ToString();
            ShowLog(info.luckList);

            m_trBox.GetComponent<BoxCollider>().enabled = info.treasureNum == 0 ? false : true;

        });
    }

    void ShowLog(List<ActiveInfo1023.LuckListItem> luckListItems)
    {
        List<string> logs = new List<string>();
        foreach (var item in luckListItems)
        {
            // One line per luck entry, built from a localized format with the nickname, item name
            // and normalized amount.
            logs.Add(string.Format(Localization.Get("TEXT_ACTIVEBIGRICH_TIP0"), item.nickName, item.award.ItemConfig.Name, Utils.NumberNormalize(item.award.Num)));
        }
        m_lsLog.InitView(logs, 7, 30, 1.5f);
    }

    void InitRank()
    {
        Singleton<ActiveMgr>.Instance().GetRankList(activityID, (js) =>
        {
            // Each row holds six strings in column order: nickname, level, VIP, title, luck value,
            // then icon name, "*" and the formatted amount of the first special award;
            // specRankAward therefore needs at least one entry.
            List<ActiveInfo1023.RankInfo> rankInfos = ActiveInfo1023.RankInfo.CreateListFromJson(js);

            List<ActiveMgr.RankItem> items = new List<ActiveMgr.RankItem>();
            foreach (ActiveInfo1023.RankInfo info in rankInfos)
            {
                List<string> single = new List<string>();
                single.Add(info.nickName);
                single.Add(info.level.ToString());
                single.Add(info.vip.ToString());
                single.Add(info.title);
                single.Add(info.luckyValue.ToString());
                single.Add(Singleton<ActiveMgr>.Instance().GetIconName(info.specRankAward[0].ItemTemplateId) + "*" + Utils.FormartGoldNum(info.specRankAward[0].Num));

                items.Add(new ActiveMgr.RankItem(info.rank, single));
            }
            m_arRankList.Init(items);
        });

    }
    void ShowTask(ActiveInfo1023 info)
    {
        List<ActiveInfo1023.TaskInfo> taskInfos = info.taskInfos;
        for (int i = 0; i < taskInfos.Count; i++)
        {
            m_labTasksInfo[i].text = taskInfos[i].name;
            m_labTasksContent[i].text = taskInfos[i].progress + "/" + taskInfos[i].condition;
            // Progress at or past the condition turns the label green, otherwise red: progress 3
            // of 5 shows "3/5" in red, 5 of 5 in green.
            if (taskInfos[i].progress >= taskInfos[i].condition)
            {
                m_labTasksContent[i].color = Color.green;
            }
            else
            {
                m_labTasksContent[i].color = Color.red;
            }
        }
    }

    void Roll(object obj = null)
    {
        SimpleJson.JsonObject data = new SimpleJson.JsonObject();
        data["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        Singleton<ActiveMgr>.Instance().RollAward(activityID, "rotatingDisk", data, (js) =>
         {
             if (js == null)
             {
                 return;
             }

             ActiveInfo1023.RollInfo rollInfo = ActiveInfo1023.RollInfo.CreateFromJson(js);

             int step = 0;
             // Without middle positions the walk is currentPos minus lastPos: from 3 to 8 walks 5.
             // Otherwise only the walk to middlePos[0] is animated: lastPos 3 with middlePos [6]
             // walks 3.
             if (rollInfo.middlePos == null || rollInfo.middlePos.Count == 0)
             {
                 step = rollInfo.currentPos - rollInfo.lastPos;
             }
             else
             {
                 step = rollInfo.middlePos[0] - rollInfo.lastPos;
             }
             print("currentPos:" + rollInfo.currentPos + ",moveStep:" + step);
             Singleton<UIPopsMgr>.Instance().CreateNormalPop(Localization.Get("TEXT_ACTIVEBIGRICH_TIP9") + step);
             // The popup still shows the step even if Move drops it because a walk is already
             // running.
             Move(step);

             Utils.Notify(UIGameMsgType.UINotify_Refresh_ActiveNew);
             // Refreshes the counters without rebuilding the board, so the token's walk continues
             // undisturbed.
             InitInfo();
         });
    }

    void AutoRoll(object obj)
    {
        // Turning auto on greys the roll button, switches the auto label and rolls once; each
        // finished step then chains the next roll through OnStepToRoll.
        isAutoRoll = !isAutoRoll;
        if (isAutoRoll)
        {
            ShowAutoRollBtn(false);

            Roll();
        }
        else
        {
            // Turning auto off disables and greys the auto button; only ShowRollBtn(true) or
            // ResetBtn enable it again.
            m_trBtnAutoRoll.GetComponent<BoxCollider>().enabled = false;
            m_trBtnAutoRoll.GetComponent<UISprite>().color = Color.gray;
        }
    }

    void OpenBox(object obj = null)
    {
        SimpleJson.JsonObject data = new SimpleJson.JsonObject();
        data["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        Singleton<ActiveMgr>.Instance().GetActiveAward(activityID, "getTreasureAward", data, js =>
        {
            if (js == null)
            {
                return;
            }
            print(js);
            ActiveInfo1023.OpenTreasureReturnInfo info = ActiveInfo1023.OpenTreasureReturnInfo.CreateFromJson(js);

            // Awards pop only when the reply carries an award list; the refresh then updates the
            // box count and whether the box accepts clicks.
            if (info.awards != null)
            {
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(info.awards);
            }

            InitInfo();
        });
    }

    void CreateSteps(List<ActiveInfo1023.StepInfo> infos)
    {
        // Any count other than 28 logs and leaves the current board and _infos unchanged.
        if (infos == null || infos.Count != 28)
        {
            print("格子为空或长度不符");
            if (infos != null)
            {
                print(infos.Count);
            }
            return;
        }
        // Clearing _steps and every pool before creating keeps _steps in the same order as infos,
        // which SetPlayerPos and OnStep rely on.
        _steps.Clear();
        _infos = infos;

        mPool_Award.Clear();
        mPool_End.Clear();
        mPool_Func.Clear();
        mPool_Start.Clear();

        for (int i = 0; i < infos.Count; i++)
        {
            // Cells are split over the grids as indices 0-9 (10 cells), 10-14 (5), 15-23 (9) and
            // 24-27 (4); the last two groups are rotated 180 degrees.
            if (i <= 9)
            {
                CreateStep(i, m_gdList[0].transform, infos[i]);
            }
            else if (i <= 14)
            {
                CreateStep(i, m_gdList[1].transform, infos[i]);
            }
            else if (i <= 23)
            {
                CreateStep(i, m_gdList[2].transform, infos[i], true);
            }
            else
            {
                CreateStep(i, m_gdList[3].transform, infos[i], true);
            }
        }

        foreach (var item in m_gdList)
        {
            // Each grid lays out its new children on its next update rather than immediately.
            item.repositionNow = true;
        }

    }

    IEnumerator SetPos(int pos)
    {
        // The wait lets the grids finish laying out first, because SetPlayerPos copies a cell's
        // world position.
        yield return new WaitForSeconds(0.5f);
        Reset(pos);
    }

    Transform CreateStep(int key, Transform parent, ActiveInfo1023.StepInfo info, bool isRotate = false)
    {
        Transform t = null;
        // Award cells show the item's icon and count. Func cells pick a template by funcType: 0 is
        // the start template, 4 the end template, and 1, 2, 3 and 5 share the function template
        // with their own text and background colour. For funcType 1 the sign of value picks the
        // text and colour, and its absolute value fills the text.
        switch (info.type)
        {
            case ActiveInfo1023.StepType.Award:
                t = mPool_Award.Create(key, parent, Vector3.zero, key.ToString());
                t.Find("icon").GetComponent<UISprite>().spriteName = info.item.Icon;
                t.Find("num").GetComponent<UILabel>().text = info.item.Num.ToString();
                break;
            case ActiveInfo1023.StepType.Func:
                switch (info.funcType)
                {
                    case 0:
                        t = mPool_Start.Create(key, parent, Vector3.zero);
                        break;
                    case 1:
                        t = mPool_Func.Create(key, parent, Vector3.zero, key.ToString());
                        t.Find("des").GetComponent<UILabel>().text = Localization.Format(info.value > 0 ? "TEXT_ACTIVEBIGRICH_TIP1" : "TEXT_ACTIVEBIGRICH_TIP2", (Mathf.Abs(info.value)));
                        t.Find("bg").GetComponent<UISprite>().color = info.value > 0 ? new Color(1, 0.5529412f, 1) : new Color(1, 0.80784315f, 0);
                        break;
                    case 2:
                        t = mPool_Func.Create(key, parent, Vector3.zero, key.ToString());
                        t.Find("des").GetComponent<UILabel>().text = Localization.Get("TEXT_ACTIVEBIGRICH_TIP4");
                        t.Find("bg").GetComponent<UISprite>().color = Color.blue;
                        break;
                    case 3:
                        t = mPool_Func.Create(key, parent, Vector3.zero, key.ToString());
                        t.Find("des").GetComponent<UILabel>().text = Localization.Get("TEXT_ACTIVEBIGRICH_TIP3");
                        t.Find("bg").GetComponent<UISprite>().color = Color.white;
                        break;
                    case 5:
                        t = mPool_Func.Create(key, parent, Vector3.zero, key.ToString());
                        t.Find("des").GetComponent<UILabel>().text = Localization.Get("TEXT_ACTIVEBIGRICH_TIP4");
                        t.Find("bg").GetComponent<UISprite>().color = Color.white;
                        break;
                    case 4:
                        t = mPool_End.Create(key, parent, Vector3.zero);
                        break;
                }
                break;
        }
        if (isRotate)
        {
            t.transform.localEulerAngles = new Vector3(0, 0, 180);
        }
        // Added in creation order, so _steps[i] is the cell for infos[i].
        _steps.Add(t);
        return t;
    }

    /// <summary>
    /// Returns null for award cells and an empty string for funcType 0 or any unlisted type; only
    /// funcType 2 puts value into its text.
    /// </summary>
    public string GetTip(int index)
    {
        ActiveInfo1023.StepInfo info = _infos[index];
        if (info.type == ActiveInfo1023.StepType.Award)
        {
            return null;
        }
        else
        {
            string result = string.Empty;
            switch (info.funcType)
            {
                case 0:
                    break;
                case 1:
                    result = info.value > 0 ? Localization.Get("TEXT_ACTIVEBIGRICH_TIP1") : Localization.Get("TEXT_ACTIVEBIGRICH_TIP2");
                    break;
                case 2:
                    result = string.Format(Localization.Get("TEXT_ACTIVEBIGRICH_TIP5"), info.value);
                    break;
                case 3:
                    result = Localization.Get("TEXT_ACTIVEBIGRICH_TIP3");
                    break;
                case 4:
                    result = Localization.Get("TEXT_ACTIVEBIGRICH_TIP4");
                    break;
                case 5:
                    result = Localization.Get("TEXT_ACTIVEBIGRICH_TIP6");
                    break;
            }
            return result;
        }

    }
    IEnumerator DelayRoll(float time)
    {
        yield return new WaitForSeconds(time);
        // isAutoRoll is checked again after the wait, so stopping auto within that second cancels
        // the queued roll.
        if (isAutoRoll)
        {
            Roll();
        }
    }
    private void OnStepToRoll()
    {
        // Auto mode waits one second and then rolls again; otherwise the roll button and the auto
        // label are restored.
        if (isAutoRoll)
        {
            StartCoroutine(DelayRoll(1f));
        }
        else
        {
            ShowAutoRollBtn(true);
        }
    }
    void OnStep(int index)
    {
        ActiveInfo1023.StepInfo info = _infos[index];
        // Award cells and funcType 0 or 5 cells end the turn through OnStepToRoll.
        if (info.type == ActiveInfo1023.StepType.Award)
        {
            Singleton<UIPopsMgr>.Instance().CreateAwardPop(_infos[index].item);
            OnStepToRoll();
        }
        else if (info.type == ActiveInfo1023.StepType.Func)
        {
            string popStr = string.Empty;
            switch (info.funcType)
            {
                case 0:
                case 5:
                    OnStepToRoll();
                    break;
                case 1:
                    // The token moves by value, forward when it is positive and backward when
                    // negative. OnStepToRoll is not called here, because the new walk ends by
                    // calling OnStep again.
                    popStr = info.value > 0 ? Localization.Get("TEXT_ACTIVEBIGRICH_TIP1") : Localization.Get("TEXT_ACTIVEBIGRICH_TIP2");
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop(string.Format(popStr, Mathf.Abs(info.value)));
                    Move(info.value);
                    break;
                case 2:
                    popStr = Localization.Get("TEXT_ACTIVEBIGRICH_TIP4");
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop(popStr);
                    // The token jumps straight to cell 0 without animation.
                    Return();
                    OnStepToRoll();
                    break;
                case 3:
                    popStr = Localization.Get("TEXT_ACTIVEBIGRICH_TIP3");
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop(popStr);
                    Free();
                    OnStepToRoll();
                    break;
                case 4:
                    popStr = Localization.Get("TEXT_ACTIVEBIGRICH_TIP6");
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop(popStr);
                    // Reset puts the token on cell 0 and turns auto mode off. InitInfo(true) then
                    // rebuilds the board and, after half a second, places the token at the
                    // server's position.
                    Reset();
                    InitInfo(true);
                    break;
            }
        }
    }


    void Move(int step, float delay = 2.0f)
    {
        // Move requests made while a walk runs are dropped.
        if (isMove)
        {
            return;
        }
        // Each cell takes half a second, after an initial delay of two seconds unless another
        // delay is passed.
        StartCoroutine(Moving(step, 0.5f, delay));
    }
    void Return()
    {
        SetPlayerPos(0);
    }

    void Free()
    {
        print("Free");
    }

    void SetPlayerPos(int index)
    {
        currentStep = index;
        // Copies the cell's world position, so the cell must already be laid out in its grid.
        m_trPlayer.position = _steps[index].position;
    }

    IEnumerator Moving(int step, float timeOffset, float delay)
    {
        isMove = true;
        // In manual mode both buttons are disabled for the whole walk; in auto mode
        // ShowAutoRollBtn already handles them.
        if (!isAutoRoll)
        {
            ShowRollBtn(!isMove);
        }
        yield return new WaitForSeconds(delay);

        // A zero step ends right after the delay and calls no OnStep, so the current cell's effect
        // is not applied again.
        if (step == 0)
        {
            isMove = false;
            if (!isAutoRoll)
            {
                ShowRollBtn(!isMove);
            }
            OnStepToRoll();
            yield break;
        }
        int currentMoveStep = 0;
        // The sign of step sets the direction: a step of -3 moves back one cell at a time, three
        // times.
        int offsetStep = step > 0 ? 1 : -1;
        while (Mathf.Abs(currentMoveStep) < Mathf.Abs(step))
        {
            currentStep += offsetStep;
            // On reaching index 27 the walk stops without placing the token on that cell and hands
            // over to OnStep(27) at once. isMove stays set and the buttons keep their state until
            // a Reset.
            if (currentStep >= 27)
            {
                OnStep(27);
                yield break;
            }
            SetPlayerPos(currentStep);
            currentMoveStep += offsetStep;
            yield return new WaitForSeconds(timeOffset);
        }
        // isMove is cleared before OnStep, so a funcType 1 cell can start another Move from inside
        // it.
        isMove = false;
        if (!isAutoRoll)
        {
            ShowRollBtn(!isMove);
        }
        OnStep(currentStep);
    }

    void Reset(int index = 0)
    {
        Utils.SetActive(m_trPlayer, true);
        SetPlayerPos(index);
        isMove = false;
        // Also cancels auto mode and restores both buttons and the auto label through ResetBtn.
        isAutoRoll = false;
        ResetBtn();
    }

    void ResetBtn()
    {
        m_trBtnRoll.GetComponent<BoxCollider>().enabled = true;
        m_trBtnRoll.GetComponent<UISprite>().color = Color.white;

        m_trBtnAutoRoll.GetComponent<BoxCollider>().enabled = true;
        m_trBtnAutoRoll.GetComponent<UISprite>().color = Color.white;
        m_trBtnAutoRoll.Find("Label").GetComponent<UILabel>().text = "自动投掷";
    }

    void ShowAutoRollBtn(bool istrue)
    {
        // Only the roll button's collider changes here; the auto button stays clickable, so auto
        // mode can be stopped.
        m_trBtnRoll.GetComponent<BoxCollider>().enabled = istrue;
        m_trBtnRoll.GetComponent<UISprite>().color = istrue ? Color.white : Color.gray;

        m_trBtnAutoRoll.Find("Label").GetComponent<UILabel>().text = istrue ? "自动投掷" : "停止自动";
    }

    /// <summary>
    /// Used around walks in manual mode: false while the token moves, true when it stops.
    /// </summary>
    void ShowRollBtn(bool istrue)
    {
        m_trBtnRoll.GetComponent<BoxCollider>().enabled = istrue;
        m_trBtnRoll.GetComponent<UISprite>().color = istrue ? Color.white : Color.gray;

        m_trBtnAutoRoll.GetComponent<BoxCollider>().enabled = istrue;
        m_trBtnAutoRoll.GetComponent<UISprite>().color = istrue ? Color.white : Color.gray;
    }

    void ResetDot(bool isShow)
    {
        Utils.SetActive(m_trRedDot, isShow);
    }
}
