/*
 * Runs queued popup actions one at a time across every popup that derives from this class. The
 * queue and isPlaying flag are static, so all instances share them. Enabling such a view marks a
 * popup as playing, and closing it through the back event clears the flag and starts the next
 * action. AddAction enqueues and tries to play at once; ClearAction drops everything pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIActionBase : UIPopView
{
    public static Queue<Action> PopActionQueue = new Queue<Action>();
    public static bool isPlaying = false;

    #region Unity API

    protected override void OnEnable()
    {
        base.OnEnable();
        isPlaying = true;
    }

    #endregion

    protected override void OnBackEvent(object obj)
    {
        base.OnBackEvent(obj);
        isPlaying = false;
        PlayNext();
    }

    private static void PlayNext()
    {
        // PlayNext never sets isPlaying itself; it relies on the invoked action enabling a view
        // whose OnEnable sets it.
        if (isPlaying)
        {
            return;
        }
        if (PopActionQueue.Count > 0)
        {
            // Null entries can only get in through the public queue; they are discarded and the
            // next entry is tried.
            if(PopActionQueue.Peek() == null)
            {
                PopActionQueue.Dequeue();
                PlayNext();
            }
            else
            {
                PopActionQueue.Dequeue().Invoke();
            }
        }

    }

    public static void AddAction(Action endPopAction)
    {
        if (endPopAction != null)
        {
            PopActionQueue.Enqueue(endPopAction);
        }

        PlayNext();
    }

    public static void ClearAction()
    {
        PopActionQueue.Clear();
        isPlaying = false;
    }

}
