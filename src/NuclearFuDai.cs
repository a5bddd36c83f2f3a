/*
 * Popup that asks the server for its offer data each time it is enabled and each time the refresh
 * message is broadcast, then shows one SingleFuDai panel for each entry that is opened.
 * OnReceiveData builds a FuDaiInfo from the reply and stores it for the FDInfo property. It hides
 * the panels whose entry is not opened and initialises the visible ones with a shared time string.
 * The static Buy builds a goods template from one entry and passes it to the recharge flow.
 */
using SimpleJson;
using UnityEngine;

/// <summary>
/// 核弹福袋
/// </summary>
public class NuclearFuDai : UIPopView
{
    /// <summary>
    /// Stays null until the first non-null reply arrives, so FDInfo returns null before then.
    /// </summary>
    FuDaiInfo m_FDInfo;
    public FuDaiInfo FDInfo
    {
        get { return m_FDInfo; }
    }

    [SerializeField]
    Transform m_trCloseBtn;

    [SerializeField]
    SingleFuDai m_fdPrimary;
    [SerializeField]
    SingleFuDai m_fdHigh;

    [SerializeField]
    UIGrid m_gdFDParent;

    void Awake()
    {
        Utils.OnClick(m_trCloseBtn, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        RefreshData();
    }

    void Start()
    {
        // Registered in Start, not Awake, so the first data load comes from the request made in
        // OnEnable.
        Utils.Register(FrameWork.UIGameMsgType.UINotify_Refresh_NuclearFuDai, this, RefreshData);
    }
    public void RefreshData(object obj = null)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.GetNuclearFuDai, null, OnReceiveData, true, true,
            string.Empty, null, 60f);
    }

    void OnReceiveData(JsonObject message)
    {
        // A null reply leaves the previous FDInfo and both panels as they were.
        if (message == null)
            return;
        NGUIDebug.Log(message);
        m_FDInfo = new FuDaiInfo(message);

        // Both panels get the same begin and end values, joined by a hyphen.
        string time = FDInfo.beginTime + "-" + FDInfo.endTime;
        Utils.SetActive(m_fdPrimary, FDInfo.primary.isOpened);
        Utils.SetActive(m_fdHigh, FDInfo.high.isOpened);
        if (FDInfo.primary.isOpened)
            m_fdPrimary.Init(FDInfo.primary, time);
        if (FDInfo.high.isOpened)
            m_fdHigh.Init(FDInfo.high, time);
        // The grid is flagged to reposition, so a hidden panel leaves no gap.
        m_gdFDParent.repositionNow = true;
    }

    public static void Buy(FuDaiInfo.SingleFuDai singleFuDai)
    {
        JsonObject obj = new JsonObject();
        obj["show"] = 1;
        obj["goodsType"] = 7;
        obj["desc"] = singleFuDai.desc;
        obj["price"] = singleFuDai.price;

        GoodsTemplate tem = new GoodsTemplate();
        tem.Analysic(singleFuDai.id, obj);

        // The raw JSON is stored under tem.ID before BeforeBuyGoods is called with the template.
        FrameWork.TemplateMgr<GoodsTemplateMgr, GoodsTemplate>.Dic.AddIntoDic(tem.ID, obj);

        MonoSingleton<RechargeCommonApi>.Instance().BeforeBuyGoods(tem);
    }
}
