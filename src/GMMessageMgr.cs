/*
 * Holds the current GM message and a restartable countdown of timeSum (30); when it ends, a
 * notification closes the message and its button, and isShowBtn is cleared.
 */
using SimpleJson;

public class GMMessageMgr : Singleton<GMMessageMgr>
{
    public GMMessageInfo CurrentMesInfo { get; set; }

    public bool isShowBtn;

    private int timeSum = 30;

    public void StartCount()
    {
        // Stopping the clock of this type first lets a repeat call restart the countdown.
        Clock.StopClock(EN_CLOCK_TYPE.GMMESSAGEBTN);
        Clock.CreateClock(EN_CLOCK_TYPE.GMMESSAGEBTN, timeSum, null, (a) =>
        {
            Utils.Notify(FrameWork.UIGameMsgType.UINotify_CloseGmMessageAndBtn, null);
            isShowBtn = false;
        });

    }
}
