/*
 * OpenView shows one of ten random localized lines and the fish's round head icon from its
 * template. It hides the pop after the animator clip length read in Awake.
 */
using System.Collections;

using UnityEngine;

public class UIPopFishkingYield : MonoBehaviour 
{
        [NguiBufField(new int[] { 0 })]
    Animator m_animator;

        [NguiBufField(new int[] { 1 })]
    UILabel m_labCont;
    [NguiBufField(new int[] { 2 })]
    UISprite m_spFishIcon;
    float m_time;
    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_time = m_animator.GetCurrentAnimatorStateInfo(0).length;
    }

    /// <summary>
    /// 打开UI 展示
    /// </summary>
    /// <param name="fishType"></param>
    public void OpenView(int fishType)
    {
        // The close timer starts first, so a null template only leaves the icon unchanged and the
        // pop still closes.
        StartCoroutine(CloseDelay());
        m_labCont.text = Localization.Get("TEXT_FISHKING_YIELD_" + UnityEngine.Random.Range(0, 10).ToString());
        FishTemplate fishTemplate = FrameWork.TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[fishType];
        if (fishTemplate == null)
            return;
        m_spFishIcon.spriteName = fishTemplate.HeadIconCir;
    }
    IEnumerator CloseDelay()
    {
        yield return new WaitForSeconds(m_time);
        gameObject.SetActive(false);
    }
}
