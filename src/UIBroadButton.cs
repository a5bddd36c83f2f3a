/*
 * Click handler that plays a button sound and posts the broadcast-record switch notification,
 * always passing true.
 */
using UnityEngine;
using FrameWork;

public class UIBroadButton : MonoBehaviour
{
    bool IsOpen = false;
    void Awake()
    {
        Utils.OnClick(transform, OnRecord, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        IsOpen = false;
    }

    void OnRecord(System.Object obj)
    {
        Utils.Notify(UIGameMsgType.UINotify_Switch_BroadRecord, true);
        IsOpen = !IsOpen;
    }
}
