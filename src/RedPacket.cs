/*
 * Binds one red-packet task row to a UIRedPacketForNew.RedPacketInfo. Set writes the title and
 * description, shows the cash or lucky-draw button by type, and shows either the completion sprite
 * or the progress label by state. SetProgress can be called later to replace the progress text.
 */
using UnityEngine;
using SimpleJson;

public class RedPacket : MonoBehaviour 
{
    /// <summary>
    /// 任务描述标题
    /// </summary>
    [SerializeField]
    private UILabel m_labTitle;

    /// <summary>
    /// 任务描述
    /// </summary>
    [SerializeField]
    private UILabel m_labDesc;

    /// <summary>
    /// 翻牌抽奖
    /// </summary>
    [SerializeField]
    private Transform m_trLuckyDrawBtn;

    /// <summary>
    /// 打开红包
    /// </summary>
    [SerializeField]
    private Transform m_trOpenCashBtn;

    /// <summary>
    /// 进度
    /// </summary>
    [SerializeField]
    private UILabel m_labProgress;

    /// <summary>
    /// 完成
    /// </summary>
    [SerializeField]
    private UISprite m_spComplete;

    public void Set(UIRedPacketForNew.RedPacketInfo info)
    {
        m_labTitle.text = info.title;
        m_labDesc.text = info.missionDesc;

        // A type other than CASH or LUCKYDRAW leaves both buttons as they already were.
        if (info.type.Equals(UIRedPacketForNew.RedPacketInfo.TYPE.CASH))
        {
            Utils.SetActive(m_trOpenCashBtn, true);
            Utils.SetActive(m_trLuckyDrawBtn, false);
        }
        else if (info.type.Equals(UIRedPacketForNew.RedPacketInfo.TYPE.LUCKYDRAW))
        {
            Utils.SetActive(m_trOpenCashBtn, false);
            Utils.SetActive(m_trLuckyDrawBtn, true);
        }

        // Progress always starts at zero here, e.g. target 5 gives "0/5", until SetProgress
        // overwrites it.
        SetProgress("0/" + info.target);

        // NORMAL and BEINGREWARDED both show the completion sprite and hide the progress label;
        // every other state does the opposite.
        if (info.state.Equals(UIRedPacketForNew.RedPacketInfo.STATE.NORMAL) ||
            info.state.Equals(UIRedPacketForNew.RedPacketInfo.STATE.BEINGREWARDED))
        {
            Utils.SetActive(m_spComplete, true);
            Utils.SetActive(m_labProgress, false);
        }
        else 
        {
            Utils.SetActive(m_spComplete, false);
            Utils.SetActive(m_labProgress, true);
        }
    }

    // 设置进度
    public void SetProgress(string content)
    {
        m_labProgress.text = content;
    }
}
