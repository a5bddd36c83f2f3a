/*
 * Gives a sprite-based boss fish a half-second pink hit tint on every SpriteRenderer in its
 * hierarchy. The tint coroutine is restarted by name on each hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossFish : NormalFish
{
    void Awake()
    {
        Listener();
    }

    protected override void _onHit()
    {

        StopCoroutine("OnHitDelay");
        StartCoroutine("OnHitDelay", 0.5f);
    }

    /// <summary>
    /// Walks depth-first and gives this transform and every descendant that has a SpriteRenderer
    /// the same sortingOrder.
    /// </summary>
    private void RecursionObjectLayer(Transform obj, int order)
    {
        if (obj.GetComponent<SpriteRenderer>())
        {
            obj.GetComponent<SpriteRenderer>().sortingOrder = order;
        }

        int count = obj.childCount;
        if (count <= 0)
        {
            return;
        }

        for (int i = 0; i < obj.childCount; i++)
        {
            Transform child = obj.GetChild(i);
            this.RecursionObjectLayer(child, order);
        }
    }

    IEnumerator OnHitDelay(float time)
    {
        // The tint is (1, 174/255, 174/255, 1). The second call sets plain white rather than any
        // color the renderers had before.
        this.RecursionObjectColor(transform, new Color(255.0f / 255.0f, 174.0f / 255.0f, 174.0f / 255.0f, 255.0f / 255.0f));
        yield return new WaitForSeconds(time);
        this.RecursionObjectColor(transform, new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f));
    }

    private void RecursionObjectColor(Transform obj, Color addColor)
    {
        if (obj.GetComponent<SpriteRenderer>())
        {
            obj.GetComponent<SpriteRenderer>().color = addColor;
        }

        int count = obj.childCount;
        if (count <= 0)
            return;

        for (int i = 0; i < obj.childCount; i++)
        {
            Transform child = obj.GetChild(i);
            this.RecursionObjectColor(child, addColor);
        }
    }
}
