/*
 * A fish-arrival banner that shows a fish's name and icon from its template. It hides itself after
 * the animator's current clip length, or after 2 seconds when no animator is bound.
 */
using System.Collections;

using UnityEngine;

public class UIPopFishComming : MonoBehaviour 
{
        [NguiBufField(new int[] { 0 })]
    Animator m_animator;

        [NguiBufField(new int[] { 1 })]
    UILabel m_labFishName;
    [NguiBufField(new int[] { 2 })]
    UISprite m_spFishIcon;
    float m_time = 2f;
    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        if (m_animator)
        {
            m_time = m_animator.GetCurrentAnimatorStateInfo(0).length;
        }
    }

    /// <summary>
    /// 打开UI 展示
    /// </summary>
    /// <param name="type"></param>
    public void OpenView(int type)
    {
        // The close timer starts before the template lookup, so the banner still hides when the
        // lookup returns null.
        StartCoroutine(enumerator());
        FishTemplate fishTemplate = FrameWork.TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[type];
        if (fishTemplate == null)
            return;
        m_labFishName.text = fishTemplate.FishName;
        m_spFishIcon.spriteName = fishTemplate.FishIcon;
    }

    IEnumerator enumerator()
    {
        yield return new WaitForSeconds(m_time);
        gameObject.SetActive(false);
    }
}
