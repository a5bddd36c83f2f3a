/*
 * Cycles a texture array through the material's _HuiDu property at ten frames a second, looping
 * back to the first frame after the last.
 */
using UnityEngine;

public class WaveAnim : MonoBehaviour
{
    public Texture2D[] frames;
    Renderer r;

    float time = 0;
    int curIndex = 0;
    int nframesPerSecond = 10;
    void Awake()
    {
        r = GetComponent<Renderer>();
        r.sortingOrder = 643;
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time > 1f / nframesPerSecond)
        {
            // Resetting to 0 drops any leftover time.
            time = 0;
            curIndex ++;
            if (curIndex >= frames.Length)
                curIndex = 0;
            r.material.SetTexture("_HuiDu", frames[curIndex]);
        }
    }
}
