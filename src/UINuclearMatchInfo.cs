/*
 * Shows the local player's chips and score, reading both from GameMgr when chips change, when the
 * score is recalculated, or when InitView is called.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// 核弹赛场(1060)房间内的比赛信息: 自己剩余的比赛子弹 (Player.Chips, 服务器字段 token) 和本场积分
/// </summary>
public class UINuclearMatchInfo : MonoBehaviour
{
    private UILabel m_labBullet;
    private UILabel m_labScore;

    void Awake()
    {
        m_labBullet = transform.Find("Bullet/Label").GetComponent<UILabel>();
        m_labScore = transform.Find("Score/Label").GetComponent<UILabel>();

        Utils.Register(UIGameMsgType.UINotify_Change_Chips, this, OnRefresh);
        Utils.Register(UIGameMsgType.UINotify_Calculate_Score, this, OnRefresh);
    }

    public void InitView()
    {
        OnRefresh(null);
    }

    /// <summary>
    /// While the object is inactive the update is skipped entirely, so InitView has to be called
    /// after the view is shown again for the labels to catch up.
    /// </summary>
    private void OnRefresh(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        Player self = Singleton<GameMgr>.Instance().Self;
        m_labBullet.text = self.Chips.ToString();
        m_labScore.text = self.Score.ToString();
    }
}
