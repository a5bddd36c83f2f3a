/*
 * Holds references to a broadcast's player name, title, icon and its scale and alpha tweens,
 * indexed 0 to 6 for NguiBuf; it defines no behavior.
 */
using UnityEngine;
using FrameWork;

/// <summary>
/// 　描  述：成就广播
/// </summary>
public class UISBDAchieveBroadcast : MonoBehaviour
{
    [NguiBufField(0)]
    private UILabel m_labPlayerName;
    [NguiBufField(1)]
    private Transform m_tfTwoName;
    [NguiBufField(2)]
    private UILabel m_labActivityName;
    [NguiBufField(3)]
    private UISprite m_spActivityIcon;
    
    [NguiBufField(4)]
    private Transform m_tween;
    [NguiBufField(5)]
    private TweenScale m_tweenScale;
    [NguiBufField(6)]
    private TweenAlpha m_tweenAlpha;
}
