/*
 * Moves a light marker around 24 tiles found by name in Awake. StartChasing is a coroutine: it
 * runs at least two laps and then slows down over the last steps to stop on stopIndex. mCurIndex
 * stays between runs, so the next run starts from the last stop.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 小玛丽外圈24格的跑灯
/// </summary>
public class TileManager : MonoBehaviour
{
    const int TILECOUNT = 24;
    /// <summary>
    /// 每次至少跑的圈数
    /// </summary>
    const int MINLAP = 2;
    /// <summary>
    /// 最后减速的格数
    /// </summary>
    const int SLOWSTEPS = 8;
    const float FASTTIME = 0.05f;

    private Transform[] mTiles = new Transform[TILECOUNT];
    private Transform mLight;
    private int mCurIndex;

    void Awake()
    {
        for (int i = 0; i < TILECOUNT; i++)
        {
            mTiles[i] = transform.Find("Tile_" + i);
        }
        mLight = transform.Find("Light");
    }

    /// <summary>
    /// 跑灯：跑几圈后减速停在 stopIndex
    /// </summary>
    /// <param name="stopIndex">停止的格子</param>
    /// <param name="onStop">开始减速（中间的格子开始停）</param>
    /// <param name="onEnd">停稳</param>
    public IEnumerator StartChasing(int stopIndex, Action onStop, Action onEnd)
    {
        // The double modulo keeps the forward distance within 0..23 even when stopIndex is behind.
        // Example: from 20 to 3, (3-20)%24 = -17, +24 = 7, %24 = 7, so steps = 48 + 7 = 55.
        int steps = MINLAP * TILECOUNT + ((stopIndex - mCurIndex) % TILECOUNT + TILECOUNT) % TILECOUNT;
        for (int i = 1; i <= steps; i++)
        {
            mCurIndex = (mCurIndex + 1) % TILECOUNT;
            mLight.localPosition = mTiles[mCurIndex].localPosition;
            // slow is 0 eight steps before the end. onStop fires there once, and steps is always
            // at least 48. After that each wait grows by 0.05s: on the last step slow = 8, so the
            // wait is 0.45s.
            int slow = i - (steps - SLOWSTEPS);
            if (slow == 0)
            {
                onStop();
            }
            yield return new WaitForSeconds(FASTTIME * (1 + Mathf.Max(0, slow)));
        }
        onEnd();
    }
}
