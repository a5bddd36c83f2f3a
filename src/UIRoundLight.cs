/*
 * Shows two chasing lights on a ring of child sprites. Two lit positions sit half a ring apart and
 * move one step each tick, and every other sprite fades a little per tick, which leaves a trail
 * behind each light.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 追光
/// </summary>
public class UIRoundLight : MonoBehaviour
{
    private UISprite[] m_uiSprite;

    private int count1;
    private int count2;

    private int length;

    /// <summary>
    /// Seconds between steps.
    /// </summary>
    public float speed = 0.05f;

    void Awake()
    {
        m_uiSprite = transform.GetComponentsInChildren<UISprite>();
        length = m_uiSprite.Length;
        // The opposite light is placed length/2 steps away, which needs an even count to be
        // exactly opposite.
        if (length % 2 != 0)
        {
            Debug.LogError("RoundLightWrong");
        }
    }

    void OnEnable()
    {
        count1 = Random.Range(0, length);
        // For example, with length 8, count1=3 gives count2=(3+4)%8=7.
        count2 = (count1 + length / 2) % length;

        Utils.ForEach(length, (int s) =>
        {
            m_uiSprite[s].alpha = 0f;
        });

        StartCoroutine(LoopLight());
    }

    private IEnumerator LoopLight()
    {
        while (true)
        {
            Utils.ForEach(length, (s) =>
            {
                if (count1 == s || count2 == s)
                {
                    m_uiSprite[s].alpha = 1f;
                    
                }
                else
                {
                    // Each tick fades by 1.5/length; with 10 sprites that is 0.15 per step. The
                    // clamp stops the fade at 0.01, not 0.
                    m_uiSprite[s].alpha = Mathf.Clamp(m_uiSprite[s].alpha - 1.5f / length, 0.01f , 1f);
                }
            });

            // Both lights move one step per tick and wrap at the ring's end, so they stay half a
            // ring apart.
            count1 = (count1 + 1) % length;
            count2 = (count2 + 1) % length;

            yield return new WaitForSeconds(speed);
        }
    }
}
