/*
 * Shows or hides the "new" marker child from MonthCardMgr's IsGained flag when loaded, and
 * refreshes it when a recharge-success or welfare-status message arrives.
 */
using FrameWork;
using UnityEngine;

public class UIMonthCardButton : UIOpenHelper
{
    Transform mNew;
    protected override void Onload()
    {
        mNew = transform.Find("new");
        Utils.SetActive(mNew, Singleton<MonthCardMgr>.Instance().IsGained);
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Recharge_Sucess, this, ChangeMontCardInfo);
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Change_Welfare_Status, this, ChangeMontCardInfo);
    }

    private void ChangeMontCardInfo(object obj)
    {
        // Skips refreshes while the button is inactive in the hierarchy.
        if(!gameObject.activeInHierarchy)
        {
            return;
        }
        Utils.SetActive(mNew, Singleton<MonthCardMgr>.Instance().IsGained);
    }
}
