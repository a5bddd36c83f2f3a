/*
 * Runs an action once after a delay in seconds, through a coroutine on this singleton; a null
 * action is skipped.
 */
using System;
using System.Collections;
using UnityEngine;

public class TimeMgr : MonoSingleton<TimeMgr>
{
    public void Do(float time, Action action)
    {
        StartCoroutine (IDo (time, action));
    }

    IEnumerator IDo(float time, Action action)
    {
        yield return new WaitForSeconds (time);

        if (action != null) {
            action ();
        }
    }
}
