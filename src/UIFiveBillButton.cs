/*
 * Runs the five-yuan bill button. init reads the cached bill info from ActivityGiftMgr and hides
 * the button when there is none or when progress is 0. Otherwise checkFiveYuanBillInfo asks the
 * server, shows or hides the button and starts a countdown clock. Clock ticks arrive as Fresh_Time
 * messages, which onRefreshFiveYuanTime filters and relays as fiveYuanCDTime for refreshCDTime to
 * show. When the clock ends, onFiveYuanTimeOver hides the button. Clicking requests fresh info and
 * opens the screen for the current progress step.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class UIFiveBillButton : MonoBehaviour
{
    public UILabel m_lbName;
    public UILabel m_lbCDTime;

    void Awake()
    {
        Utils.OnClick(transform, onFiveYuanBill, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_hideFiveYuan, this, onHideFiveYuanBill);
        // This button is handed to UIPopSeriesMgr as its target transform.
        MonoSingleton<UIPopSeriesMgr>.Instance().TransformTarget = transform;
        Utils.Register(UIGameMsgType.UINotify_fiveYuanCDTime, this, refreshCDTime);

        init();
    }

    void init()
    {
        GetFiveBillInfo fiveBillInfo = Singleton<ActivityGiftMgr>.Instance().GetFiveBillInfo();
        if (fiveBillInfo == null || fiveBillInfo.fiveBillInfo == null)
        {
            gameObject.SetActive(false);
            return;
        }
        // Progress 0 hides the button before any server call.
        if (fiveBillInfo.fiveBillInfo.progress == 0)
        {
            gameObject.SetActive(false);
            // Each visibility change in this class is followed by UINotify_Refresh_Grid carrying a
            // boxed 1.
            Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, (object)1);
            return;
        }
        checkFiveYuanBillInfo();
    }

    void refreshCDTime(object obj)
    {
        // The payload must be a boxed int count of seconds.
        int second = (int)obj;
        m_lbCDTime.text = Utils.FomatTimeType4(second);
    }

    void onRefreshFiveYuanTime(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        Clock clock = (Clock)obj;
        // Fresh_Time carries every clock, so ticks from other clocks are dropped here.
        if (clock.Key != EN_CLOCK_TYPE.FIVEYUANCDTIME)
        {
            return;
        }
        // Only tick counts at or above zero are passed on to the label.
        if (clock.leftSecond >= 0)
        {
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_fiveYuanCDTime, clock.leftSecond);
        }
    }

    void onFiveYuanBill(object obj=null)
    {
        Singleton<ActivityGiftMgr>.Instance().RequestFiveYuanBillInfos((GetFiveBillInfo objs) =>
        {
            // The branch reads the manager's cached info, not the callback argument.
            GetFiveBillInfo fiveBillInfo = Singleton<ActivityGiftMgr>.Instance().GetFiveBillInfo();
            if (fiveBillInfo == null)
            {
                return;
            }
            // Progress 1 opens the bill purchase view, 2 the phone-bill claim view and 3 the claim
            // view below. Any other value opens nothing.
            if (fiveBillInfo.fiveBillInfo.progress == 1)
            {
                GameObject objGo = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.FIVEYUANBILL);
                objGo.GetComponent<UIFiveYuanBill>().initView(fiveBillInfo.fiveBillInfo);
            }
            else if (fiveBillInfo.fiveBillInfo.progress == 2)
            {
                GameObject objGo = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.GETPHONEBILL);
                objGo.GetComponent<UIGetPhoneBill>().initView();
            }
            //实物领取界面
            else if (fiveBillInfo.fiveBillInfo.progress == 3)
            {
                GameObject objGo = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.GETJDKA);
                // This view is given an empty string.
                objGo.GetComponent<UIGetJDKA>().Info(string.Empty);
            }
        });
    }

    void onFiveYuanTimeOver(object obj)
    {
        // Hides the button first, then sends one more info request whose reply is not used.
        onHideFiveYuanBill(obj);
        JsonObject jo = new JsonObject();
        jo["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        Singleton<ActivityGiftMgr>.Instance().requestGetFiveYuanBill(jo, (GetFiveBillInfo res) => {
            if (res == null)
            {
                return;
            }
        });
    }

    public void onHideFiveYuanBill(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        gameObject.SetActive(false);
        Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, (object)1);
    }

    public void checkFiveYuanBillInfo()
    {
        // Does nothing while the button is inactive in the hierarchy.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        JsonObject jo = new JsonObject();
        jo["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        Singleton<ActivityGiftMgr>.Instance().requestGetFiveYuanBill(jo, (GetFiveBillInfo res) => {
            if (res == null)
            {
                return;
            }
            // Stops any running countdown before maybe creating a new one, so repeated checks do
            // not stack clocks.
            Clock.StopClock(EN_CLOCK_TYPE.FIVEYUANCDTIME);
            // A result of 0 is the only case that can show the button; any other result hides it.
            if (res.result == 0)
            {
                if (res.fiveBillInfo.progress == 0)
                {
                    gameObject.SetActive(false);
                    Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, (object)1);
                    return;
                }
                gameObject.SetActive(true);
                Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, (object)1);
                if (res.fiveBillInfo.remainingTimeSec > 0)
                {
                    // When the clock finishes, onFiveYuanTimeOver runs; the Fresh_Time
                    // subscription feeds its ticks to the label.
                    Clock.CreateClock(EN_CLOCK_TYPE.FIVEYUANCDTIME, res.fiveBillInfo.remainingTimeSec, null, onFiveYuanTimeOver);
                    Utils.Register(UIGameMsgType.UINotify_Fresh_Time, this, onRefreshFiveYuanTime);
                }
            }
            else
            {
                gameObject.SetActive(false);
                Utils.Notify(UIGameMsgType.UINotify_Refresh_Grid, (object)1);
            }
        });
    }
}
