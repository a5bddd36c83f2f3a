/*
 * Drives one slot cell through its tk2d animations: a normal icon, a timed celebration, fast
 * random rolling and a stop with a bounce. It also shows or hides the child Border. Coroutines are
 * started and stopped by name, so a call to PlayState or ResetCell cancels a pending celebration
 * end or an active roll.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// 水浒传的一个格子：图标、状态动画（normal/gray/flash/celebrate/bounce）、滚动和边框
/// </summary>
public class Cell : MonoBehaviour
{
    /// <summary>
    /// 一次庆祝动画的时长
    /// </summary>
    public const float CELEBRATETIME = 3.2f;
    /// <summary>
    /// 滚动时换图标的间隔
    /// </summary>
    const float ROLLINTERVAL = 0.05f;

    private CellType mCellType = CellType.None;
    private string mState = MajorDefine.NORMAL;
    private tk2dSpriteAnimator mAnimator;
    private Border mBorder;

    /// <summary>
    /// 一次庆祝动画播完
    /// </summary>
    public Action<Cell> onCelebrateEnd;

    public CellType CellType
    {
        get
        {
            return mCellType;
        }
    }

    void Awake()
    {
        mAnimator = GetComponent<tk2dSpriteAnimator>();
        // The cell needs a child named "Border" that carries a Border component.
        mBorder = transform.Find("Border").GetComponent<Border>();
    }

    /// <summary>
    /// 重置为普通状态，type 为 None 时保留当前图标
    /// </summary>
    public void ResetCell(CellType type)
    {
        StopCoroutine("IRolling");
        HideBorder();
        PlayState(MajorDefine.NORMAL, type);
    }

    /// <summary>
    /// 播放状态动画（动画名：图标_状态，如 axe_celebrate），type 为 None 时保留当前图标
    /// </summary>
    public void PlayState(string state, CellType type = CellType.None)
    {
        if (type != CellType.None)
        {
            mCellType = type;
        }
        mState = state;
        // Any celebration that is still waiting is cancelled here, so onCelebrateEnd fires only if
        // the celebrate state lasts the full CELEBRATETIME.
        StopCoroutine("ICelebrate");
        mAnimator.Play(string.Format("{0}_{1}", mCellType.ToString().ToLower(), mState));
        if (state == MajorDefine.CELEBRATE)
        {
            StartCoroutine("ICelebrate");
        }
    }

    IEnumerator ICelebrate()
    {
        yield return new WaitForSeconds(CELEBRATETIME);
        // The callback is cleared before it is invoked, so it runs at most once, and it can set a
        // new onCelebrateEnd for the next celebration.
        Action<Cell> onEnd = onCelebrateEnd;
        onCelebrateEnd = null;
        if (onEnd != null)
        {
            onEnd(this);
        }
    }

    /// <summary>
    /// 开始滚动：图标不停随机变化
    /// </summary>
    public void RolllingStart()
    {
        HideBorder();
        StopCoroutine("IRolling");
        StartCoroutine("IRolling");
    }

    IEnumerator IRolling()
    {
        while (true)
        {
            // Each step picks a new random icon every ROLLINTERVAL seconds until RollingEnd or
            // ResetCell stops the roll.
            PlayState(MajorDefine.NORMAL, MajorDefine.RandomType);
            yield return new WaitForSeconds(ROLLINTERVAL);
        }
    }

    /// <summary>
    /// 停止滚动，停在 type 上
    /// </summary>
    public void RollingEnd(CellType type)
    {
        StopCoroutine("IRolling");
        // The roll stops on the given icon with the bounce animation.
        PlayState(MajorDefine.BOUNCE, type);
    }

    /// <summary>
    /// 两个格子的图标相同
    /// </summary>
    public bool SameAs(Cell other)
    {
        // A cell with no icon (None) never matches another cell, even one that also has None.
        return mCellType != CellType.None && mCellType == other.mCellType;
    }

    public void ShowBorder(EN_BORDER_COLOR color)
    {
        mBorder.Show(color);
    }

    public void HideBorder()
    {
        mBorder.Hide();
    }
}
