/*
 * Shows the name and remaining time of the next fish king, updated from the UINotify_Fresh_Time
 * broadcast registered in Onload.
 */
using FrameWork;
using UnityEngine;

public class UIFishKingNextInfo : UIOpenHelper
{
    [NguiBufField] private UILabel m_name;
    [NguiBufField] private UILabel m_time;

    protected override void Onload()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Fresh_Time, this, OnRefreshTime);
    }

    private void OnRefreshTime(object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;

        Clock clk = (Clock)obj;

        if (clk.Key != EN_CLOCK_TYPE.FISHKINGNEXT)
            return;

        // A negative time leaves the last shown values; extra must carry the name as a string.
        if (clk.leftSecond >= 0)
        {
            m_name.text = (string)clk.extra;
            m_time.text = Utils.FomatTime(clk.leftSecond, true);
        }
    }
}
