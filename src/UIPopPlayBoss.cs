/*
 * A timed boss notice. InitView sets a localized message, a frame sprite from the local player's
 * title achievement, and an icon chosen by IconType. It hides the pop after the animator clip
 * length read in Awake.
 */
using System.Collections;

using FrameWork;

using UnityEngine;

public class UIPopPlayBoss : MonoBehaviour
{
    [NguiBufField(new int[] { 0 })]
    Animator m_animator;

    [NguiBufField(new int[] { 1 })]
    UILabel m_labCont;
    [NguiBufField(new int[] { 2 })]
    UISprite m_spFishIcon;
    [NguiBufField(new int[] { 3 })]
    UISprite m_spFishIconBg;
    [NguiBufField(new int[] { 4 })]
    UILabel m_labVip;
    float m_time;
    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_time = m_animator.GetCurrentAnimatorStateInfo(0).length;
    }

    /// <summary>
    /// 打开UI 展示
    /// </summary>
    /// <param name="IconType"></param>
    /// <param name="content"></param>
    /// <param name="fishType"></param>
    public void InitView(int IconType, string content, int fishType = 0)
    {
        StartCoroutine(CloseDelay());
        m_labCont.text = Localization.Get(content);
        Player user = Singleton<GameMgr>.Instance().Self;
        AchieveTemplate achtem = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[user.Title];
        // When the player's title has no achievement template, the frame sprite is hidden instead
        // of set.
        if (achtem != null)
        {
            m_spFishIconBg.spriteName = achtem.FaceIcon;
        }
        else
        {
            Utils.SetActive(m_spFishIconBg, false);
        }
        // IconType 1 shows the fish head icon for fishType. IconType 2 shows the player's face,
        // with the VIP label filled from the player's VIP level. Any other value leaves the icon
        // as it was, with the VIP label hidden.
        Utils.SetActive(m_labVip.transform, IconType == 2);
        if (IconType == 1)
        {
            FishTemplate fishTemplate = FrameWork.TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[fishType];
            if (fishTemplate == null)
                return;
            m_spFishIcon.spriteName = fishTemplate.HeadIconCir;
        }
        else if (IconType == 2)
        {
            m_spFishIcon.spriteName = Utils.GetFaceId(user.Icon);
            m_labVip.text = string.Format("贵族{0}", user.VIP);
        }
    }
    IEnumerator CloseDelay()
    {
        yield return new WaitForSeconds(m_time);
        gameObject.SetActive(false);
    }

}
