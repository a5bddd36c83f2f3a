/*
 * Drives an egg-breaking activity page with two parts, a break area and a ranking, swapped by two
 * tabs. InitView fetches the activity data and fills the rank, award previews, pool clock and
 * amount, scrolling luck list, remaining tries and the costs of one and ten breaks. A break tap
 * sends a request through ActiveMgr, stores the returned awards and plays the armature animation.
 * One second later AfterAward shows the awards and reruns InitView. m_canBreak blocks new taps
 * from the moment a request is sent until a null reply, AfterAward or InitView sets it back.
 */
using System;
using System.Collections.Generic;
using DragonBones;
using SimpleJson;
using UnityEngine;

public class UIActivePage1022 : UIActiveBase
{
    #region Inspector

    [SerializeField] private UILabel m_labTime;
    [SerializeField] private UILabel m_labSelfRank;
    [SerializeField] private UIActiveRank m_rankPage;
    [SerializeField] private UIGrid m_gridAward;
    [SerializeField] private Transform m_tfItem;
    [SerializeField] private UILabel m_labTodayTimes;
    [SerializeField] private UILabel m_labTopScore;
    [SerializeField] private UILabel m_labHaveNum;
    [SerializeField] private UITexture m_spHaveIcon;
    [SerializeField] private UnityArmatureComponent m_aniPao;

    [SerializeField] private Transform m_tfBreak1;
    [SerializeField] private Transform m_tfBreak2;
    [SerializeField] private UICaiJinKuang m_goldPool;
    [SerializeField] private UIAutoScro m_autoSco;
    [SerializeField] private Transform m_tgBreakEgg;
    [SerializeField] private Transform m_tgRank;
    [SerializeField] private UIWidget m_RankPart;
    [SerializeField] private UIWidget m_BreakEggPart;
    [SerializeField] private UITexture m_texHeadIcon;
    [SerializeField] private Transform m_tfRankSelect;
    [SerializeField] private Transform m_tfBreakSelect;
    [SerializeField] private Transform m_tfBreak1New;
    [SerializeField] private Transform m_tfBreak2New;
    [SerializeField] private UILabel m_labBreak1Num;
    [SerializeField] private UILabel m_labBreak2Num;
    [SerializeField] private UITexture m_spBreak1Icon;
    [SerializeField] private UITexture m_spBreak2Icon;
    [SerializeField] private Transform m_tfLightBg;

    #endregion

    #region PrivateField

    private int m_activeId;
    private Utils.SimplePool<UISimpleItemIcon> m_itemPool;
    private List<Item> m_awards;
    /// <summary>
    /// Gate against overlapping requests. It is cleared when a break is sent and set again by a
    /// null reply, by AfterAward while the page is active, or by InitView.
    /// </summary>
    private bool m_canBreak;
    /// <summary>
    /// Cached by InitView: reset to 0 and 1 before each fetch, then overwritten from the reply.
    /// </summary>
    private int haveNum;
    private int OnceCostNum;
    #endregion

    #region SystemMethod

