/*
 * Runs the free-recharge mission button. A click sends the switch-to-view notification with true.
 * When VersionSwitch allows it, UpdateNew fetches the mission progress and lights the "new" marker
 * if any mission is Finished. A failed fetch, or the switch being off, hides the whole button.
 */
using UnityEngine;

public class UIFifteenCostButton : MonoBehaviour
{
    private Transform NewPoint;

    void Awake()
    {
        NewPoint = transform.Find("new");
        Utils.OnClick(transform, go => {
            Utils.Notify(FrameWork.UIGameMsgType.UINotify_Switch_FifteenFreeCost, true); 
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // The subscription is made even when the button is hidden; later updates can only hide it
        // or change the marker.
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Update_FifteenHfNew, this, UpdateNew);
        if (Singleton<VersionSwitch>.Instance().ShowFifteenHf)
        {
            UpdateNew();
        }
        else
        {
            Utils.SetActive(transform, false);
        }
    }

    void UpdateNew(object obj = null)
    {
        Singleton<FifteenFreeCostMgr>.Instance().GetFifteenHfMission((bool isSuccess, System.Collections.Generic.Dictionary<int, FifteenHfMissionProgress> dic) => {
            if (!isSuccess)
            {
                Utils.SetActive(transform, false);
                return;
            }
            bool needNew = false;
            // Stops at the first Finished mission; an empty dictionary leaves the marker off.
            foreach (var i in dic)
            {
                if (i.Value.Status == FifteenMissionStatus.Finished)
                {
                    needNew = true;
                    break;
                }
            }
            Utils.SetActive(NewPoint, needNew);
        });
    }
}
