/*
 * Shows one player's nest arrow rank and score. SetPlayer stores the player and draws both values;
 * after that the two registered messages redraw them. Both handlers do nothing until a player is
 * set or while the object is hidden, and only a rank update plays the two particle effects.
 */
using UnityEngine;
using FrameWork;

/// <summary>
/// 得分
/// </summary>
public class UIPlayDestroyInfo : MonoBehaviour
{
    [NguiBufField(new int[] { 0 })]
    private UILabel m_labRank;
    [NguiBufField(new int[] { 1 })]
    private UILabel m_labScore;
    [NguiBufField(new int[] { 2 })]
    private ParticleSystem m_particle1;
    [NguiBufField(new int[] { 3 })]
    private ParticleSystem m_particle2;

    private FrameWork.Player m_Player;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        Utils.Register(UIGameMsgType.UINotify_Change_NestArrowV, this, OnChangeScoValue);
        Utils.Register(UIGameMsgType.UINotify_Change_NestArrowR, this, OnChangeRankValue);
    }

    public void SetPlayer(FrameWork.Player player)
    {
        m_Player = player;

        // Draws both values at once, so the rank particles also play when the player is first set.
        OnChangeScoValue();
        OnChangeRankValue();
    }

    void OnChangeRankValue(object obj = null)
    {
        if (m_Player == null || transform.gameObject.activeInHierarchy == false) return;
        // A negative rank is shown as 0, e.g. -1 displays "0".
        m_labRank.text = (m_Player.NestArrowRank < 0 ? 0 : m_Player.NestArrowRank).ToString();
        PlayPart();
    }

    void OnChangeScoValue(object obj = null)
    {
        if (m_Player == null || transform.gameObject.activeInHierarchy == false) return;
        m_labScore.text = m_Player.NestArrowValue.ToString();
    }

    void PlayPart()
    {
        m_particle1.Play();
        m_particle2.Play();
    }
}
