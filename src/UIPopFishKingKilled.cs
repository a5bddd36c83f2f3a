/*
 * OpenView fills two labels from one of ten random localized texts, shows the scale animator and
 * plays its bosscoming1 state. After the clip length read in Awake, it hides the animator and then
 * the whole pop.
 */
using System.Collections;

using UnityEngine;

public class UIPopFishKingKilled : MonoBehaviour 
{
    [NguiBufField(new int[] { 0 })]
    UILabel m_labCont;
    [NguiBufField(new int[] { 1 })]
    UILabel m_labCont2;
    [NguiBufField(new int[] { 2 })]
    Animator m_animScale;

    float time;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, base.gameObject);
        time = m_animScale.GetCurrentAnimatorStateInfo(0).length;
    }
    public void OpenView(int type)
    {
        // Each text must split on '|' into at least two parts.
        string[] strs = Localization.Get("TEXT_FISHKINGKILLED_" + UnityEngine.Random.Range(0, 10)).Split('|');
        m_labCont.text = strs[0];
        m_labCont2.text = strs[1];
        Utils.SetActive(m_animScale, true);
        m_animScale.Play("bosscoming1");
        StopCoroutine("CloseDelay");
        StartCoroutine(CloseDelay());
    }
    IEnumerator CloseDelay()
    {
        yield return new WaitForSeconds(time);
        Utils.SetActive(m_animScale, false);
        gameObject.SetActive(false);
    }
}
