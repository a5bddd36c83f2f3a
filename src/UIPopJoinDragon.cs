/*
 * Shows the dragon entry banner for the current stage. InitView fills the buffer-bound fields,
 * takes icon and description from the current DragonBombTemplate, picks the text by progress and
 * hides the banner two seconds later; AnimToStart restarts the entry animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 骨龙UI
/// </summary>
public class UIPopJoinDragon : MonoBehaviour
{
    [NguiBufField(new int[] { 0 })]
    private UILabel m_tftip1;
    [NguiBufField(new int[] { 1 })]
    private UILabel m_tftip2;
    [NguiBufField(new int[] { 2 })]
    private UISprite m_spIcon1;
    [NguiBufField(new int[] { 3 })]
    private UISprite m_spIcon2;
    [NguiBufField(new int[] { 4 })]
    private Animator m_animator;
    private DragonBombTemplate m_curItem;
    public void InitView(DragonProgress pro)
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_curItem = Singleton<DragonNestMgr>.Instance().CurDragonStatus;
        m_spIcon1.spriteName = m_curItem.Icon;
        m_spIcon2.spriteName = m_curItem.Icon;
        // DestroyArmor and LastAttack each set their own pair of texts; any other progress leaves
        // both labels as they were.
        if (pro == DragonProgress.DestroyArmor)
        {
            m_tftip1.text = m_curItem.DragonDes;
            m_tftip2.text = "入场";
        }
        else if (pro == DragonProgress.LastAttack)
        {
            m_tftip1.text = string.Format("狂暴{0}", m_curItem.DragonDes);
            m_tftip2.text = "本体入场";
        }
        // The coroutine hides this object after two seconds.
        StartCoroutine(OnDelay());
    }
    IEnumerator OnDelay()
    {
        yield return new WaitForSeconds(2.0f);
        Utils.SetActive(transform, false);
    }
    public void AnimToStart()
    {
        m_animator.Play("LongRuChang_01", 0, 0);
        // Plays from normalized time 0 on layer 0, and Update(0) applies the first frame at once
        // without waiting for the next frame.
        m_animator.Update(0);
    }
}
