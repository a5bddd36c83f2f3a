/*
 * Runs a card-draw reward popup: tabs pick a reward tier, the frame shows that tier's reward cards
 * and a bar comparing the player's exchange points with the tier's cost, and one button either
 * opens the fish guide or asks to start a draw. Starting a draw opens a second panel that deals
 * the tier's cards face up, flips them down, shuffles them with tweens and waits for one card
 * click. That click sends a server request, turns the clicked card into the won item and fills the
 * other cards with the remaining rewards in random order. m_canClick and m_canClose gate clicking
 * and closing across these timed coroutine steps, and m_currentTab is the tier every step reads.
 */
using UnityEngine;
using System.Collections;
using FrameWork;
using System.Collections.Generic;
using SimpleJson;
using System;

/// <summary>
/// 转盘抽奖系统
/// </summary>
public class UILottery : UIPopView
{
    /// <summary>
    /// Hidden template card that ShowItems clones into the frame's reward row.
    /// </summary>
    Transform m_awardCard;
    /// <summary>
    /// Template card that ShowLotteryItems clones into the draw panel; clones get the flip and
    /// shake tweens.
    /// </summary>
    Transform m_lotteryCard;

    Transform m_lotteryShow;
    Transform m_closeLotteryShow;
    Transform m_lotterPar;

    Transform m_awardPar;
    /// <summary>
    /// 奖励类型
    /// </summary>
    Transform m_tabPar;
    UISprite m_button;

    UILabel m_buttonLabel;
    Transform m_startLottery;
    Transform m_closeButton;
    UILabel m_sliderName;
    UILabel m_sliderLabel;
    UILabel m_exchangePointLabel;
    UILabel m_nameLabel;
    UISlider m_slider;
    /// <summary>
    /// Six-slot caches that are filled lazily and reused across tabs and draws. Tier reward lists
    /// must not exceed six items, or the slot index runs past the array.
    /// </summary>
    Transform[] m_awardTf;
    Transform[] m_lotteryTf;

    /// <summary>
    /// True only from the end of IShakeCard until a card is clicked, or again after a failed
    /// request, so one shuffle allows one draw request.
    /// </summary>
    bool m_canClick;
    /// <summary>
    /// -1 means no tab is shown. OnEnable resets it so that ShowTab's same-tab check never skips
    /// the first tab on reopen.
    /// </summary>
    int m_currentTab = -1;
    /// <summary>
    /// False while cards are flipping or a request is pending; OnCLoseLottery then refuses to hide
    /// the draw panel.
    /// </summary>
    bool m_canClose = true;

    /// <summary>
    /// Set when the won item matches the fixed template id checked in OnSelectLottery; OnBackEvent
    /// consumes it once.
    /// </summary>
    bool mHasVoucher = false;

    Player m_player;
    Transform m_buttonCanLottery;
    private GameMgr _gameMgr;


