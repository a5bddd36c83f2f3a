/*
 * Runs queued pop actions one at a time through static state shared by every pop. AddAction
 * enqueues an action and tries to start the next one, and PlayNext does nothing while isPlaying is
 * set. OnClose hides the pop, clears isPlaying and moves on, optionally after a TimeMgr delay.
 */
using System;
using System.Collections.Generic;

using FrameWork;

using UnityEngine;

public class UIPopBase : UIPopView
{
    public static void AddAction(System.Action endPopAction)
    {
        if (endPopAction != null)
            PopActionQueue.Enqueue(endPopAction);
        PlayNext();
    }

    public static void ClearAction()
    {
        PopActionQueue.Clear();
        UIPopBase.isPlaying = false;
    }

    private static void PlayNext()
    {
        if (isPlaying)
            return;

        if (PopActionQueue.Count <= 0)
        {
            ClearAction();
            return;
        }

        // Null entries at the head are dropped, and the next entry is tried recursively.
        if (PopActionQueue.Peek() == null)
        {
            PopActionQueue.Dequeue();
            PlayNext();
        }
        else
        {
            PopActionQueue.Dequeue()();
        }
    }

    protected void OnClose(float deylayTime = 0)
    {
        gameObject.SetActive(false);
        isPlaying = false;
        if (deylayTime != 0)
            MonoSingleton<TimeMgr>.Instance().Do(deylayTime, () => { PlayNext(); });
        else
            PlayNext();
    }

    protected override void OnBackEvent(object obj)
    {
        OnClose();
    }
    public static Queue<System.Action> PopActionQueue = new Queue<System.Action>();
    public static bool isPlaying = false;
}
