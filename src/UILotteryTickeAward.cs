/*
 * One prize cell on the lottery board. Set fills in the icon, the formatted amount and a rare or
 * common frame, hides the highlight circle, and sets up the circle's fade tween. Show then makes
 * the circle opaque and replays the tween so it fades out again, which produces the moving light
 * that UILotteryTicket drives.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 奖品图标
/// </summary>
public class UILotteryTickeAward : MonoBehaviour
{
    [SerializeField]
    private UISprite m_spIcon;
    [SerializeField]
    private UILabel m_spNum;
    [SerializeField]
    private UISprite m_spCircle;
    [SerializeField]
    private UISprite m_spBg;
    [SerializeField]
    private TweenAlpha m_taCircle;

    private Item _award;

    public Item GetAward() { return _award; }

    private void Awake()
    {
        m_taCircle.AddOnFinished(End);
    }

    public void Set(LotteryTicketMgr.StepInfo info, float fadeoutLength, float fadeoutDelay)
    {
        Utils.SetIcon(m_spIcon, info.item);
        Utils.ResizeSprit(m_spIcon, 100, 76);
        m_spNum.text = Utils.FormartGoldNum(info.item.Num);
        m_spBg.spriteName = info.isRare ? "fra_luck_01" : "fra_common_01";
        m_spCircle.color = new Color(1, 1, 1, 0);
        m_taCircle.duration = fadeoutLength;
        m_taCircle.delay = fadeoutDelay;
        // Kept so the board can open a reward popup for the cell where the light stops.
        _award = info.item;
    }

    /// <summary>
    /// 播放光圈动画
    /// </summary>
    public void Show()
    {
        m_spCircle.color = new Color(1, 1, 1, 1);
        m_taCircle.Replay();
    }

    private void End()
    {
    }
}
