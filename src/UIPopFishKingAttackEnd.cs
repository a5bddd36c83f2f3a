/*
 * Each time it is enabled, it fills three labels from one of ten randomly chosen localized texts.
 * It hides itself after the current animation clip's length.
 */
using System.Collections;

using UnityEngine;

public class UIPopFishKingAttackEnd : MonoBehaviour {
    [NguiBufField(new int[] { 0 })]
    Animator m_anim;

    [NguiBufField(new int[] { 1 })]
    UILabel m_labContext;
    [NguiBufField(new int[] { 2 })]
    UILabel m_labContext2;
    [NguiBufField(new int[] { 3 })]
    UILabel m_labContext3;
    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
    }
    IEnumerator ColoseDelay()
    {
        yield return new WaitForSeconds(m_anim.GetCurrentAnimatorStateInfo(0).length);
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        StartCoroutine(ColoseDelay());
        // Random.Range(0, 10) yields 0 to 9. Each of those texts must hold at least three parts
        // separated by '|'.
        string[] strs = Localization.Get("TEXT_FISHKINGATTACHEND_" + UnityEngine.Random.Range(0, 10)).Split('|');
        m_labContext.text = strs[0];
        m_labContext2.text = strs[1];
        m_labContext3.text = strs[2];
    }
}