    void Awake()
    {
        _gameMgr = GameMgr.Instance();
        m_player = _gameMgr.Self;
        m_awardTf = new Transform[6];
        m_lotteryTf = new Transform[6];
        m_awardCard = transform.Find("Go/ImageBg");
        m_lotteryShow = transform.Find("Lottery");
        m_closeLotteryShow = transform.Find("Lottery/Close");
        m_lotterPar = transform.Find("Lottery/Table");
        m_lotteryCard = transform.Find("Go/LotteryCard");
        m_awardPar = transform.Find("Frame/Table");
        m_exchangePointLabel = transform.Find("Frame/ExchangePointLabel").GetComponent<UILabel>();
        m_tabPar = transform.Find("Frame/Tab");
        m_startLottery = transform.Find("Lottery/Button");
        m_startLottery.gameObject.SetActive(false);
        m_button = transform.Find("Frame/Button").GetComponent<UISprite>();
        m_buttonLabel = transform.Find("Frame/Button/Label").GetComponent<UILabel>();
        m_buttonCanLottery = transform.Find("Frame/Button/CanGet");
        m_closeButton = transform.Find("Frame/Title/Close");
        m_sliderName = transform.Find("Frame/SliderLabel").GetComponent<UILabel>();
        m_sliderLabel = transform.Find("Frame/SliderLabel/Label").GetComponent<UILabel>();
        m_slider = transform.Find("Frame/SliderLabel/Slider").GetComponent<UISlider>();
        m_nameLabel = transform.Find("Frame/SliderLabel/Slider/Label").GetComponent<UILabel>();
        // Tab i reads template Dic[i], so tab order must follow the template keys. ShowTab also
        // parses each tab's object name as this same index.
        for (int i = 0; i < m_tabPar.childCount; i++)
        {
            UIEventListener.Get(m_tabPar.GetChild(i).gameObject).onClickNoChangeScare = ShowTab;

            m_tabPar.GetChild(i).Find("Label").GetComponent<UILabel>().text = TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[i].Name;
            m_tabPar.GetChild(i).Find("Show/Label").GetComponent<UILabel>().text = TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[i].Name;
            // The last tab appears only in invite rooms. StartLottery's maxLevel uses the same
            // rule to find the highest visible tier.
            if (i == m_tabPar.childCount - 1)
            {
                Utils.SetActive(m_tabPar.GetChild(i), _gameMgr.RoomKindId == GameType.Inivite_Room);
            }
        }
        UIEventListener.Get(m_closeButton.gameObject).onClick = OnBackEvent;
        UIEventListener.Get(m_button.gameObject).onClick = OnOpenLotteryShowOrFishShow;
        UIEventListener.Get(m_startLottery.gameObject).onClick = OnStartLottery;
        UIEventListener.Get(m_closeLotteryShow.gameObject).onClick = OnCLoseLottery;
        // Leaving the room or opening a regular room closes the popup through the same path as the
        // back button.
        _gameMgr.Register(UIGameMsgType.UINotify_Player_Quit_Room, this, OnBackEvent);
        _gameMgr.Register(UIGameMsgType.UINotify_Open_RegularRoom, this, OnBackEvent);
        _gameMgr.Register(UIGameMsgType.UINotify_Lottery_CanGet, this, CanGetLottery);

        // The guide opens the draw only through the message handler below.
        Utils.Register(UIGameMsgType.UINotify_Open_BombSelect, this, OnGuide);
    }

    private void OnGuide(object obj)
    {
        // Guide messages are ignored while the popup is hidden. A non-null payload is unboxed as
        // an int selector.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (obj == null)
        {
            return;
        }
        int index = (int)obj;
        if (index == (int)GuideSelect.Lottery)
        {
            OnOpenLotteryShowOrFishShow(gameObject);
        }
    }

