/*
 * Shows one level goal. Awake caches the icon, count, finish and fail nodes. InitPopGoalsItem
 * stores the goal and decides which nodes are visible from its remaining count, and UISameTop
 * calls it again after each decrement.
 */
using UnityEngine;

namespace PopGame
{
    /// <summary>
    /// 关卡目标项：目标棋子图标和剩余数量
    /// </summary>
    public class PopGoalsItem : MonoBehaviour
    {
        /// <summary>
        /// 目标（singlePopNum 为剩余数量）
        /// </summary>
        public PopGameGoal Goals;

        UISprite mIcon;
        UILabel mNum;
        Transform mFinish;
        Transform mFail;

        void Awake()
        {
            mIcon = transform.Find("Icon").GetComponent<UISprite>();
            mNum = transform.Find("Num").GetComponent<UILabel>();
            mFinish = transform.Find("Finish");
            mFail = transform.Find("Fail");
        }

        /// <summary>
        /// 显示目标
        /// </summary>
        /// <param name="goals">目标</param>
        /// <param name="showResult">未完成的目标打叉（失败界面）</param>
        public void InitPopGoalsItem(PopGameGoal goals, bool showResult = false)
        {
            Goals = goals;
            mIcon.spriteName = goals.popPic;
            mNum.text = goals.singlePopNum.ToString();
            // The nodes split on the remaining count. Above 0 shows the number, and 0 or below
            // shows the finish mark. The fail mark appears only when showResult is set and the
            // count is still above 0.
            Utils.SetActive(mNum, goals.singlePopNum > 0);
            Utils.SetActive(mFinish, goals.singlePopNum <= 0);
            Utils.SetActive(mFail, showResult && goals.singlePopNum > 0);
        }
    }
}
