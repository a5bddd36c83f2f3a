/*
 * Queues UI actions so that one plays at a time, and builds the poker-card action. Add enqueues
 * and calls PlayNext, which runs at most one action per call. The running action sets IsPlaying
 * itself, as UIFishPokerAction.InitData does; when it finishes it clears the flag and calls
 * PlayNext to start the next one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class FishActionMgr : Singleton<FishActionMgr>
{
    public bool IsPlaying = false;

    private Queue<Action> m_queue = new Queue<Action>();

    public void Add(Action action)
    {
        if (action != null)
        {
            m_queue.Enqueue(action);
        }
        PlayNext();
    }

    public void Clear()
    {
        m_queue.Clear();
        IsPlaying = false;
    }

    public void PlayNext()
    {
        // While an action is playing, new adds only queue up; they run when that action finishes.
        if (IsPlaying)
            return;

        IsPlaying = false;

        if (m_queue.Count <= 0)
        {
            Clear();
            return;
        }

        var peek = m_queue.Peek();
        if (peek == null)
        {
            m_queue.Dequeue();
            PlayNext();
            return;
        }

        Action action = m_queue.Dequeue();
        action();
    }

    public static void PlayFishPokerAction(FishPokerData data)
    {
        GameObject action = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIFISHPOKERACTION);
        UIFishPokerAction script = action.GetComponent<UIFishPokerAction>();
        script.InitData(data, GameMgr.Instance().UIPlayerList[GameMgr.Instance().Self.ChairId].PosBattrey);
    }
}

public class FishPokerData
{
    public int TypeId;
    public int Rate;
    public int Money;
    public List<Item> Awards;
}
