/*
 * Runs the forge panel of activity 1037. It shows the player's shield and spear points, ranks,
 * stone count and batch size from the shared Activity1037Info singleton, and sends forge requests
 * to the server. Init copies the singleton into the labels on enable and whenever
 * UINotify_Activity_Changed fires. All four forge buttons go through RotatingDisk, which posts the
 * request, writes the returned fields back into the singleton, recomputes the new-dot flags and
 * broadcasts the change notification so that every registered view redraws. The exchange button
 * opens the stone-exchange dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

public class Activity1037Forge : MonoBehaviour
{
    [SerializeField] private UILabel mShieldPoint;
    [SerializeField] private UILabel mShieldRank;
    [SerializeField] private UILabel mSpearPoint;
    [SerializeField] private UILabel mSpearRank;
    [SerializeField] private UILabel mShieldMoreForge;
    [SerializeField] private UILabel mShieldMoreForgeCost;
    [SerializeField] private UILabel mSpearMoreForge;
    [SerializeField] private UILabel mSpearMoreForgeCost;
    [SerializeField] private UILabel mMyStone;
    [SerializeField] private Transform mExchangeBtn;
    [SerializeField] private Transform mShieldForgeOneBtn;
    [SerializeField] private Transform mShieldForgeMoreBtn;
    [SerializeField] private Transform mSpearForgeOneBtn;
    [SerializeField] private Transform mSpearForgeMoreBtn;
    [SerializeField] private UIExchangeStone mUIExchangeStone;


    /// <summary>
    /// Set from the singleton in Init and stays null until OnEnable has run, yet RotatingDisk and
    /// PopBox read it, so forge clicks depend on Init having run first.
    /// </summary>
    private Activity1037Info activity1037Info;

    public Activity1037Forge()
    {
    }

    private void Start()
    {
        Utils.OnClick(mExchangeBtn, OnExchange, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mShieldForgeOneBtn, OnShieldForgeOne, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mShieldForgeMoreBtn, OnShieldForgeMore, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mSpearForgeOneBtn, OnSpearForgeOne, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mSpearForgeMoreBtn, OnSpearForgeMore, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        // Because this handler is registered, any forge or exchange success that calls Notify
        // re-runs Init, including this panel's own requests.
        Singleton<GameMgr>.Instance().Register(FrameWork.UIGameMsgType.UINotify_Activity_Changed, this,
            UpdateView);
    }

    void UpdateView(object obj)
    {
        Init();
    }

    private void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// Forges Batch times in one request; Batch is kept as text, so it is parsed here, e.g. "10"
    /// sends cost 10.
    /// </summary>
    private void OnShieldForgeMore(GameObject go)
    {
        RotatingDisk(Utils.TryParseInt(activity1037Info.Batch), Rank1037Type.SHIELD, (result, info)=> {
            
        });
    }

    private void OnSpearForgeMore(GameObject go)
    {
        RotatingDisk(Utils.TryParseInt(activity1037Info.Batch), Rank1037Type.SPEAR, (result, info)=>
        {
            
        });
    }

    /// <summary>
    /// A single forge always sends cost 1.
    /// </summary>
    private void OnSpearForgeOne(GameObject go)
    {
        RotatingDisk(1, Rank1037Type.SPEAR, (result, info)=>
        {
            
        });
    }

    private void OnShieldForgeOne(GameObject go)
    {
        RotatingDisk(1, Rank1037Type.SHIELD, (result, info)=>
        {
            
        });
    }

    private void OnExchange(GameObject go)
    {
        // Init on the returned component fills the exchange-rate label and activates the dialog.
        var go1 = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIEXCHANGESTONE);
        var uiexchangeStone = go1.GetComponent<UIExchangeStone>();
        uiexchangeStone.Init();
    }


    private void Init()
    {
        activity1037Info = Singleton<Activity1037Info>.Instance();
        mShieldPoint.text = activity1037Info.MyShieldPoint.ToString();
        // A ranking of -1, the default when the server omits the field, shows fixed placeholder
        // text instead of a number.
        mShieldRank.text = activity1037Info.MyShieldRanking == -1 ? "未上榜" : activity1037Info.MyShieldRanking.ToString();
        mSpearPoint.text = activity1037Info.MySpearPoint.ToString();
        mSpearRank.text = activity1037Info.MySpearRanking == -1 ? "未上榜" : activity1037Info.MySpearRanking.ToString();
        // Both batch buttons show the same Batch value as count and cost, matching the stone check
        // for the batch flag in Activity1037Info.InitNewDot.
        mSpearMoreForge.text = $"锻造{activity1037Info.Batch.ToString()}次";
        mSpearMoreForgeCost.text = "x" + activity1037Info.Batch.ToString();
        mShieldMoreForge.text = $"锻造{activity1037Info.Batch.ToString()}次";
        mShieldMoreForgeCost.text = "x" + activity1037Info.Batch.ToString();
        mMyStone.text = activity1037Info.MyStone.ToString();
        // NewDotList index 1 marks enough stones for a batch and index 0 enough for one forge; the
        // indexing needs the two-element list that InitNewDot builds.
        Utils.SetActive(mSpearForgeMoreBtn.Find("new"), activity1037Info.NewDotList[1]);
        Utils.SetActive(mShieldForgeMoreBtn.Find("new"), activity1037Info.NewDotList[1]);
        Utils.SetActive(mSpearForgeOneBtn.Find("new"), activity1037Info.NewDotList[0]);
        Utils.SetActive(mShieldForgeOneBtn.Find("new"), activity1037Info.NewDotList[0]);
    }

    /// <summary>
    /// cost is the number of forges and type picks the track. The callback runs only on result 0,
    /// after the singleton is updated and before the change notification. A result of -1, also the
    /// value when "result" is missing, is ignored silently; every other code shows a tip popup
    /// keyed by that code.
    /// </summary>
    private void RotatingDisk(int cost, Rank1037Type type, Action<bool, Activity1037Info> action)
    {
        var json = new JsonObject();
        json["activityID"] = activity1037Info.ActivityID;
        json["interFace"] = "forgeSparta";
        var param = new JsonObject();
        param["uid"] = Singleton<GameMgr>.Instance().Self.Uid.ToString();
        param["cost"] = cost;
        // Any type other than SPEAR is sent as the shield string.
        param["type"] = type == Rank1037Type.SPEAR ? "spear" : "sheild";
        param["activityID"] = activity1037Info.ActivityID;
        json["param"] = param;
        MonoSingleton<Net>.Instance().Request(RequestPro.ActivityRotatingDisk, json, resp =>
        {
            switch (Utils.GetInt(resp, "result", -1))
            {
                case 0:
                    var data = Utils.GetJson(resp, "data");
                    Debug.Log("斯巴达返回: " + data);
                    // MyStone is overwritten unconditionally, so a response without myStone leaves
                    // it at -1.
                    activity1037Info.MyStone = Utils.GetInt(data, "myStone", -1);
                    // For rank and point fields -1 means absent and the old value is kept: a
                    // missing myShieldRanking keeps the previous rank, while 5 replaces it.
                    activity1037Info.MyShieldRanking = Utils.GetInt(data, "myShieldRanking", -1) == -1 ? activity1037Info.MyShieldRanking : Utils.GetInt(data, "myShieldRanking", -1);
                    activity1037Info.MyShieldPoint = Utils.GetInt(data, "myShieldPoint", -1) == -1 ? activity1037Info.MyShieldPoint : Utils.GetInt(data, "myShieldPoint", -1);
                    activity1037Info.MySpearPoint = Utils.GetInt(data, "mySpearPoint", -1) == -1 ? activity1037Info.MySpearPoint : Utils.GetInt(data, "mySpearPoint", -1);
                    activity1037Info.MySpearRanking = Utils.GetInt(data, "mySpearRanking", -1) == -1 ? activity1037Info.MySpearRanking : Utils.GetInt(data, "mySpearRanking", -1);
                    activity1037Info.GetGold = Utils.GetInt(data, "restoredGold", -1);
                    activity1037Info.GetPoint = Utils.GetInt(data, "restoredPoint", -1);
                    // Rebuilds both rank lists from the response, so the rank view redrawn by the
                    // notification below sees the new order.
                    activity1037Info.UpdateRank(data);
                    // Recomputes the button dots from the MyStone value just written.
                    Singleton<Activity1037Info>.Instance().UpdateNewDot();
                    action(true, activity1037Info);
                    // Notify re-runs Init on this panel and on Activity1037Rank, which redraw
                    // their labels and lists.
                    Singleton<GameMgr>.Instance().Notify(FrameWork.UIGameMsgType.UINotify_Activity_Changed, null);

                    var item = new Item(1001, activity1037Info.GetGold);
                    // The returned gold is wrapped as a single item and shown after the point tip
                    // by PopBox.
                    StartCoroutine(PopBox(2f, item));
                    break;
                case -1:
                    break;
                case -3:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIEVE_STONE_TIP_2");
                    break;
                case -4:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIEVE_STONE_TIP_1");
                    break;
                case -31:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIEVE_STONE_TIP_3");
                    break;
                case -100:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIEVE_STONE_TIP_4");
                    break;
                case -101:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIEVE_STONE_TIP_5");
                    break;
                case -200:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIEVE_STONE_TIP_6");
                    break;
                default:
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIEVE_STONE_TIP_6");
                    break;
            }
        });
    }

    /// <summary>
    /// Shows the point tip with GetPoint at once, waits delay seconds (2 from RotatingDisk), then
    /// shows the award popup; as a coroutine on this component it stops if the GameObject is
    /// deactivated or destroyed during the wait.
    /// </summary>
    IEnumerator PopBox(float delay, Item item)
    {
        Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIEVE_STONE_TIP_0",activity1037Info.GetPoint.ToString());
        yield return new WaitForSeconds(delay);
        Singleton<UIPopsMgr>.Instance().CreateAwardPop(new List<Item>() {item});
    }
}
