/*
 * Pause panel for a running level. InitPopPaseView fills it: the goal list is rebuilt from a pool
 * of PopGoalsItem copies, the level title and stamina cost come from the optional cost object, and
 * hasNext shows or hides the retry and quit buttons. Retry checks the level cost and enters the
 * same level again, continue only hides the panel, and quit goes back to level select through
 * PopGameMgr and destroys this panel.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

namespace PopGame
{
    public class PopPaseView : MonoBehaviour
    {
        private UIPart self;
        private Transform mGoalGrid;
        private UILabel mCurLevel;
        private Transform mAgain;
        private UISprite mExpendSp;
        private UILabel mExpendLb;
        private Transform mContinue;
        private Transform mBack;
        public Transform mPopGoals;

        /// <summary>
        /// The pool is seeded with the mPopGoals template, so that field must be set on the
        /// component before Awake runs.
        /// </summary>
        private Utils.SimplePool<PopGoalsItem> mPools;

        void Awake()
        {
            self = transform.GetComponent<UIPart>();
            mGoalGrid = self.Get(PopPaseViewEnum.mGoalGrid);
            mCurLevel = self.Get<UILabel>(PopPaseViewEnum.mCurLevel);
            mAgain = self.Get(PopPaseViewEnum.mAgain);
            mExpendSp = self.Get<UISprite>(PopPaseViewEnum.mExpendSp);
            mExpendLb = self.Get<UILabel>(PopPaseViewEnum.mExpendLb);
            mContinue = self.Get(PopPaseViewEnum.mContinue);
            mBack = self.Get(PopPaseViewEnum.mBack);

            mPools = new Utils.SimplePool<PopGoalsItem>(mPopGoals);
            Utils.OnClick(mAgain, OnAgainGame, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
            Utils.OnClick(mContinue, OnContinueGame, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
            Utils.OnClick(mBack, OnQuitGame, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }

        void OnAgainGame(object obj)
        {
            // Retries only when the cost check reports CHARGE_TYPE.None; in any other case the
            // panel stays open.
            Utils.CheckLimitInPopGame(TemplateMgr<PopGameDataTemplateMgr, PopGameDataTemplate>.Dic[Singleton<PopGameMgr>.Instance().CurSelectLevel].Cost, true, (type) =>
            {
                if (type == CHARGE_TYPE.None)
                {
                    Singleton<PopGameMgr>.Instance().EnterLevel(Singleton<PopGameMgr>.Instance().CurSelectLevel);
                    this.transform.gameObject.SetActive(false);
                }
            });
        }

        void OnContinueGame(object obj)
        {
            this.transform.gameObject.SetActive(false);
        }

        void OnQuitGame(object obj)
        {
            // Plays the back animation on the game UI. LeavelLevel then reopens the select screen
            // and destroys the game UI, and the forced-quit event is reported with the level being
            // left.
            Singleton<PopGameMgr>.Instance().main.LeftUAC.animation.Play("UI_back", 1);
            Singleton<PopGameMgr>.Instance().LeavelLevel();
            MonoSingleton<TalkingDataCommonApi>.Instance().PopGameTd(EventsCausation.连连消强退, Singleton<PopGameMgr>.Instance().CurSelectLevel);
            MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.POPPASEVIEW);
        }

        /// <summary>
        /// 初始化暂停界面
        /// </summary>
        /// <param name="goalsItem"></param>
        /// <param name="obj"></param>
        /// <param name="hasNext">是否含有下一关</param>
        public void InitPopPaseView(List<PopGoalsItem> goalsItem, JsonObject obj = null, bool hasNext = true)
        {
            InitGoalGrid(goalsItem);
            InitOtherData(obj);
            // Without a next level, both retry and quit are hidden and only continue remains.
            Utils.SetActive(mAgain, hasNext);
            Utils.SetActive(mBack, hasNext);
        }

        void InitOtherData(JsonObject obj)
        {
            // The title always shows CurSelectLevel, even when no cost object is given.
            mCurLevel.text = string.Format(Localization.Get("TEXT_POP_LEVEL"), Singleton<PopGameMgr>.Instance().CurSelectLevel);

            if (obj == null)
                return;

            foreach (var _cur in obj)
            {
                // Zero-valued entries are skipped, so with a cost of 0 the stamina label keeps its
                // previous text.
                if (System.Convert.ToInt32(_cur.Value) == 0) continue;

                switch (_cur.Key)
                {
                    // Only fatigue or 1201 changes the panel. 1001 and 1002 just log, and the
                    // other listed keys, like any unknown key, do nothing.
                    case "1001"://等级条件限制LEVEL
                    case "1002":
                        Debuger.Log("Level_Min Or VipLevel_Min LIMIT");
                        break;
                    case "1003":
                        break;
                    case "1004":
                        break;
                    case "1005":
                        break;
                    case "2001":
                        break;
                    case "2002":
                        break;
                    case "2003":
                        break;
                    case "fatigue":
                    case "1201":
                        // Shows the stamina icon with the raw value, so 5 is shown as "5".
                        mExpendSp.spriteName = "icon_tili";
                        mExpendLb.text = _cur.Value.ToString();
                        break;
                }

            }
        }

        void InitGoalGrid(List<PopGoalsItem> goalsItem)
        {
            // All earlier goal items go back to the pool first, so a reopened panel shows only the
            // current goals.
            mPools.DestoryAll();
            for (int i = 0; i < goalsItem.Count; i++)
            {
                // Each copy is named by its index and filled from the Goals of the matching live
                // goal item.
                mPools.Create(i.ToString(), mGoalGrid).InitPopGoalsItem(goalsItem[i].Goals);
            }

            // Reposition lays the newly created children out in the grid.
            mGoalGrid.GetComponent<UIGrid>().Reposition();
        }
    }
}
