/*
 * Runs a two-tab activity panel. One tab shows the monster, the round count, the 1-draw and
 * 10-draw buttons and a scrolling draw log. The other shows a pooled grid of reward items and a
 * boss reward. InitView makes two separate GetActiveInfo requests: Init fills the upper tab and
 * the log, and Init2 rebuilds the reward grid. A draw posts times and the player uid. The reply
 * opens award pops, reruns only Init, and broadcasts UINotify_Refresh_ActiveNew, which
 * UIActivePage uses to refresh its "new" markers.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;

public class UIActiveBombMonster : UIActiveBase
{
    #region 活动1036 轰炸怪兽

    [SerializeField]
    private UITexture m_texLogo;  //活动Logo
    [SerializeField]
    private UILabel m_labTime;//活动时间
    [SerializeField]
    private Transform m_trBombMonsterBtn; //轰炸怪兽按钮
    [SerializeField]
    private Transform m_trBombMonsterBtnSelect;//轰炸怪兽按钮选中状态
    [SerializeField]
    private Transform m_trDisplayAwardsBtn; //奖励预览按钮
    [SerializeField]
    private Transform m_trDisplayAwardsBtnSelect; //奖励预览按钮奖励预览选中状态
    [SerializeField]
    private UIWidget[] m_trList;//两个分开的界面
    [SerializeField]
    private Transform m_trOneRed;//单抽活动红点
    [SerializeField]
    private Transform m_trTenRed;//十连抽活动红点

    [Header("BombMonster")]
    [SerializeField]
    private UITexture m_teMonster;//怪兽图片
    [SerializeField]
    private UILabel m_labLun;//轮数
    [SerializeField]
    private Texture2D[] m_txMonsters;//怪物图片
    [SerializeField]
    private Transform m_trBtn1;//抽奖1按钮
    [SerializeField]
    private UILabel m_labBtn1Consume;//消耗多少奖券
    [SerializeField]
    private UISprite m_spBtn1Consume; //消耗奖券图片
    [SerializeField]
    private Transform m_trBtn10;
    [SerializeField]
    private UILabel m_labBtn10Consume;
    [SerializeField]
    private UISprite m_spBtn10Consume;
    [SerializeField]
    private UIAutoScro m_logShow; //播出抽奖记录

    [Header("AwardsShow")]
    [SerializeField]
    private Transform m_trItemPrefab;//Item预设
    [SerializeField]
    private UIGrid m_gdItemParent;
    [SerializeField]
    private UISprite m_trBossAwardIcon;
    [SerializeField]
    private UILabel m_labBossAwardNum;

    /// <summary>
    /// Holds the reward grid items built from m_trItemPrefab; _init2 clears it and refills it on
    /// every load.
    /// </summary>
    private Utils.SimplePool<Transform> mPool;
    private float currentTime;

    /// <summary>
    /// Default id, replaced by InitView. OnEnable reloads whatever id is stored here.
    /// </summary>
    private int activityID = 103601;

    #endregion
    private void Awake()
    {
        // Awake runs before OnEnable, so the pool exists before InitView can reach _init2.
        mPool = new Utils.SimplePool<Transform>(m_trItemPrefab);

        Utils.OnClickNoScale(m_trBombMonsterBtn, (go) => { Show(0); }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClickNoScale(m_trDisplayAwardsBtn, (go) => { Show(1); }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // The draw count is passed unchanged into the "times" field of the roll request.
        Utils.OnClick(m_trBtn1, (go) => { RollAward(1); }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_trBtn10, (go) => { RollAward(10); }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    private void OnEnable()
    {
        InitView(activityID);
        Show(0);
    }
    /// <summary>
    /// Stores the id so later draws and reloads use it. The two loaders are split so RollAward can
    /// refresh the upper tab without rebuilding the grid.
    /// </summary>
    public override void InitView(int activeId)
    {
        activityID = activeId;
        Init(activeId);
        Init2(activeId);
    }

    /// <summary>
    /// Index 0 selects the monster tab and any other value selects the awards tab. Each tab has a
    /// normal and a selected button transform, and the two are swapped.
    /// </summary>
    private void Show(int index)
    {
        if (index == 0)
        {
            m_trList[0].alpha = 1;
            m_trList[1].alpha = 0;

            Utils.SetActive(m_trBombMonsterBtn, false);
            Utils.SetActive(m_trBombMonsterBtnSelect, true);
            Utils.SetActive(m_trDisplayAwardsBtn, true);
            Utils.SetActive(m_trDisplayAwardsBtnSelect, false);
        }
        else
        {
            m_trList[0].alpha = 0;
            m_trList[1].alpha = 1;

            // Re-lays out the pooled items each time the awards tab becomes visible.
            m_gdItemParent.Reposition();

            Utils.SetActive(m_trBombMonsterBtn, true);
            Utils.SetActive(m_trBombMonsterBtnSelect, false);
            Utils.SetActive(m_trDisplayAwardsBtn, false);
            Utils.SetActive(m_trDisplayAwardsBtnSelect, true);
        }
    }

    public void Init(int activeId)
    {
        Singleton<ActiveMgr>.Instance().GetActiveInfo(activeId, (o) =>
        {
            // A null reply leaves everything on screen as it was.
            if (o == null) return;
            ActiveInfo1036 info = ActiveInfo1036.CreateFromJson(o);
            _init(info);
            GetLog(info);
        });
    }

    public void Init2(int activeId)
    {
        Singleton<ActiveMgr>.Instance().GetActiveInfo(activeId, (o) =>
        {
            if (o == null) return;
            ActiveInfo1036 info = ActiveInfo1036.CreateFromJson(o);
            _init2(info);
        });
    }
    private void GetLog(ActiveInfo1036 info)
    {
        List<string> log = new List<string>();
        // A null rankList returns before m_logShow.InitView, so the log keeps its previous lines.
        if (info.rankList == null) return;
        foreach (var log1 in info.rankList)
        {
            // Each record is formatted from the nickname, the award name and the normalized count.
            string time = string.Format(Localization.Get("TEXT_ACTIVEBIGRICH_TIP0"), log1.nickName, log1.awardName, Utils.NumberNormalize(log1.count));
            log.Add(time);
        }
        m_logShow.InitView(log, 16, 30, 1);
    }

    private void _init(ActiveInfo1036 info)//上半部
    {
        LuaUtils.AddNetPic(m_texLogo.transform, info.logoImage);

        SetRule(info.desc);
        m_labTime.text = info.activityTime;

        // The boss image id picks the texture by array index.
        m_teMonster.mainTexture = m_txMonsters[info.bossImageId];
        m_labLun.text = string.Format("第{0}轮", info.lunCount);

        // Both buttons show the icon of the same cost item, info.cost[0]; only the count passed to
        // the template differs.
        m_labBtn1Consume.text = string.Format(Localization.Get("TEXT_ACTIEVEBombMonster_TIP9"), 1);
        Utils.SetIcon(m_spBtn1Consume, info.cost[0]);

        m_labBtn10Consume.text = string.Format(Localization.Get("TEXT_ACTIEVEBombMonster_TIP9"), 10);
        Utils.SetIcon(m_spBtn10Consume, info.cost[0]);

        // The bag count of the cost item decides the dots. For example, 7 held turns the 1-draw
        // dot on and the 10-draw dot off.
        int num = Singleton<Bag>.Instance().GetItemNum(info.cost[0].ItemTemplateId);
        SetRedDot((num >= 1) ? true : false, (num >= 10) ? true : false);
    }
    private void _init2(ActiveInfo1036 info)//下半部
    {
        // Old items are destroyed before new ones are created under index keys 0..n-1.
        mPool.DestoryAll();

        for (int i = 0; i < info.itemsNormal.Count; i++)
        {
            Transform itemFather = mPool.Create(i, m_gdItemParent.transform, Vector3.zero, null);

            Utils.SetActive(itemFather, true);
            Utils.SetIcon(itemFather.Find("icon").GetComponent<UISprite>(), info.itemsNormal[i]);
            itemFather.Find("num").GetComponent<UILabel>().text = Utils.NumberNormalize(info.itemsNormal[i].Num).ToString();
        }

        m_gdItemParent.Reposition();
        // The boss reward always comes from the first itemsSpec entry.
        Utils.SetIcon(m_trBossAwardIcon, info.itemsSpec[0], 125);
        m_labBossAwardNum.text = Utils.NumberNormalize(info.itemsSpec[0].Num).ToString();
    }

    /// <summary>
    /// Sends a draw request of the given size for the stored activityID.
    /// </summary>
    private void RollAward(int times)
    {

        JsonObject PostInfo = new JsonObject();
        PostInfo["times"] = times;
        PostInfo["uid"] = Singleton<GameMgr>.Instance().Self.Uid;

        // "rotatingDisk" is the action name sent with the request.
        Singleton<ActiveMgr>.Instance().RollAward(activityID, "rotatingDisk", PostInfo, delegate(JsonObject js)
        {
            print(js);
            ActiveInfo1036.AwardRoll info = ActiveInfo1036.AwardRoll.CreateFromJson(js);
            // Normal items pop at once through CreateAwardPopInstantly; the special item goes
            // through CreateAwardPop.
            if (info.itemsNormal != null)
            {
                print(info.itemsNormal.Count);
                Singleton<UIPopsMgr>.Instance().CreateAwardPopInstantly(info.itemsNormal);
            }

            if (info.itemSpec != null)
            {
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(info.itemSpec);
            }
            // Only the upper tab is reloaded after a draw, which updates the round, the cost and
            // the red dots; the reward grid stays as it was.
            Init(activityID);
            Utils.Notify(FrameWork.UIGameMsgType.UINotify_Refresh_ActiveNew, null);
        });
    }

    /// <summary>
    /// Each dot shows whether the bag can pay for that draw size.
    /// </summary>
    private void SetRedDot(bool oneRed, bool tenRed)//有红点代表可抽奖
    {
        Utils.SetActive(m_trOneRed, oneRed);
        Utils.SetActive(m_trTenRed, tenRed);
    }
}