    void OnCLoseLottery(GameObject go)
    {
        // While a draw is running, a back press still reaches this method. The hint pop is shown
        // and the handler is pushed back onto the back stack, so a later back press tries again.
        if (m_canClose)
        {
            m_lotteryShow.gameObject.SetActive(false);
        }
        else
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_UILOTTERY_CLICKFAST");
            MonoSingleton<BackEventMgr>.Instance().PushStack(m_lotteryShow, (o) =>
            {
                OnCLoseLottery(null);
            });
        }
    }

    void OnStartLottery(GameObject go)
    {
        // Close stays locked until IShakeCard ends. Cards flip face down with stacked depths, the
        // shuffle restarts, and the start button hides so it cannot be pressed twice.
        m_canClose = false;
        m_closeLotteryShow.gameObject.SetActive(m_canClose);
        ReadyToLottery(m_currentTab, false);
        // StopCoroutine by name only stops runs that were started by name, which is how IShakeCard
        // is started here.
        StopCoroutine("IShakeCard");
        StartCoroutine("IShakeCard");
        m_startLottery.gameObject.SetActive(false);
    }

    void CanGetLottery(object obj)
    {
        SetSliderInfo();
    }

    void OnOpenLotteryShowOrFishShow(GameObject go)
    {
        // The choice rests on the label text that SetSliderInfo wrote, so SetSliderInfo must run
        // before this button is usable.
        if (m_buttonLabel.text == Localization.Get("TEXT_UILOTTERY_CHECKFISH"))
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIFISHINGWIKI);
        }
        else
        {
            StartLottery(m_currentTab);
        }
    }

    void StartLottery(int index)
    {
        int minCost = Singleton<LotteryMgr>.Instance().GetNearestLevelOfLottery();
        // 最高奖励级别
        int maxLevel = m_tabPar.childCount - (_gameMgr.RoomKindId == GameType.Inivite_Room ? 1 : 2);
        // Only a draw on the top visible tier that the player can afford skips confirmation. Every
        // other case asks first, with a message chosen below.
        if (index >= maxLevel && m_player.ExchangePoint >= TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[maxLevel].CostItem.Num)
        {
            StartRealLottery(index);
        }
        else
        {
            PopObj obj = new PopObj();
            obj.Type = PopType.Button2PopViewButtonSpecial;
            // Message cases in order: the top tier is affordable, then the tab lies below tier
            // minCost-1, then the tab is exactly minCost-1, which shows the shortfall (cost 500
            // with 320 points gives 180), and otherwise a plain prompt. The checks read
            // m_currentTab, which equals index when the call comes from the button.
            if (m_player.ExchangePoint >= TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[maxLevel].CostItem.Num)
                obj.TextKey = string.Format(Localization.Get("TEXT_UILOTTERY_STARTLOTTERY1"),
                    TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[maxLevel].Name,
                    TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[index].Name);
            else if (m_currentTab < minCost - 1)
                obj.TextKey = string.Format(Localization.Get("TEXT_UILOTTERY_STARTLOTTERY2"),
                    TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[minCost-1].Name,
                    TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[index].Name);
            else if (m_currentTab == minCost-1)
                obj.TextKey = string.Format(Localization.Get("TEXT_UILOTTERY_STARTLOTTERY3"),
                    (TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[minCost].CostItem.Num - m_player.ExchangePoint),
                    TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[minCost].Name,
                    TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[index].Name);
            else
                obj.TextKey = "TEXT_UILOTTERY_STARTLOTTERY";

            // Confirming draws on the chosen tier even when a better one is affordable.
            obj.CallBack = (o) =>
            {
                StartRealLottery(index);
            };
            Singleton<UIPopsMgr>.Instance().CreatePop(obj);
        }
    }

    void StartRealLottery(int index)
    {
        // Clicks stay off until the shuffle finishes. Close stays allowed until the start button
        // is pressed.
        m_canClick = false;
        m_canClose = true;
        m_closeLotteryShow.gameObject.SetActive(m_canClose);
        m_currentTab = index;
        m_lotteryShow.gameObject.SetActive(true);
        // Registers the back key for the draw panel so that back routes through OnCLoseLottery's
        // lock check.
        MonoSingleton<BackEventMgr>.Instance().PushStack(m_lotteryShow, (o) =>
        {
            OnCLoseLottery(null);
        });
        StartCoroutine(ShowLotteryItems(index));
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Reset before ShowTab so that the same-tab early return cannot skip the refresh.
        m_currentTab = -1;
        m_lotteryShow.gameObject.SetActive(false);
        m_exchangePointLabel.text = string.Format(Localization.Get("TEXT_UILOTTERY_FISHCARD"),
            m_player.ExchangePoint);
        int maxCanGetLevel = Singleton<LotteryMgr>.Instance().GetMaxCanGetLevelOfLottery(); ;
        // Opens the highest tier LotteryMgr reports as reachable. That value is used as a child
        // index, so it must lie within the tab range.
        ShowTab(m_tabPar.GetChild(maxCanGetLevel).gameObject);
    }

    void SetSliderInfo()
    {
        // Every marker and the action mark are cleared first, then set again only where they
        // apply.
        Utils.SetActive(m_buttonCanLottery, false);
        m_slider.gameObject.SetActive(true);
        m_sliderLabel.gameObject.SetActive(true);
        for (int i = 0; i < m_tabPar.childCount; i++)
        {
            m_tabPar.GetChild(i).Find("ShowCanGet").gameObject.SetActive(false);
        }
        // With no draw progress, a fixed 0/1 placeholder is shown and the button points to the
        // fish guide.
        if (Singleton<LotteryMgr>.Instance().m_State == LotteryState.NONE)
        {
            m_slider.value = 0;
            // The Language_xj branch avoids colour markup; other languages draw the first number
            // in red.
            m_sliderLabel.text = Define.LAUGUAGEFILE == "Language_xj" ? "0/1" : "[FF0000]0[-]/1";
            m_sliderName.text = "TEXT_UILOTTERT_FISHNOTENOUGTH";
            m_buttonLabel.text = "TEXT_UILOTTERY_CHECKFISH";
            m_nameLabel.text = "TEXT_UILOTTERT_NEEDKILLFISH";
        }
        else
        {
            for (int i = m_tabPar.childCount - 1; i >= 0; i--)
            {
                // Marks every other affordable tier, leaving out the one already shown.
                m_tabPar.GetChild(i).Find("ShowCanGet").gameObject.SetActive(m_player.ExchangePoint >= TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[i].CostItem.Num && i != m_currentTab);
            }
            int mine = m_player.ExchangePoint;
            int pay = TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[m_currentTab].CostItem.Num;
            // Ratio of points to cost. For example, 300 points against a cost of 500 gives 0.6, so
            // the bar fills to 60% and the text reads red 300/500; at 500 or more the bar clamps
            // to 1 and the button offers to draw.
            float rate = (float)mine / (float)pay;
            string name = TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[m_currentTab].Name;
            m_slider.value = Mathf.Clamp(rate, 0, 1);
            m_nameLabel.text = name;
            // Below full cost the button leads to the fish guide; otherwise it shows the cost and
            // turns on the action mark.
            if (rate < 1)
            {
                m_sliderName.text = "TEXT_UILOTTERT_FISHCARDLESS";
                m_buttonLabel.text = "TEXT_UILOTTERY_CHECKFISH";
                m_sliderLabel.text = Define.LAUGUAGEFILE == "Language_xj" ? string.Format(Localization.Get("TEXT_BACKSLASH"), mine, pay) : string.Format("[FF0000]{0}[-]/{1}", mine, pay);
            }
            else
            {
                m_sliderName.text = string.Format(Localization.Get("TEXT_UILOTTERT_LOTTERYNAME"), name);
                m_buttonLabel.text = string.Format(Localization.Get("TEXT_UILOTTERT_STARTCOST"), pay);
                Utils.SetActive(m_buttonCanLottery, true);
                m_sliderLabel.text = Define.LAUGUAGEFILE == "Language_xj" ? string.Format(Localization.Get("TEXT_BACKSLASH"), mine, pay) : string.Format("[00FF00]{0}/{1}[-]", mine, pay);
            }
        }
    }

    protected override void OnBackEvent(object obj)
    {
        // The flag is cleared after it is used so that the notification is sent once per win.
        if (mHasVoucher)
        {
            _gameMgr.Notify(UIGameMsgType.UINotify_Item_Voucher);
        }
        mHasVoucher = false;

        // During that guide page, closing the popup advances the guide.
        if (Singleton<GuideMgr>.Instance().m_curGuidePage == GuidePage.FishCard_10)
        {
            Singleton<GuideMgr>.Instance().CheckQuery();
            Utils.Notify(UIGameMsgType.UINotify_Switch_NewPlayGuide);
        }

        base.OnBackEvent(obj);
    }

    void ShowTab(GameObject go)
    {
        // Tab object names must parse as integers matching template keys, or Convert throws.
        int tfIndex = System.Convert.ToInt32(go.name);
        if (m_currentTab == tfIndex)
        {
            return;
        }
        for (int i = 0; i < m_tabPar.childCount; i++)
        {
            m_tabPar.GetChild(i).Find("Show").gameObject.SetActive(tfIndex == i);
        }
        // ShowItemList runs first because it sets m_currentTab, which SetSliderInfo reads.
        ShowItemList(tfIndex);
        SetSliderInfo();
    }
    void CloseTab()
    {
        for (int i = 0; i < m_awardTf.Length; i++)
        {
            if (m_awardTf[i] != null)
                m_awardTf[i].gameObject.SetActive(false);
        }
    }

    void ShowItemList(int index)
    {
        // Stops a reward reveal that is still running so that two tabs' cards do not fill the same
        // slots together.
        StopAllCoroutines();
        StartCoroutine(ShowItems(index));
        m_currentTab = index;
    }

    /// <summary>
    /// Hides every cached card, then refills slots one per 0.05 s. Slots beyond this tier's item
    /// count stay hidden.
    /// </summary>
    IEnumerator ShowItems(int index)
    {
        CloseTab();
        List<Item> items = TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[index].Awardlist;
        for (int i = 0; i < items.Count; i++)
        {
            Transform Tf = null;
            if (m_awardTf[i] == null)
            {
                Tf = Instantiate(m_awardCard) as Transform;
                Tf.parent = m_awardPar;
                Tf.localScale = Vector3.one;
                // Cards sit 176 apart starting at -444: slot 0 at -444, slot 5 at 436.
                Tf.localPosition = new Vector3(-444 + i * 176, 0, 0);
                m_awardTf[i] = Tf;
            }
            else
            {
                Tf = m_awardTf[i];
            }
            UISprite spi = Tf.Find("Icon").GetComponent<UISprite>();
            Utils.SetIcon(spi, items[i], 120);
            Tf.Find("NumLab").GetComponent<UILabel>().text = items[i].Num.ToString();
            Tf.Find("Name").GetComponent<UILabel>().text = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[items[i].ItemTemplateId].Name;
            // The card is filled before this wait and shown after it, so the row appears one card
            // at a time.
            yield return new WaitForSeconds(0.05f);
            Tf.gameObject.SetActive(true);
        }
    }

    void CloseLotteryShow()
    {
        for (int i = 0; i < m_lotteryTf.Length; i++)
        {
            if (m_lotteryTf[i] != null)
            {
                m_lotteryTf[i].gameObject.SetActive(false);
                // Depth 24 puts each card back in its starting layer before the next deal.
                ChangeDepth(m_lotteryTf[i], 24);
            }
        }
    }

    IEnumerator ShowLotteryItems(int index)
    {
        CloseLotteryShow();
        List<Item> items = TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[index].Awardlist;
        for (int i = 0; i < items.Count; i++)
        {
            Transform Tf = null;
            if (m_lotteryTf[i] == null)
            {
                Tf = Instantiate(m_lotteryCard) as Transform;
                Tf.parent = m_lotterPar;
                Tf.localScale = Vector3.one;
                m_lotteryTf[i] = Tf;
                // The click handler is added once, when the card is created; reused cards keep it.
                UIEventListener.Get(Tf.gameObject).onClick = OnSelectLottery;
            }
            else
            {
                Tf = m_lotteryTf[i];
            }
            // Position is reset on every deal because IShakeCard moved the cards.
            Tf.localPosition = new Vector3(-444 + i * 176, 0, 0);
            SetCardInfo(Tf, items[i]);
            Tf.gameObject.SetActive(true);
            ItemRound(Tf, true, 16);
            yield return new WaitForSeconds(0.05f);
        }
        // Start appears only after every card has been dealt face up. IShakeCard and
        // ReadyToLottery index all six slots, so a tier needs six rewards here.
        m_startLottery.gameObject.SetActive(true);
    }

    void OnSelectLottery(GameObject go)
    {
        // Guards against a second request from extra clicks.
        if (!m_canClick)
        {
            return;
        }
        m_canClick = false;
        m_canClose = false;
        m_closeLotteryShow.gameObject.SetActive(m_canClose);
        JsonObject j = new JsonObject();
        j["uid"] = m_player.Uid;
        j["id"] = m_currentTab;
        MonoSingleton<Net>.Instance().Request(RequestPro.rotatingDisk, j, (data) =>
        {
            // The award object maps item template id to count.
            if (data.ContainsKey("award"))
            {
                List<Item> items = TemplateMgr<LotteryTemplateMgr, LotteryTemplate>.Dic[m_currentTab].Awardlist;
                Item awardItem = null;
                int tfIndex = Array.IndexOf(m_lotteryTf, go.transform);
                int itemIndex = -1;
                for (int i = 0; i < items.Count; i++)
                {

                    // Looks for a slot whose id and count both match. The break leaves only the
                    // inner loop, so if several slots match, the last one is kept.
                    foreach (KeyValuePair<string, object> p in data["award"] as JsonObject)
                    {

                        if (items[i].ItemTemplateId.ToString() == p.Key.ToString())
                        {//key = 物品ID, value = 已经掉落个数
                            //优先精确查找
                            if (items[i].Num.ToString() == p.Value.ToString())
                            {
                                awardItem = new Item(Convert.ToInt32(p.Key), Convert.ToInt32(p.Value));
                                itemIndex = i;
                                break;
                            }
                        }
                    }
                }
                // With no exact match, itemIndex stays -1 and the first award entry is shown on
                // the card.
                if (awardItem == null)
                {//如果无法精确查找，则使用第一个Award中的物品
                    foreach (KeyValuePair<string, object> p in data["award"] as JsonObject)
                    {
                        awardItem = new Item(Convert.ToInt32(p.Key), Convert.ToInt32(p.Value));
                        break;
                    }
                }
                SetCardInfo(go.transform, awardItem);
                mHasVoucher = awardItem.ItemTemplateId == 8201;
                ItemRound(go.transform, true, 16);
                // tfIndex is the clicked card's slot and itemIndex the reward slot to keep out of
                // the shuffle.
                StartCoroutine(EndOfLottery(data["award"] as JsonObject, tfIndex, itemIndex, items));
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_UILOTTERY_GETERROR");
                // On a reply without an award, close is unlocked first so that OnCLoseLottery
                // really hides the panel.
                m_canClose = true;
                m_closeLotteryShow.gameObject.SetActive(m_canClose);
                OnCLoseLottery(null);
            }
        }, timeOut: 60f, failCallback: () =>
        {
            // On a timeout or failure, both locks are released so the player can close or click
            // again.
            m_canClose = true;
            m_canClick = true;
            m_closeLotteryShow.gameObject.SetActive(m_canClose);
            OnCLoseLottery(null);
        });
    }

    /// <summary>
    /// Returns slot indices 0 to 5 without noUsedIndex, in shuffled order. With -1 nothing is
    /// excluded and six entries come back.
    /// </summary>
    private List<int> CreateRandomListIndex(int noUsedIndex)
    {
        List<int> result = new List<int>();
        for (int i = 0; i < m_lotteryTf.Length; i++)
        {
            if (i != noUsedIndex)
            {
                result.Add(i);
            }
        }
        // Each position swaps with a random position anywhere in the list.
        for (int i = 0; i < result.Count; i++)
        {
            int tempIndex = UnityEngine.Random.Range(0, result.Count);
            int temp = result[tempIndex];
            result[tempIndex] = result[i];
            result[i] = temp;
        }
        return result;
    }

    IEnumerator EndOfLottery(JsonObject awarrd, int tfIndex, int itemIndex, List<Item> items)
    {
        yield return new WaitForSeconds(0.8f);
        List<int> lastIndex = CreateRandomListIndex(itemIndex);
        // j walks lastIndex but does not move on the clicked card: j -= 1 then j += 1. For tfIndex
        // 2, cards 0, 1, 3, 4, 5 take lastIndex[0] to [4].
        for (int i = 0, j = 0; i < m_lotteryTf.Length; i++)
        {
            if (i == tfIndex)
            {
                j -= 1;
            }
            else
            {
                SetCardInfo(m_lotteryTf[i], items[lastIndex[j]]);
                ItemRound(m_lotteryTf[i], true, 16);
            }
            j += 1;
        }
        // Marks the draw as used. The notification makes CanGetLottery redraw the bar and markers.
        Singleton<LotteryMgr>.Instance().m_State = LotteryState.CanNotGet;
        _gameMgr.Notify(UIGameMsgType.UINotify_Lottery_CanGet);
        m_exchangePointLabel.text = string.Format(Localization.Get("TEXT_UILOTTERY_FISHCARD"), m_player.ExchangePoint);
        yield return new WaitForSeconds(0.5f);

        Item awarrdItem = null;
        // The award pop shows the first award entry, the same one the fallback uses.
        foreach (KeyValuePair<string, object> p in awarrd)
        {
            awarrdItem = new Item(Convert.ToInt32(p.Key), Convert.ToInt32(p.Value));
            break;
        }
        if (awarrdItem != null)
        {
            Singleton<UIPopsMgr>.Instance().CreateAwardPop(awarrdItem.ItemTemplateId, awarrdItem.Num, delegate
            {
                // For the fixed id, a per-account PlayerPrefs counter lets the voucher pop appear
                // only the first time, since the count rises to 1.
                if (awarrdItem.ItemTemplateId != 8201) return;
                string key = Singleton<AccountMgr>.Instance().LastLoginAccount + "_VoucherPopCount";
                int num = PlayerPrefs.GetInt(key);
                if (num <= 0)
                {
                    PlayerPrefs.SetInt(key, ++num);
                    Singleton<UIPopsMgr>.Instance().CreateVoucherPop(UIVoucherPop.OpenType.OPEN_LOTTERY);
                }
            }, false);
        }
        yield return new WaitForSeconds(0.5f);
        // The draw panel hides about 1.8 s after the reply.
        m_lotteryShow.gameObject.SetActive(false);
    }

    void ReadyToLottery(int index, bool isShow)
    {
        for (int i = 0; i < m_lotteryTf.Length; i++)
        {
            // Face down, each card gets a stepped depth, 24 for slot 0 up to 39 for slot 5, so
            // cards that overlap at x=0 during the shake stack in a fixed order.
            ItemRound(m_lotteryTf[i], isShow, isShow ? 16 : 24 + 3 * i);
        }
    }

    void ItemRound(Transform tf, bool isShow, int depth = 16)
    {
        TweenRotation rt = tf.GetComponent<TweenRotation>();
        if (isShow)
        {
            ChangeDepth(tf, 14);
        }
        // Face up means rotation 0 and face down means 180. A card already at its target is left
        // alone after the face-up depth is set.
        if (tf.localRotation == Quaternion.Euler(isShow ? Vector3.zero : new Vector3(0, 180, 0)))
        {
            return;
        }
        if (isShow)
        {
            // The back layer's depth changes 0.2 s into the flip through IChangeDepth, which also
            // turns the card's collider back on.
            ChangeDepth(tf, 24);
            StartCoroutine(IChangeDepth(tf, 14));
            rt.from = new Vector3(0, 180, 0);
            rt.to = new Vector3(0, 0, 0);
        }
        else
        {
            ChangeDepth(tf, 14);
            StartCoroutine(IChangeDepth(tf, depth));
            rt.from = new Vector3(0, 0, 0);
            rt.to = new Vector3(0, 180, 0);
        }
        // The rotation snaps to the start angle before the tween replays, so a half-finished
        // earlier flip does not carry over.
        tf.localRotation = Quaternion.Euler(rt.from);
        rt.ResetToBeginning();
        rt.PlayForward();
    }

    IEnumerator IChangeDepth(Transform tf, int depth)
    {
        yield return new WaitForSeconds(0.2f);
        tf.Find("UnKnowBG").GetComponent<UISprite>().depth = depth;
        tf.GetComponent<BoxCollider>().enabled = true;
    }

    void ChangeDepth(Transform tf, int depth)
    {
        tf.Find("UnKnowBG").GetComponent<UISprite>().depth = depth;
    }

    void SetCardInfo(Transform tf, Item item)
    {
        UISprite spi = tf.Find("Icon").GetComponent<UISprite>();
        // Every refill resets the back layer to depth 20 before any flip sets it again.
        tf.Find("UnKnowBG").GetComponent<UISprite>().depth = 20;
        Utils.SetIcon(spi, item, 120);
        tf.Find("NumLab").GetComponent<UILabel>().text = item.Num.ToString();
        tf.Find("Name").GetComponent<UILabel>().text = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[item.ItemTemplateId].Name;
    }

    IEnumerator IShakeCard()
    {
        // Waits 1 s for the face-down flips to finish.
        yield return new WaitForSeconds(1);
        TweenPosition from = m_lotteryTf[1].GetComponent<TweenPosition>();
        TweenPosition to = m_lotteryTf[4].GetComponent<TweenPosition>();
        from.ResetToBeginning();
        // Card 4 is given card 1's path in reverse, so the two tweens cross each other.
        to.to = from.from;
        to.from = from.to;
        to.ResetToBeginning();
        from.PlayForward();
        to.PlayForward();
        for (int i = 0; i < m_lotteryTf.Length; i++)
        {

            // Each card slides to the centre in 0.4 s, then returns to its row slot after 1.5 s,
            // which ends by 1.9 s.
            iTween.MoveTo(m_lotteryTf[i].gameObject, iTween.Hash("x", 0, "time", 0.4f, "islocal", true));

            iTween.MoveTo(m_lotteryTf[i].gameObject, iTween.Hash("x", -444 + i * 176, "delay", 1.5f, "time", 0.4f, "islocal", true));

        }
        // The 2 s wait covers the return moves before clicks and close are enabled.
        yield return new WaitForSeconds(2f);
        m_canClick = true;
        m_canClose = true;
        m_closeLotteryShow.gameObject.SetActive(m_canClose);
    }
}
