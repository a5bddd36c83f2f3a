/*
 * Groups several exchange-shop popups. UIAwardExchange shows one of two entry pages depending on
 * the mall template type and fills them from contact details stored on ExchangeShop. It passes the
 * chosen exchange type to a caller-supplied callback before closing, and InitView2 switches it to
 * a success page. UIHFRechargeInfo loads the player's contact details from the server, validates
 * and saves edits, writes them back to ExchangeShop and sends UINotify_ChangeExchangePhoneNum,
 * which UIAwardExchange uses to refresh its labels. UIExchangeRecord lists past exchanges as
 * pooled UIShopExcRecordItem rows, and UIFifHuaCome shows a reward either ready to claim or behind
 * a countdown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using FrameWork;
using SimpleJson;
using UnityEngine;

/// <summary>
/// 兑换界面， 地址 , 名字信息
/// </summary>
public class UIAwardExchange : UIPopView
{
    [SerializeField] private Transform m_tfExchangePage;
    [SerializeField] private Transform m_tfExchangePage1;
    [SerializeField] private Transform m_tfSucPage;
    //第一页
    [SerializeField] private UILabel m_labPhoneNum;
    [SerializeField] private Transform m_tfEditor;
    [SerializeField] private Transform m_tfExchPhone;
    [SerializeField] private Transform m_tfExchCard;
    [SerializeField] private Transform m_tfBack;
    //第二页
    [SerializeField] private UILabel m_labPhoneNum1;
    [SerializeField] private UILabel m_labName1;
    [SerializeField] private UILabel m_labAddress1;
    [SerializeField] private Transform m_tfEditor1;
    [SerializeField] private Transform m_tfExch;
    [SerializeField] private Transform m_tfBack1;
    //第三页
    [SerializeField] private UILabel m_labSucTip;
    [SerializeField] private Transform m_tfEnsure;
    [SerializeField] private Transform m_tfCurSer;

    /// <summary>
    /// Cached copies of ExchangeShop's contact fields, reloaded by InitView1 and RefreshPhoneNum.
    /// </summary>
    private string m_phoneNum;
    private string m_phoneName;
    private string m_phoneAddre;

    /// <summary>
    /// Template passed to InitView1 and forwarded to the editor popup, which uses its Type to pick
    /// the address tip.
    /// </summary>
    private MallTemplate m_Id;
    /// <summary>
    /// Optional callback from InitView1; it receives the exchange type of the button pressed.
    /// </summary>
    private Action<int> m_action;

    private void Awake()
    {
        Utils.Register(UIGameMsgType.UINotify_ChangeExchangePhoneNum, this, RefreshPhoneNum);

        //编辑
        Utils.OnClick(m_tfEditor, (go) =>
        {
            // Both edit buttons open the recharge info popup with the current template. A
            // successful save there sends the notify that triggers RefreshPhoneNum here.
            var editorCtrl = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIHFRECHARGEINFO);
            editorCtrl.GetComponent<UIHFRechargeInfo>().GetExchangeInfo(m_Id);
        });
        Utils.OnClick(m_tfEditor1, (go) =>
        {
            var editorCtrl = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIHFRECHARGEINFO);
            editorCtrl.GetComponent<UIHFRechargeInfo>().GetExchangeInfo(m_Id);
        });

        //兑换实物
        Utils.OnClick(m_tfExchPhone, (go) => { OnExchangeItem(2); });
        // The phone button above passes type 2, the card button passes 1, and the second page's
        // exchange button passes 0.
        Utils.OnClick(m_tfExchCard, (go) => { OnExchangeItem(1); });
        Utils.OnClick(m_tfExch, (go) => { OnExchangeItem(0); });

        Utils.OnClick(m_tfEnsure, OnBackEvent);
        Utils.OnClick(m_tfBack, OnBackEvent);
        Utils.OnClick(m_tfBack1, OnBackEvent);
        // Closes this popup first, then opens the user feedback UI.
        Utils.OnClick(m_tfCurSer, (go) =>
        {
            OnBackEvent(this.gameObject);
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIUSERFEEDBACK);
        });
    }

    private void OnExchangeItem(int exchangeType)
    {
        // The callback runs before the popup closes; with no callback, the button only closes it.
        if (m_action != null)
            m_action(exchangeType);
        OnBackEvent(this);
    }

    public void RefreshPhoneNum(object obj)
    {
        m_phoneNum = ExchangeShop.Instance().ExchangePhoneNum;
        m_phoneName = ExchangeShop.Instance().ExchangePhoneName;
        m_phoneAddre = ExchangeShop.Instance().ExchangePhoneAddress;
        m_labPhoneNum.text = m_phoneNum;
        m_labPhoneNum1.text = m_phoneNum;
        m_labName1.text = m_phoneName;
        m_labAddress1.text = m_phoneAddre;
    }

    /// <summary>
    /// 复用性加强，需要传参数
    /// </summary>
    /// <param name="id"> 1， 2 ,3 不同的兑换类型</param>
    public void InitView1(MallTemplate id, Action<int> action = null)
    {
        Utils.SetActive(m_tfExchangePage, false);
        Utils.SetActive(m_tfExchangePage1, false);
        Utils.SetActive(m_tfSucPage, false);
        m_phoneNum = ExchangeShop.Instance().ExchangePhoneNum;
        m_phoneName = ExchangeShop.Instance().ExchangePhoneName;
        m_phoneAddre = ExchangeShop.Instance().ExchangePhoneAddress;
        m_Id = id;
        m_action = action;

        // Type 2 shows page one, where ExchangeShow picks the buttons. With 1, only the phone
        // button shows, centred; with 2, only the card button, centred; with 3, both show, at x
        // -180 and 180. Any other value shows neither.
        if (id.Type == 2)
        {
            Utils.SetActive(m_tfExchangePage, true);
            m_labPhoneNum.text = m_phoneNum;
            //兑换实物按钮坐标变化
            m_tfExchPhone.localPosition = id.ExchangeShow == 1 ? new Vector3(0, 0, 0) : new Vector3(-180, 0, 0);
            m_tfExchCard.localPosition = id.ExchangeShow == 2 ? new Vector3(0, 0, 0) : new Vector3(180, 0, 0);
            Utils.SetActive(m_tfExchPhone, (id.ExchangeShow == 1 || id.ExchangeShow == 3));
            Utils.SetActive(m_tfExchCard, (id.ExchangeShow == 2 || id.ExchangeShow == 3));
        }
        else if (id.Type == 3)
        {
            Utils.SetActive(m_tfExchangePage1, true);
            m_labPhoneNum1.text = m_phoneNum;
            m_labName1.text = m_phoneName;
            m_labAddress1.text = m_phoneAddre;
        }
        else
        {
            // Any type other than 2 or 3 hides the whole popup, with all three pages already off.
            Utils.SetActive(this.transform, false);
        }
    }

    public void InitView2(int mallType, int ExchangeType = 0)
    {
        Utils.SetActive(m_tfExchangePage, false);
        Utils.SetActive(m_tfExchangePage1, false);
        Utils.SetActive(m_tfSucPage, true);
        //兑换实物和兑换卡券返回的提示文字不同
        if (mallType == 3)
        {
            m_labSucTip.text = "TEXT_EXCHANGEPHONE_TIP4";
        }
        else
        {
            m_labSucTip.text = ExchangeType == 1 ? "TEXT_EXCHANGEPHONE_TIP3" : "TEXT_EXCHANGEPHONE_TIP2";
        }

    }
}

/// <summary>
/// 兑换记录界面
/// </summary>
public class UIExchangeRecord : UIPopView
{
    [SerializeField] private Transform m_tfClose;
    [SerializeField] private UIGrid m_grid;
    [SerializeField] private UIScrollView m_sc;
    [SerializeField] private Transform m_tfRecordItem;
    [SerializeField] private Transform m_tfNoRecord;
    private Utils.SimplePool<UIShopExcRecordItem> m_recordPool;

    private void Awake()
    {
        m_recordPool = new Utils.SimplePool<UIShopExcRecordItem>(m_tfRecordItem);
        Utils.OnClick(m_tfClose, (go) =>
        {
            Utils.SetActive(this.transform, false);

        });
    }

    public void Display(List<ExchangeRecord> infoList)
    {
        // The empty marker is hidden and old rows are cleared on every call, so repeated displays
        // never accumulate rows.
        Utils.SetActive(m_tfNoRecord, false);
        m_recordPool.DestoryAll();
        if (infoList == null || infoList.Count <= 0)
        {
            Utils.SetActive(m_tfNoRecord, true);
            return;
        }
        for (int i = 0; i < infoList.Count; i++)
        {
            // Each row is keyed and named by its list index.
            UIShopExcRecordItem item = m_recordPool.Create(i, m_grid.transform, Vector3.zero, i.ToString());
            item.InitView(infoList[i]);
        }

        m_grid.Reposition();
        m_sc.ResetPosition();
    }
}

/// <summary>
/// 兑换记录项
/// </summary>
public class UIShopExcRecordItem : MonoBehaviour
{
    [SerializeField]
    public UILabel m_labTime;
    [SerializeField]
    public UILabel m_labCostNum;
    [SerializeField]
    public UILabel m_labExcAward;
    [SerializeField]
    public UILabel m_labExcStatus;
    public void InitView(ExchangeRecord record)
    {
        m_labTime.text = record.time;
        // A negative status leaves the label blank; otherwise the status is appended to the key,
        // so status 1 looks up "TEXT_EXCHANGEPHONE_RECOSTATUS_1".
        m_labExcStatus.text = record.status >= 0 ? Localization.Get(string.Format("TEXT_EXCHANGEPHONE_RECOSTATUS_{0}",record.status)) : string.Empty;
        MallTemplate temp = null;
        // If the record's id is not a mall template, the cost and award labels keep their previous
        // text. Otherwise cost reads "x", the count, then the item name, such as "x10" plus the
        // name.
        if (TemplateMgr<MallTemplateMgr, MallTemplate>.Dic.CheckAndGet(record.id, out temp))
        {
            ItemTemplate item = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[temp.CostItemId];
            m_labCostNum.text = "x" + temp.CostItemNums + item.Name;
            m_labExcAward.text = record.content;
        }
    }
}

public class UIHFRechargeInfo : UIPopView
{
    [SerializeField]
    private UIInput m_iptReceiverName;
    [SerializeField]
    private UIInput m_iptPhoneNum;
    [SerializeField]
    private UIInput m_iptAddress;
    [SerializeField]
    private Transform m_trSureBtn;
    [SerializeField]
    private Transform m_trCloseBtn;
    [SerializeField]
    private UILabel m_labAddressTip;


    /// <summary>
    /// Compared against the inputs in Ensure so that an unchanged resubmission just closes the
    /// popup.
    /// </summary>
    private string m_strCurrent_Name;
    private string m_strCurrent_PhoneNum;
    private string m_strCurrent_Address;
    /// <summary>
    /// Optional action run after a successful save.
    /// </summary>
    private Action CustomBuy;
    private MallTemplate m_mall;

    private void Start()
    {
        Utils.OnClick(m_trCloseBtn, OnBackEvent);
        Utils.OnClick(m_trSureBtn, Ensure);
    }
    protected override void OnEnable()
    {
        base.OnEnable();
    }
    /// <summary>
    /// Stores the template and callback, then asks the server for saved details. The inputs are
    /// filled only when the reply arrives. The tip is TIP6 for a null template or Type 3, and TIP11
    /// otherwise.
    /// </summary>
    public void GetExchangeInfo(MallTemplate id = null, Action commitAction = null)
    {
        CustomBuy = commitAction;
        m_mall = id;
        //查询玩家兑换信息
        MonoSingleton<NetMgr>.Instance().SetOrGetExchangeInfo(EexchangeInfoType.GET_INFO, jo =>
        {
            ExchangeInfo info = new ExchangeInfo(jo);
            m_iptReceiverName.value = string.IsNullOrEmpty(info.name) ? string.Empty : info.name;
            m_iptPhoneNum.value = info.phoneNum;
            m_iptAddress.value = info.addr;
        });
        if (id == null)
        {
            m_labAddressTip.text = "TEXT_RECHARGEINFO_TIP6";
        }
        else
        {
            m_labAddressTip.text = id.Type == 3 ? "TEXT_RECHARGEINFO_TIP6" : "TEXT_RECHARGEINFO_TIP11";
        }
    }
    // 保存兑换信息修改
    private void Ensure(object obj = null)
    {
        // Name and phone are required; the address may be blank.
        if (string.IsNullOrWhiteSpace(m_iptReceiverName.value) || string.IsNullOrWhiteSpace(m_iptPhoneNum.value))
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_RECHARGEINFO_TIP8");
            return;
        }
        // An invalid phone number stops the save here without closing the popup.
        if (!SafeUtils.CheckPhone(m_iptPhoneNum.value)) return;
        //重复点击提交时，需要检测是否有做过修改。
        if (m_iptReceiverName.value.Equals(m_strCurrent_Name) && m_iptPhoneNum.value.Equals(m_strCurrent_PhoneNum) && m_iptAddress.value.Equals(m_strCurrent_Address))
        {
            OnBackEvent(null);
            return;
        }

        // Sends the current inputs. A result of 0 copies the inputs into ExchangeShop, notifies
        // listeners, closes the popup and then runs CustomBuy. Any other result shows the server's
        // errMsg and leaves the popup open.
        MonoSingleton<NetMgr>.Instance().SetOrGetExchangeInfo(EexchangeInfoType.SET_INFO, o =>
        {
            ExchangeInfo info = new ExchangeInfo(o);
            if (info.result == 0)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("POPS_GUILD_OPERATE_SUCCESS");
                ExchangeShop.Instance().ExchangePhoneNum = m_iptPhoneNum.value;
                ExchangeShop.Instance().ExchangePhoneName = m_iptReceiverName.value;
                ExchangeShop.Instance().ExchangePhoneAddress = m_iptAddress.value;
                Utils.Notify(UIGameMsgType.UINotify_ChangeExchangePhoneNum, null);
                OnBackEvent(null);
                //执行 兑换商品
                if (CustomBuy != null)
                {
                    CustomBuy();
                }
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(info.errMsg);
            }

        }, m_iptReceiverName.value, m_iptPhoneNum.value, m_iptAddress.value);
    }
}

public class UIFifHuaCome : MonoBehaviour
{
    /// <summary>
    /// These fields are bound in Awake by NguiBuf.Instance.DeSerilize, using the index in each
    /// attribute.
    /// </summary>
    [NguiBufField(new int[] { 0 })] private UILabel m_labTip1;
    [NguiBufField(new int[] { 1 })] private UILabel m_labTip2;
    [NguiBufField(new int[] { 2 })] private UISprite m_spHua;
    [NguiBufField(new int[] { 3 })] private Transform m_tfHua;
    [NguiBufField(new int[] { 4 })] private UILabel m_labBtText;
    [NguiBufField(new int[] { 5 })] private Transform m_tfBtn;
    [NguiBufField(new int[] { 6 })] private Transform m_tfView1;
    [NguiBufField(new int[] { 7 })] private Transform m_tfView2;
    private bool m_getAward;
    FetchHfInfo m_fetchHfInfo;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        Utils.OnClick(m_tfBtn, OnGo);
        // Utils.CheckHFVip picks which sprite stands for the reward.
        m_spHua.spriteName = Utils.CheckHFVip() ? "icon_hufeiquan_suipian": "huafeiquan";
    }

    //等到有红利的时候开启UI
    public void InitView(FetchHfInfo fetchHfInfo, bool GetAward)
    {
        Utils.SetActive(m_tfView1, true);
        m_fetchHfInfo = fetchHfInfo;
        // The claim path is chosen only when the fetched status is Finished; otherwise the
        // countdown path runs.
        m_getAward = m_fetchHfInfo.status == FifteenMissionStatus.Finished;
        Utils.SetActive(m_labTip2, false);
        if (m_getAward)
        {
            //领取奖励
            m_tfHua.position = new Vector3(0, 5, 0);
            m_labTip1.text = string.Format(Localization.Get("TEXT_FIFHUACOME_0"), m_fetchHfInfo.award.Num, TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[m_fetchHfInfo.award.ItemTemplateId].Name);
            m_labBtText.text = "TEXT_FIFHUACOME_BUTTON_0";
        }
        else
        {
            //倒计时领取
            m_tfHua.position = new Vector3(0, 5.1f, 0);
            m_labTip1.text = "TEXT_FIFHUACOME_1";
            // A negative remaining time is clamped to 0 before it is formatted.
            if (m_fetchHfInfo.leftTime <= 0)
            {
                m_fetchHfInfo.leftTime = 0;
            }
            m_labTip2.text = string.Format(Localization.Get("TEXT_FIFHUACOME_2"),
                 Utils.FomatTimeType4(m_fetchHfInfo.leftTime),
                m_fetchHfInfo.award.Num,
                TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[m_fetchHfInfo.award.ItemTemplateId].Name,
                Utils.FomatTime(m_fetchHfInfo.leftTime, false));
            // Registers CallInForeground as this object's timer callback and starts it. Each
            // firing leads to SetCD, which lowers leftTime by one and rewrites the tip.
            Singleton<TimeClock>.Instance().AddTimer(this, CallInForeground, m_fetchHfInfo.leftTime, true);
            Singleton<TimeClock>.Instance().StartTimer(this);
            Utils.SetActive(m_labTip2, true);
            m_labBtText.text = "TEXT_FIFHUACOME_BUTTON_1";
        }
    }

    private void SetCD(JsonObject data)
    {
        m_fetchHfInfo.leftTime -= 1;
        if (m_fetchHfInfo.leftTime <= 0)
        {
            m_fetchHfInfo.leftTime = 0;
        }
        // The label is checked, since the timer can still fire after this object is torn down.
        if (null != m_labTip2)
        {
            m_labTip2.text = string.Format(Localization.Get("TEXT_FIFHUACOME_2"),
                 Utils.FomatTimeType4(m_fetchHfInfo.leftTime),
                m_fetchHfInfo.award.Num,
                TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[m_fetchHfInfo.award.ItemTemplateId].Name,
                Utils.FomatTime(m_fetchHfInfo.leftTime, false));
        }
    }

    void CallInForeground(object sender, ElapsedEventArgs args)
    {
        // System.Timers raises Elapsed on a thread-pool thread by default, so SetCD is handed to
        // Loom.CallInForeground instead of touching the labels here.
        Loom.CallInForeground(SetCD, null, false);
    }

    private void OnGo(object obj)
    {
        // Claiming requests the package. The callback then hides view one, pops the award effect
        // and starts ShowBtn.
        if (m_getAward)
        {
            //请求领取
            Singleton<FifteenFreeCostMgr>.Instance().GetFetchHuaFeiPackage((int isok) =>
            {
                Utils.SetActive(m_tfView1, false);
                List<Item> giftList = new List<Item>();
                giftList.Add(m_fetchHfInfo.award);
                //弹出效果
                EffectMngr.Instance().PopMatrixAward(giftList, new Vector3(-1.6f, 4.3f, 0), 2.8f, false);
                StartCoroutine(ShowBtn());
            });
        }
        else
        {
            // Without a claimable reward, the button shows the fifteen-day button elsewhere, hides
            // this view and asks the guide manager to check.
            Utils.Notify(UIGameMsgType.UINotify_Show_FifHuaBtn, true);
            Utils.SetActive(transform, false);
            Singleton<GuideMgr>.Instance().CheckQuery();
        }
    }

    System.Collections.IEnumerator ShowBtn()
    {
        // After 4.5 seconds it refetches the package info. InitView runs again with the manager's
        // fresh info only if the reply is 0 and this object is still active.
        yield return new WaitForSeconds(4.5f);
        Singleton<FifteenFreeCostMgr>.Instance().GetFetchHuaFeiPackageInfo((int IsOk) =>
        {
            if (IsOk == 0 && gameObject.activeInHierarchy)
            {
                m_fetchHfInfo = Singleton<FifteenFreeCostMgr>.Instance().m_fetchHfInfo;
                InitView(m_fetchHfInfo, false);
            }
        });

    }
}
