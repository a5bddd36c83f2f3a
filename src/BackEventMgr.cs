/*
 * Handles the Escape key (which Unity also reports for the Android back button) once per frame and
 * decides what it does from the current scene. Panels register a close callback with PushStack. In
 * the hall or a game scene, a back press runs the newest callback whose panel is still active, and
 * the logout or quit-room dialog opens only when no such panel is left. On the login scene the
 * press exits the game. Presses are ignored in the Cptest build, while StopBack is set, or while
 * any of the listed blocking panels is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BackEventMgr : MonoSingleton<BackEventMgr>
{
    /// <summary>
    /// While true, Update returns before any back handling, so the callback stack is left as it is.
    /// </summary>
    public bool StopBack = false;//停止安卓退出
    Stack<BackStackObject> m_backEventStack = new Stack<BackStackObject>();

    void Update()
    {
        if (FrameWork.Define.VERSION_TYPE == FrameWork.VersionType.Cptest)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (StopBack)
            {
                return;
            }
            else if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.LOADINGWAIT)
                || MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UISKIP)
                || MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.LOADSCENE)
                || MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.LILIANCHANGMAXGOLD)
                || MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.TWOBUTTONPOPVIEW)
                || MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.ONEBUTTONPOP)
                || MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIBIGMESSAGEBOX)
                || MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.RANKINGLIST)
                || MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.RECONNECTINGTIP)
                || MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIWAITING)
                || MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIMARY)
                || MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UIANTIINDULGENCEPOP)
                )
            {
                // Any of these panels being open swallows the press; registered callbacks stay in
                // place for the next press.
                return;
            }
            else
            {
                switch (Singleton<GameMgr>.Instance().CurScene)
                {
                    case FrameWork.EN_SCENE_TYPE.LOGIN:
                        Singleton<GameMgr>.Instance().ExitGame();
                        break;
                    case FrameWork.EN_SCENE_TYPE.HALL:
                        // The scene's dialog is reached only when no live registered panel took
                        // the press.
                        if (PopStack())
                        {
                            return;
                        }
                        Singleton<GameMgr>.Instance().InstantiateLogOutGameUI();
                        break;
                    case FrameWork.EN_SCENE_TYPE.FISHING:
                    case FrameWork.EN_SCENE_TYPE.MAJOR:
                    case FrameWork.EN_SCENE_TYPE.POP:
                        if (PopStack())
                        {
                            return;
                        }
                        Singleton<GameMgr>.Instance().InstantiateQuitRoomUI();
                        break;
                }
            }

        }
    }

    public void PushStack(Transform obj, Action<object> bEvent)
    {
        // Entries with a null Transform or callback are never stored.
        if (obj == null || bEvent == null)
        {
            return;
        }
        m_backEventStack.Push(new BackStackObject(obj, bEvent));
    }

    public void ClearStack()
    {
        m_backEventStack.Clear();
    }

    /// <summary>
    /// Pops until it finds an entry whose Transform still exists (Unity's null check treats
    /// destroyed objects as null) and is active in the hierarchy, runs its callback with a null
    /// argument and returns true. Stale entries are discarded on the way: if the top entry's panel
    /// is hidden and the one below is open, one press drops the first and runs the second. Returns
    /// false once the stack is empty.
    /// </summary>
    bool PopStack()
    {
        if (m_backEventStack.Count == 0)
        {
            return false;
        }

        BackStackObject obj = m_backEventStack.Pop();
        if (obj.m_obj != null && obj.m_backEvent != null && obj.m_obj.gameObject.activeInHierarchy)
        {
            obj.m_backEvent(null);
            return true;
        }

        return PopStack();
    }
}

/// <summary>
/// Pairs a panel Transform with the callback to run on back; PopStack reads both fields directly.
/// </summary>
public class BackStackObject
{
    public Transform m_obj;
    public Action<object> m_backEvent;
    public BackStackObject(Transform obj, Action<object> bevent)
    {
        m_obj = obj;
        m_backEvent = bevent;
    }
}