    private void Awake()
    {
        m_itemPool = new Utils.SimplePool<UISimpleItemIcon>(m_tfItem);
        // The first button requests one break and the second requests ten; InitView sets the
        // matching cost labels.
        Utils.OnClick(m_tfBreak1, delegate
        {
            OnBreakEgg(1);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_tfBreak2, delegate
        {
            OnBreakEgg(10);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClickNoScale(m_tgBreakEgg.transform,delegate{OpenPart(false);}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClickNoScale(m_tgRank.transform,delegate{OpenPart(true);}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // Every completion of the armature animation comes here; CeleBrate acts only on the
        // animation that OnBreakEgg starts.
        m_aniPao.AddEventListener(EventObject.COMPLETE,CeleBrate);
    }

    private void CeleBrate(string type, EventObject eventObject)
    {
        // When the break animation finishes, the idle animation loops again and the light
        // background hidden in OnBreakEgg comes back.
        if (eventObject.animationState.name=="donghua")
        {
            m_aniPao.animation.Play("daiji");
            Utils.SetActive(m_tfLightBg,true);
        }
        
    }

    private void OpenPart(bool OpenRank)
    {
        // The parts are hidden by alpha rather than deactivation. The armature is shown only with
        // the break part.
        m_RankPart.alpha = OpenRank?1:0;
        m_BreakEggPart.alpha = OpenRank?0:1;
        Utils.SetActive(m_aniPao.transform,!OpenRank);
        Utils.SetActive(m_tfRankSelect,OpenRank);
        Utils.SetActive(m_tfBreakSelect,!OpenRank);
    }

    /// <summary>
    /// Each enable and disable resets the page to the break part with its tab marked.
    /// </summary>
    private void OnEnable()
    {
        Utils.SetActive(m_tfRankSelect,false);
        Utils.SetActive(m_tfBreakSelect,true);
        OpenPart(false);
    }

    private void OnDisable()
    {
        Utils.SetActive(m_tfRankSelect,false);
        Utils.SetActive(m_tfBreakSelect,true);
        OpenPart(false);
    }

    #endregion

    private void OnBreakEgg(int time)
    {
        if (!m_canBreak)
        {
            return;
        }
        // Closed before the request, so a second tap during the round trip is ignored.
        m_canBreak = false;
        JsonObject args = new JsonObject();
        args["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        args["times"] = time;
        Singleton<ActiveMgr>.Instance().BreakEgg(m_activeId, "rotatingDisk", args, delegate(JsonObject json)
        {
            // A null reply reopens the gate at once; a reply with awards waits for AfterAward to
            // reopen it.
            if (json == null)
            {
                m_canBreak = true;
            }
            if (json != null && json.ContainsKey("awards"))
            {
                Debug.Log("BreakEgg " + json);
                var arr = Utils.GetArray(json, "allAwardArr");
                List<Item> items = new List<Item>();
                arr.ForEach(item =>
                {
                    var dict1 = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(item.ToString());
                    items.Add(Item.CreateItemFromJson(dict1));
                });
                m_awards = items;
                m_aniPao.animation.Play("donghua");
                Utils.SetActive(m_tfLightBg,false);
                // String-based Invoke: renaming AfterAward breaks this call without a compile
                // error. The awards appear one second after the animation starts.
                Invoke("AfterAward",1f);
            }
        });
    }

    public void AfterAward()
    {
        // If the page was closed during the delay, no pop or refresh runs, and the gate stays
        // closed until the next InitView.
        if (gameObject.activeInHierarchy)
        {
            m_canBreak = true;
            // More than nine awards, for example a ten-break returning ten, go through the instant
            // pop; nine or fewer use the normal one.
            if (m_awards.Count > 9)
            {
                Singleton<UIPopsMgr>.Instance().CreateAwardPopInstantly(m_awards, null, null, 2);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateAwardPop(m_awards);
            }
            InitView(m_activeId);
        }
    }
    public override void InitView(int activeId)
    {
        // Opens the gate and resets the cached counts before fetching, so a lock left by an
        // interrupted break is cleared.
        m_canBreak = true;
        m_activeId = activeId;
        haveNum = 0;
        OnceCostNum = 1;
        Utils.SetActive(m_tfLightBg,true);
        Singleton<ActiveMgr>.Instance().GetActiveInfo(m_activeId, jo =>
        {
            if (jo != null)
            {
                ActiveInfo1022 info = ActiveInfo1022.CreateFromJsonObject(jo);
                if (!string.IsNullOrEmpty(info.HeadTexPath))
                {
                    LuaUtils.AddNetPic(m_texHeadIcon.transform, info.HeadTexPath);
                }
                SetRule(info.ActiveRule);
                m_labTime.text = string.Format("{0}-{1}", info.StartTime, info.StopTime);
                m_labSelfRank.text = info.SelfRank == 0 ? "暂无排名" : info.SelfRank.ToString();
                m_rankPage.Init(info.RankData);//排行榜
                m_labTopScore.text = info.SelfTopScore.ToString();
                m_itemPool.DestoryAll();
                for (int i = 0; i < info.AwardShow.Count; i++)
                {
                    UISimpleItemIcon icon = m_itemPool.Create(i, m_gridAward.transform, Vector3.zero, i.ToString());
                    icon.InitView(info.AwardShow[i], 57);
                }
                m_gridAward.Reposition();
                // The clock's end time is the reply's seconds-from-now added to the local time.
                m_goldPool.CreateClock(EN_CLOCK_TYPE.ACTIVITY_1022, DateTime.Now.AddSeconds(info.GoldPoolTime), null, null);
                m_goldPool.SetNum(info.GoldPool);
                m_autoSco.InitView(info.LuckList, 3, 52, 1.5f);
                // A value of -1 blanks the label. Otherwise the label shows remaining and maximum
                // tries: a maximum of 20 with 5 used gives 15 and 20.
                if (info.TodayMaxBreakTimes == -1)
                {
                    m_labTodayTimes.text = string.Empty;
                }
                else
                {
                    m_labTodayTimes.text = string.Format(Localization.Get("TEXT_ACTIEVE_1022_5"), info.TodayMaxBreakTimes - info.TodayBreakTimes, info.TodayMaxBreakTimes);
                }
                haveNum = info.HaveNum;
                OnceCostNum = info.OnceCostNum;
                LuaUtils.AddNetPic(m_spHaveIcon.transform, info.CostIconName);
                LuaUtils.AddNetPic(m_spBreak1Icon.transform, info.CostIconName);
                LuaUtils.AddNetPic(m_spBreak2Icon.transform, info.CostIconName);
                m_labHaveNum.text = $"x{info.HaveNum}";
                m_labBreak1Num.text = $"x{info.OnceCostNum}";
                // Ten breaks cost ten single costs: OnceCostNum 3 shows x3 and x30.
                m_labBreak2Num.text = $"x{info.OnceCostNum*10}";
                // Markers show when the holdings cover the cost. HaveNum 25 with OnceCostNum 3
                // shows the one-break marker (25 ≥ 3) and hides the ten-break marker (25 < 30).
                Utils.SetActive(m_tfBreak1New,info.HaveNum >= info.OnceCostNum);
                Utils.SetActive(m_tfBreak2New,info.HaveNum >= info.OnceCostNum * 10);
            }
        });

    }
}
