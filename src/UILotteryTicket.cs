/*
 * Lottery popup with a 22-cell prize board spread over four grids, plus a mission list. Each
 * enable replays the scale tween and rebuilds the board with random placeholder amounts.
 * CreateSteps places the cells and records them in _steps in board order. The Moving coroutine
 * walks a highlight around _steps with a curve-shaped wait per step, disables the roll button and
 * refuses closing while it runs, and then opens a reward popup for the landing cell. Pools reuse
 * mission rows and cells across rebuilds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

/// <summary>
/// 抽奖界面
/// </summary>
public class UILotteryTicket : UIPopBase
{
    [SerializeField]
    private TweenScale m_ts;
    [SerializeField]
    private Transform m_trBtnClose;

    #region 任务
    [SerializeField]
    private Transform m_trMissionItem;
    private Utils.SimplePool<UILotteryTicketMissionItem> mPool__mission;
    [SerializeField]
    private UIGrid m_gdMissionParent;
    #endregion

    #region 抽奖按钮信息
    [SerializeField, Header("按钮")]
    private Transform m_trRollCount;
    [SerializeField]
    private UILabel m_labRollCount;
    [SerializeField]
    private Transform m_trRollCost;
    [SerializeField]
    private UISprite m_spRollCost;
    [SerializeField]
    private UILabel m_labRollCost;
    #endregion

    #region Roll
    [SerializeField, Header("Roll"), Space(10)]
    private UIGrid[] m_gdList;
    [SerializeField,  Tooltip("光圈移动间隔时间趋势")]
    private AnimationCurve moveOffsetCurve;
    [SerializeField,  Tooltip("光圈移动间隔时间倍数")]
    private float ratio = 1;
    [SerializeField,  Tooltip("光圈消失动画时间")]
    private float fadeoutLength = 2;
    [SerializeField,  Tooltip("光圈消失延迟")]
    private float fadeoutDelay = 0.5f;
    #endregion

    [SerializeField]
    private Transform m_trItemAward;
    private Utils.SimplePool<UILotteryTickeAward> mPool_award;

    [SerializeField]
    private Transform m_trBtnRoll;

    /// <summary>
    /// Cells in board order; Moving walks these indexes, so this order is the path the light
    /// follows.
    /// </summary>
    List<UILotteryTickeAward> _steps = new List<UILotteryTickeAward>();
    /// <summary>
    /// True while Moving runs; OnBackEvent refuses to close while it is set.
    /// </summary>
    private bool isMove = false;

    private void Awake()
    {
        // Pools are built around the template transforms set in the inspector.
        mPool__mission = new Utils.SimplePool<UILotteryTicketMissionItem>(m_trMissionItem);
        mPool_award = new Utils.SimplePool<UILotteryTickeAward>(m_trItemAward);
        Utils.OnClick(m_trBtnRoll, Roll);
        Utils.OnClick(m_trBtnClose, OnBackEvent);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        m_ts.Replay();
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        List<LotteryTicketMgr.StepInfo> list = new List<LotteryTicketMgr.StepInfo>();
        // 22 is the exact count CreateSteps accepts.
        for (int i = 0; i < 22; i++)
        {
            LotteryTicketMgr.StepInfo si = new LotteryTicketMgr.StepInfo();
            si.item = new Item(1001,Random.Range(0,100000));
            si.isRare = false;
            list.Add(si);
        }
        CreateSteps(list);
    }

    /// <summary>
    /// 创建任务UI
    /// </summary>
    /// <param name="missions"></param>
    void InitMission(List<LotteryTicketMgr.Mission> missions)
    {
        // Previous rows are cleared before rows are created with keys 0 to n-1; Reposition then
        // lays out the grid again.
        mPool__mission.DestoryAll();
        for (int i = 0; i < missions.Count; i++)
        {
            var item = mPool__mission.Create(i, m_gdMissionParent.transform, Vector3.zero, i.ToString());
            item.Set(missions[i]);
        }
        m_gdMissionParent.Reposition();
    }
    /// <summary>
    /// 初始化摇奖按钮
    /// </summary>
    /// <param name="info"></param>
    void InitButton(LotteryTicketMgr.LotteryTicketInfo info)
    {
        // A positive free roll count shows the count label; otherwise the per-roll item cost and
        // its icon are shown.
        if (info.rollCount > 0)
        {
            Utils.SetActive(m_trRollCount, true);
            Utils.SetActive(m_trRollCost, false);
            m_labRollCount.text = info.rollCount + "次";
        }
        else
        {
            Utils.SetActive(m_trRollCount, false);
            Utils.SetActive(m_trRollCost,true);
            m_labRollCost.text = string.Format("x{0}/次", info.rollItemCost.Num);
            Utils.SetIcon(m_spRollCost, info.rollItemCost);
        }
    }

    private void Roll(object obj = null)
    {
    }


    /// <summary>
    /// 生成格子
    /// </summary>
    /// <param name="infos"></param>
    void CreateSteps(List<LotteryTicketMgr.StepInfo> infos)
    {
        // Any count other than 22 is logged and ignored, and the current board stays as it is
        // because clearing happens only after this check.
        if (infos == null || infos.Count != 22)
        {
            print("格子为空或长度不符");
            if (infos != null)
                print(infos.Count);
            return;
        }

        mPool_award.DestoryAll();
        _steps.Clear();

        for (int i = 0; i < infos.Count; i++)
        {
            // The layout is fixed: indexes 0–6 go to grid 0, 7–10 to grid 1, 11–17 to grid 2 and
            // 18–21 to grid 3, so the grids hold 7, 4, 7 and 4 cells, and cells in the last two
            // grids are rotated.
            if (i <= 6)
            {
                CreateStep(i, m_gdList[0].transform, infos[i]);
            }
            else if (i <= 10)
            {
                CreateStep(i, m_gdList[1].transform, infos[i]);
            }
            else if (i <= 17)
            {
                CreateStep(i, m_gdList[2].transform, infos[i],true);
            }
            else
            {
                CreateStep(i, m_gdList[3].transform, infos[i],true);
            }
        }
        // Each grid is repositioned only after every cell has been added, so it lays out its full
        // set at once.
        foreach (var grid in m_gdList)
        {
            grid.Reposition();
        }
    }
    /// <summary>
    /// 生成格子
    /// </summary>
    /// <param name="key"></param>
    /// <param name="parent"></param>
    /// <param name="info"></param>
    /// <param name="isRotate"></param>
    /// <returns></returns>
    UILotteryTickeAward CreateStep(int key,Transform parent, LotteryTicketMgr.StepInfo info, bool isRotate = false)
    {
        var item = mPool_award.Create(key, parent, Vector3.zero, key.ToString());
        item.Set(info, fadeoutLength, fadeoutDelay);
        if (isRotate)
        {
            // A 180 degree rotation about Z turns the cell upside down.
            item.transform.localEulerAngles = new Vector3(0, 0, 180f);        
        }
        _steps.Add(item);
        return item;
    }
    /// <summary>
    /// 摇奖
    /// </summary>
    /// <param name="target"></param>
    /// <param name="round"></param>
    /// <param name="ratio"></param>
    /// <param name="delay"></param>
    /// <returns></returns>
    IEnumerator Moving(int target, int round, float ratio =1,float delay = 0)
    {
        // The roll button is disabled before the start delay begins.
        isMove = true;        
        int stepCount = _steps.Count;
        // target becomes an absolute step count. Example: with 22 cells, round 2 and target 2 the
        // total is 46, so steps 0 to 46 light 47 cells in all and the light stops on 46 % 22 = 2.
        target = stepCount * round + target;
        ShowRollBtn(!isMove);
        yield return new WaitForSeconds(delay);
        if (target <= 0)
        {
            Debug.LogError("target error:" + target);
            yield break;
        }
        int currentStep = 0;
        while (currentStep <= target)
        {
            // The curve is sampled at progress 0 to 1 across the run, so its shape sets how each
            // wait changes from start to finish; each wait is that value times ratio, in seconds.
            float offsetTime = moveOffsetCurve.Evaluate((float)currentStep / (float)target) * ratio;
            yield return new WaitForSeconds(offsetTime);
            Show(currentStep % stepCount);
            currentStep++;
        }
        isMove = false;
        ShowRollBtn(!isMove);
        // The landing cell is target % stepCount, the same index the last loop pass lit; its
        // reward popup opens half a second later.
        OnStep(target % stepCount, 0.5f);
    }

    private void ShowRollBtn(bool istrue)
    {
        // Turning off the BoxCollider stops clicks, and the gray tint shows the button as
        // inactive.
        m_trBtnRoll.GetComponent<BoxCollider>().enabled = istrue;
        m_trBtnRoll.GetComponent<UISprite>().color = istrue ? Color.white : Color.gray;
    }

    /// <summary>
    /// 播放格子动画
    /// </summary>
    /// <param name="index"></param>
    void Show(int index)
    {
        if (index < 0 || index >= _steps.Count)
        {
            Debug.LogError("index=" + index);
            return;
        }
        _steps[index].Show();
    }

    /// <summary>
    /// 最后停留在的格子
    /// </summary>
    /// <param name="index"></param>
    /// <param name="delay">弹窗延迟</param>
    void OnStep(int index, float delay = 0)
    {
        // The popup is created only after delay, through the Delay coroutine, and only if the cell
        // holds an award.
        var code = _steps[index];
        if (code != null && code.GetAward() != null)
            StartCoroutine(Delay(delay, (o) =>
            {
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(code.GetAward());
            }));
    }

    protected override void OnBackEvent(object obj = null)
    {
        // While the light is moving, closing is refused and a notice popup is shown instead.
        if (isMove)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("抽奖中");
            return;
        }
        base.OnBackEvent(obj);
    }

    /// <summary>
    /// Waits delay seconds, then calls action with a null argument; a null action is skipped.
    /// </summary>
    IEnumerator Delay(float delay ,System.Action<object> action)
    {
        yield return new WaitForSeconds(delay);
        if (action != null)
            action(null);
    }

    private void Update()
    {
        // Pressing A starts a roll of two full laps that ends on cell 2, using the inspector
        // ratio.
        if (Input.GetKeyDown(KeyCode.A))
        {
            StartCoroutine(Moving(2, 2, ratio));
        }
    }
}
