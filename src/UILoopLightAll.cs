/*
 * Makes all collected child sprites blink together by flipping each sprite's visibility every 0.4
 * seconds.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 轮数闪烁
/// </summary>
public class UILoopLightAll : MonoBehaviour
{
    private UISprite[] m_uiSprite;

    void Awake()
    {
        m_uiSprite = transform.GetComponentsInChildren<UISprite>();
    }

    private void OnEnable()
    {
        StartCoroutine(LoopLightAll());
    }

    private IEnumerator LoopLightAll()
    {
        while (true)
        {
            Utils.ForEach(m_uiSprite.Length, (int s) =>
            {
                // Each sprite is set to the opposite of its current state, so sprites that begin
                // out of step stay out of step.
                Utils.SetActive(m_uiSprite[s], !m_uiSprite[s].gameObject.activeInHierarchy);
            });

            yield return new WaitForSeconds(0.4f);
        }
    }

}
