/*
 * Drives the labels of the mini-game panel. SetInitValue stores credit and win and prints the bet;
 * ChangeUIMaryData adds to the stored totals. Both repaint through RefreshValue, so the credit and
 * win labels only ever show what the two ulong fields hold. reduceTime and OnShowWin are
 * coroutines that the caller must start. OnShowWin hides the result panel after three seconds and
 * only then calls onEnd. Awake must run before any other call, because it finds every label and
 * hides the highlights and the result panel.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 小玛丽界面：总分、得分、押分、剩余次数、连线高亮和结算
/// </summary>
public class UIMary : MonoBehaviour
{
    private UILabel mCredit;
    private UILabel mWin;
    private UILabel mBet;
    private UILabel mTimes;
    private Transform mWinPanel;
    private UILabel mTotalWin;
    /// <summary>
    /// 左三、四连、右三的高亮，按 EN_FLASH_TYPE
    /// </summary>
    private Transform[] mHighLights = new Transform[4];
    private ulong mCreditValue;
    private ulong mWinValue;

    void Awake()
    {
        mCredit = transform.Find("Credit").GetComponent<UILabel>();
        mWin = transform.Find("Win").GetComponent<UILabel>();
        mBet = transform.Find("Bet").GetComponent<UILabel>();
        mTimes = transform.Find("Times").GetComponent<UILabel>();
        mWinPanel = transform.Find("WinPanel");
        mTotalWin = transform.Find("WinPanel/Label").GetComponent<UILabel>();
        for (int i = (int)EN_FLASH_TYPE.LEFT; i <= (int)EN_FLASH_TYPE.RIGHT; i++)
        {
            // The child name uses the enum member's name, so LEFT looks up HighLight_LEFT;
            // renaming an EN_FLASH_TYPE member means renaming the prefab node to match.
            mHighLights[i] = transform.Find("HighLight_" + (EN_FLASH_TYPE)i);
            Utils.SetActive(mHighLights[i], false);
        }
        Utils.SetActive(mWinPanel, false);
    }

    /// <summary>
    /// 小玛丽次数
    /// </summary>
    public void restMaryValue(int times)
    {
        mTimes.text = times.ToString();
    }

    public void SetInitValue(ulong credit, ulong win, ulong bet)
    {
        mCreditValue = credit;
        mWinValue = win;
        mBet.text = bet.ToString();
        RefreshValue();
    }

    /// <summary>
    /// 本轮中奖：得分和总分增加
    /// </summary>
    public void ChangeUIMaryData(ulong addWin, ulong addCredit)
    {
        // Both totals only grow here; in the default unchecked context, going past ulong's maximum
        // wraps around instead of throwing.
        mWinValue += addWin;
        mCreditValue += addCredit;
        RefreshValue();
    }

    void RefreshValue()
    {
        mCredit.text = mCreditValue.ToString();
        mWin.text = mWinValue.ToString();
    }

    /// <summary>
    /// 用掉一次小玛丽：剩余次数闪烁后更新
    /// </summary>
    public IEnumerator reduceTime(int total, int cur)
    {
        // Three hide/show cycles of 0.1 s each, so the label blinks for about 0.6 s before the new
        // count is written.
        for (int i = 0; i < 3; i++)
        {
            Utils.SetActive(mTimes, false);
            yield return new WaitForSeconds(0.1f);
            Utils.SetActive(mTimes, true);
            yield return new WaitForSeconds(0.1f);
        }
        // The remaining count is total minus cur, floored at zero: total 5 with cur 2 shows 3, and
        // cur 7 shows 0 rather than -2.
        mTimes.text = Mathf.Max(0, total - cur).ToString();
    }

    public void StartHighLight(EN_FLASH_TYPE type)
    {
        Utils.SetActive(mHighLights[(int)type], true);
    }

    public void StopHighLight(EN_FLASH_TYPE type)
    {
        Utils.SetActive(mHighLights[(int)type], false);
    }

    /// <summary>
    /// 小玛丽结束：显示总得分，之后回到主游戏
    /// </summary>
    public IEnumerator OnShowWin(ulong totalWin, Action onEnd)
    {
        mTotalWin.text = totalWin.ToString();
        Utils.SetActive(mWinPanel, true);
        yield return new WaitForSeconds(3f);
        Utils.SetActive(mWinPanel, false);
        onEnd();
    }
}
