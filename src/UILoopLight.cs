/*
 * Makes lights alternate: every 0.4 seconds it switches between showing the even-indexed child
 * sprites and the odd-indexed ones.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 轮换闪烁
/// </summary>
public class UILoopLight : MonoBehaviour
{
    private UISprite[] m_uiSprite;

    private void Awake()
    {
        // By default GetComponentsInChildren skips inactive objects, so sprites that are inactive
        // at Awake are never cycled.
        m_uiSprite = transform.GetComponentsInChildren<UISprite>();
    }

    private void OnEnable()
    {
        // Unity stops coroutines when the object is deactivated, so each enable starts one fresh
        // loop.
        StartCoroutine(LoopLight());
    }

    private IEnumerator LoopLight()
    {
        while (true)
        {
            Utils.ForEach(m_uiSprite.Length, (int s) =>
            {
                // For example, with four sprites, 0 and 2 are lit first, then 1 and 3.
                Utils.SetActive(m_uiSprite[s], s % 2 == 0);
            });
            yield return new WaitForSeconds(0.4f);

            Utils.ForEach(m_uiSprite.Length, (int s) =>
            {
                Utils.SetActive(m_uiSprite[s], s % 2 == 1);
            });
            yield return new WaitForSeconds(0.4f);
        }
    }
}
