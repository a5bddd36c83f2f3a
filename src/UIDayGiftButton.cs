/*
 * Runs the daily super-gift button. Awake asks DaySupergiftMgr for the current gift info. In the
 * callback the button hides itself and sends a grid refresh when the gift is closed, and records
 * isOpen. The click handler is chosen from isOpen right after that request. IsOnTime checks again
 * on each click and either shows an out-of-time notice or opens the daily super-gift view. Both
 * paths refresh the purchase marker.
 */
using UnityEngine;
using FrameWork;

public class UIDayGiftButton : MonoBehaviour
{
    /// <summary>
    /// Marker shown while the gift has not been fully bought.
    /// </summary>
    public Transform m_NewPoint;
    public bool isOpen = false;
    void Awake()
    {
        Singleton<DaySupergiftMgr>.Instance().GetDailyGiftInfo((bool IsOk) =>
        {
            if (!Singleton<DaySupergiftMgr>.Instance().CurDailyGiftInfo.IsOpen)
            {
                Utils.SetActive(transform, Singleton<DaySupergiftMgr>.Instance().CurDailyGiftInfo.IsOpen);
                Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, 1);
                isOpen = false;
                DayGiftButtonShake();
            }
            else
            {
                isOpen = true;
                DayGiftButtonShake();
            }
        });

        // isOpen is read as soon as GetDailyGiftInfo returns. If the callback has not yet run, it
        // is still false and IsOnTime gets bound.
        if (isOpen)
        {
            Utils.OnClick(transform, UnUsual, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }
        else
        {
            Utils.OnClick(transform, IsOnTime, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }
    }

    void IsOnTime(object obj)
    {
        Singleton<DaySupergiftMgr>.Instance().GetDailyGiftInfo((bool IsOk) =>
        {
            if (!Singleton<DaySupergiftMgr>.Instance().CurDailyGiftInfo.IsOpen)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_DAYGIFT_OUTOFTIME");
            }
            else
            {
                // The notification payload is replaced with a boxed 0.
                obj = 0;
                Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_DailySuperGift, obj);
            }
            DayGiftButtonShake();
        });
    }

    void DayGiftButtonShake()
    {
        // Either branch leaves the marker visible exactly when IsBuyFinshed() returns false.
        if (!Singleton<DaySupergiftMgr>.Instance().IsBuyFinshed())
        {
            Utils.SetActive(m_NewPoint, !Singleton<DaySupergiftMgr>.Instance().IsBuyFinshed());
        }
        else
        {
            Utils.SetActive(m_NewPoint, !Singleton<DaySupergiftMgr>.Instance().IsBuyFinshed());
        }
    }

    void UnUsual(object obj)
    {
        Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_DAYGIFT_MESSAGE");
    }  
}
