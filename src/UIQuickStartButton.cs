/*
 * Quick-start button. A click tries to rejoin the room saved under LastEnterRoomQuick if that ID
 * is in Define.QuickEnterRoomList, and otherwise sends the general quick-start message. The saved
 * ID is read once in Awake, so later changes to the preference are not seen until the component is
 * recreated.
 */
using UnityEngine;
using FrameWork;

/// <summary>
/// 快速开始
/// </summary>
public class UIQuickStartButton : MonoBehaviour {

    int m_lastQuickRoomId;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnQuickStart;
        
        // GetInt yields 0 when the key is absent, and 0 then goes through the list lookup like any
        // other ID.
        m_lastQuickRoomId = PlayerPrefs.GetInt("LastEnterRoomQuick");
    }


    /// <summary>
    /// 快速开始
    /// </summary>
    /// <param name="button"></param>
    void OnQuickStart(GameObject button)
    {
        if (Define.QuickEnterRoomList.IndexOf(m_lastQuickRoomId) != -1)
        {
            CheckQuickRoom();
        }
        else
        {
            NormalQuick();
        }
    }

    /// <summary>
    /// 检查房间是否存在，存在则快速加入，否则打开普通快速加入界面
    /// </summary>
    void CheckQuickRoom()
    {
        // Rooms 1050, 1060 and 1070 each use their own existence or limit check. Every failed
        // check falls back to NormalQuick.
        if (m_lastQuickRoomId == 1050)
        {
            Singleton<InviteRoomMgr>.Instance().JustOwnRoomExist((bool Exit) =>
            {
                if (Exit)
                {
                    Singleton<InviteRoomMgr>.Instance().OnRequestJoinRoom(65535, string.Empty);
                }
                else
                {
                    NormalQuick();
                }
            }, -1);
        }
        else if (m_lastQuickRoomId == 1060)
        {
            Singleton<MatchRoomMgr>.Instance().JustCheckRoomStatu((bool Exit) =>
            {
                if (Exit)
                {
                    MonoSingleton<NetMgr>.Instance().RequestSitdown(1060, null, 65535, string.Empty, -1, string.Empty, 65535);
                }
                else
                {
                    NormalQuick();
                }
            });
        }
        else if (m_lastQuickRoomId == 1070)
        {
            if (Singleton<RoomMgr>.Instance().CheckRoomLimits(GameType.Nuclear_War, false))
            {
                Singleton<NuclearWarMgr>.Instance().RequestSitdown(65535, 65535);
            }
            else
            {
                NormalQuick();
            }

        }
        else
        {
            RoomTemplate roomTemplate = FrameWork.TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[m_lastQuickRoomId];
            // A null template also falls back, before any limit check is made.
            if (roomTemplate == null)
            {
                NormalQuick();
                return;
            }
            Utils.CheckLimitWithBool(roomTemplate.Limit, (bool isOverLimit, string popstring) =>
            {
                // A true isOverLimit sits down directly in the saved room; false falls back to the
                // normal quick-start.
                if (!isOverLimit)
                {
                    NormalQuick();
                }
                else
                {
                    MonoSingleton<NetMgr>.Instance().RequestSitdown(m_lastQuickRoomId, null, 65535, string.Empty, -1, string.Empty, 65535);
                }
            }, false);
        }
    }


    /// <summary>
    /// Sends the quick-start message with true; this is the shared fallback for every branch.
    /// </summary>
    private void NormalQuick()
    {
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Room_Quickstart, true);
    }
}
