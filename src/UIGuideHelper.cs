/*
 * While enabled, cycles through the tfs hints one at a time. Each hint waits timeIndex seconds,
 * shows for showTime seconds, then the next one follows, starting from a random index. This only
 * runs outside appraisal mode, for Language_zh, and when the player's level is within
 * minLevel..maxLevel inclusive.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIGuideHelper : MonoBehaviour {
    public int minLevel;
    public int maxLevel = 99;

    public Transform[] tfs;

    public float timeIndex = 10f;
    public float showTime = 5f;

    private int index = 0;
    FrameWork.Player self;
    void Awake()
    {
        // The player object is read once here, and OnEnable checks its Level on each enable.
        self = Singleton<GameMgr>.Instance().Self;
    }
    void OnEnable()
    {
        Reset();
        if (!Singleton<VersionSwitch>.Instance().OpenAppraisal && FrameWork.Define.LAUGUAGEFILE == "Language_zh" && self.Level >= minLevel && self.Level <= maxLevel)
            StartCoroutine(IShow());
    }

    void Reset()
    {
        // Stops any running show/hide loop before starting over, so re-enabling never runs two
        // loops.
        StopAllCoroutines();
        Utils.ForEach(tfs.Length, i =>
        {
            Utils.SetActive(tfs[i], false);
        });

        System.Random rd = new System.Random();
        // The upper bound is exclusive, so the index is always a valid position in tfs.
        index = rd.Next(0, tfs.Length);
    }

    IEnumerator IShow()
    {
        yield return new WaitForSeconds(timeIndex);
        Utils.SetActive(tfs[index], true);
        StartCoroutine(IHide());
    }

    IEnumerator IHide()
    {
        yield return new WaitForSeconds(showTime);
        Utils.SetActive(tfs[index], false);
        // Wraps around, so with three hints the order from index 2 goes 2, 0, 1.
        index++;
        if (index >= tfs.Length)
            index = 0;
        StartCoroutine(IShow());
    }
}
