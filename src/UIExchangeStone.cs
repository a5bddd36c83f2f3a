/*
 * Dialog that buys forge stones with diamonds for activity 1037. Init shows the exchange rate and
 * activates the dialog. Confirm reads the amount from the mStoneNum label, checks the player's
 * diamonds and sends an exchangeStone request. On success it writes the new stone count to the
 * singleton, recomputes the dots, notifies the change so the forge panel redraws, and hides
 * itself.
 */
using SimpleJson;
using UnityEngine;

public class UIExchangeStone : UIActionBase
{
    [SerializeField] private UILabel mDiamondRate;
    [SerializeField] private UILabel mStoneNum;
    [SerializeField] private Transform mConfirmBtn;
    [SerializeField] private Transform mCancelBtn;
    [SerializeField] private Transform mCloseBtn;


    public UIExchangeStone()
    {
    }

    private void Start()
    {
        Utils.OnClick(mConfirmBtn, OnConfirm, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mCancelBtn, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mCloseBtn, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    private void OnCancel(GameObject go)
    {
    }

    private void OnConfirm(GameObject go)
    {
        // Diamonds needed are amount times rate: label "5" with Exchange "20" gives 100.
        var totalDiamond = Utils.TryParseUlong(mStoneNum.text) *
                           Utils.TryParseUlong(Singleton<Activity1037Info>.Instance().Exchange);
        // Blocks with a tip if diamonds are below either the rate for one stone or the total.
        if (Singleton<GameMgr>.Instance().Self.Diamond < Utils.TryParseUlong(Singleton<Activity1037Info>.Instance().Exchange)
            || Singleton<GameMgr>.Instance().Self.Diamond < totalDiamond)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("ChangeInfoTip-1");
            return;
        }

        // The amount is parsed again, as an int, for the request.
        ExchangeStone(Utils.TryParseInt(mStoneNum.text));
    }

    public void Init()
    {
        mDiamondRate.text =
            Singleton<Activity1037Info>.Instance().Exchange;
        Utils.SetActive(this, true);
    }


    private void ExchangeStone(int stoneNum)
    {
        var json = new JsonObject();
        json["activityID"] = Singleton<Activity1037Info>.Instance().ActivityID;
        json["interFace"] = "exchangeStone";
        var param = new JsonObject();
        param["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        param["num"] = stoneNum;
        json["param"] = param;
        MonoSingleton<Net>.Instance().Request(RequestPro.ActivityExchange, json, resp =>
        {
            switch (Utils.GetInt(resp, "result", -1))
            {
                case 0:
                    var data = Utils.GetJson(resp, "data");
                    // MyStone is overwritten, so a response without myStone leaves it at -1.
                    Singleton<Activity1037Info>.Instance().MyStone = Utils.GetInt(data, "myStone", -1);
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIEVE_STONE_TIP_8");
                    Singleton<Activity1037Info>.Instance().UpdateNewDot();
                    Singleton<GameMgr>.Instance().Notify(FrameWork.UIGameMsgType.UINotify_Activity_Changed, null);
                    Utils.SetActive(this, false);
                    break;
                // -200 and every other nonzero code show the same tip and leave the dialog open.
                case -200:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIEVE_STONE_TIP_7");
                    break;
                default:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIEVE_STONE_TIP_7");
                    break;
            }
        });
    }
}
