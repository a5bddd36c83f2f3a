/*
 * Makes child sprites twinkle at random: every 0.1 seconds each sprite's next visibility is drawn
 * from a probability that depends on whether it is lit now.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 随机闪烁
/// </summary>
public class UIRandomLight : MonoBehaviour
{
    private UISprite[] m_uiSprite;

    void Awake()
    {
        m_uiSprite = transform.GetComponentsInChildren<UISprite>();
    }

    void OnEnable()
    {
        StartCoroutine(LoopLight());
    }

    private IEnumerator LoopLight()
    {
        while (true)
        {
            Utils.ForEach(m_uiSprite.Length, (int s) =>
            {
                if (m_uiSprite[s].gameObject.activeInHierarchy)
                {
                    // Random.value lies in [0,1]. A lit sprite stays lit with about an 80% chance,
                    // and a dark one lights with about a 5% chance.
                    Utils.SetActive(m_uiSprite[s], Random.value <= 0.8f);
                }
                else
                {
                    Utils.SetActive(m_uiSprite[s], Random.value <= 0.05f);
                }
            });

            yield return new WaitForSeconds(0.1f);
        }
    }
}
