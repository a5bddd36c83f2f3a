/*
 * Drives the top panel during a level. Awake caches nodes and binds the four tool buttons from
 * TOOLS, and InitUISamePop rebuilds the goal items from the level data and hides info and buttons.
 * Later calls update score, steps and goal counts. HasGoals, SetGoal, GetGoal and the pause view
 * all read mGoals, so it must be rebuilt for each level before any of them is used.
 */
using System.Collections.Generic;
using FrameWork;
using UnityEngine;

namespace PopGame
{
    /// <summary>
    /// 连连消游戏上面板：关卡、目标、分数、步数，暂停按钮和道具
    /// </summary>
    public class UISameTop : MonoBehaviour
    {
        /// <summary>
        /// 道具：加步数、变色、重排、炸弹（道具 id，商城 id）
        /// </summary>
        static readonly int[,] TOOLS = { { 4015, 30050 }, { 4016, 30051 }, { 4017, 30052 }, { 4019, 30053 } };
        Transform mInfo;
        UILabel mLevel;
        UILabel mScore;
        UILabel mStep;
        Transform mGoalGrid;
        Transform mButtons;
        Transform mPause;
        Utils.SimplePool<PopGoalsItem> mGoalsPool;
        /// <summary>
        /// 当前关卡的目标
        /// </summary>
        List<PopGoalsItem> mGoals = new List<PopGoalsItem>();
        /// <summary>
        /// Kept from InitUISamePop so the pause view can show the level's Cost.
        /// </summary>
        PopGameDataTemplate mData;

        /// <summary>
        /// 是否还有未完成的目标
        /// </summary>
        public bool HasGoals
        {
            get
            {
                // An empty goal list gives false.
                return mGoals.Exists(item => item.Goals.singlePopNum > 0);
            }
        }

        void Awake()
        {
            mInfo = transform.Find("Info");
            mLevel = transform.Find("Info/Level").GetComponent<UILabel>();
            mScore = transform.Find("Info/Score").GetComponent<UILabel>();
            mStep = transform.Find("Info/Step").GetComponent<UILabel>();
            mGoalGrid = transform.Find("Info/GoalGrid");
            mButtons = transform.Find("Buttons");
            mPause = transform.Find("Buttons/Pause");
            mGoalsPool = new Utils.SimplePool<PopGoalsItem>(MonoSingleton<UIMgr>.Instance().GetPrefab(EN_UI_TYPE.POPGOALS).transform);
            Utils.OnClick(mPause, OnPause, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
            for (int i = 0; i < TOOLS.GetLength(0); i++)
            {
                // Each row's tool id is also the child's name, for example Tools/4015, and the
                // row's shop id is passed along with it.
                mButtons.Find("Tools/" + TOOLS[i, 0]).GetComponent<PopToolsItem>().SetInfo(TOOLS[i, 0], TOOLS[i, 1]);
            }
        }

        /// <summary>
        /// 进入关卡：显示关卡和目标，信息和按钮等开场动画结束再显示
        /// </summary>
        public void InitUISamePop(PopGameDataTemplate data)
        {
            mData = data;
            // The previous level's items are returned and the list emptied before new ones are
            // created, so counts do not carry over.
            mGoalsPool.DestoryAll();
            mGoals.Clear();
            for (int i = 0; i < data.Goal.SinglePopGoal.Count; i++)
            {
                var item = mGoalsPool.Create(i, mGoalGrid, Vector3.zero);
                item.InitPopGoalsItem(data.Goal.SinglePopGoal[i]);
                mGoals.Add(item);
            }
            mGoalGrid.GetComponent<UIGrid>().Reposition();
            // The label shows CurSelectLevel from PopGameMgr, not a field of data.
            mLevel.text = string.Format(Localization.Get("TEXT_POP_LEVEL"), Singleton<PopGameMgr>.Instance().CurSelectLevel);
            // Both stay hidden until ShowInfo(true) and ShowButtons are called.
            ShowInfo(false);
            Utils.SetActive(mButtons, false);
        }

        public void SetScore(int score)
        {
            mScore.text = score.ToString();
        }

        public void SetStep(int step)
        {
            mStep.text = step.ToString();
        }

        /// <summary>
        /// 消除了一个棋子：对应目标的剩余数量减一
        /// </summary>
        /// <param name="popId">消除的棋子</param>
        /// <param name="curScore">当前积分</param>
        public void SetGoal(int popId, int curScore)
        {
            foreach (var item in mGoals)
            {
                var goal = item.Goals;
                // Every goal that lists popId and still has a count above 0 drops by one. One
                // piece can therefore count toward several goals, and no count goes below 0.
                // Example: a goal at 1 becomes 0, and its item switches to the finish mark.
                if (goal.singlePopNum > 0 && goal.singlePopId.Contains(popId))
                {
                    goal.singlePopNum--;
                    // Passing the goal back through InitPopGoalsItem also stores the new count,
                    // which matters if PopGameGoal is a struct and goal is a copy.
                    item.InitPopGoalsItem(goal);
                }
            }
        }

        public List<PopGoalsItem> GetGoal()
        {
            // Returns the live list, not a copy.
            return mGoals;
        }

        public void ShowInfo(bool show)
        {
            Utils.SetActive(mInfo, show);
        }

        public void ShowButtons()
        {
            Utils.SetActive(mButtons, true);
        }

        void OnPause(GameObject go)
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.POPPASEVIEW).GetComponent<PopPaseView>().InitPopPaseView(mGoals, mData.Cost);
        }
    }
}
