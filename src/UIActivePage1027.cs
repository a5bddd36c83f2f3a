/*
 * Three chained popups handle an activity exchange. Tip1 takes a count within the remaining limit.
 * If the award's template id is a known item or is in a fixed id list, Tip1 requests the exchange
 * at once and shows the award; otherwise it opens Tip2. Tip2 takes an 11-character entry and sends
 * it with the exchange request; its reply opens Tip3, which shows that entry and leads to the
 * feedback UI. Both request callbacks fire the same two refresh notifications.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

public class UIActivePage1027Tip1 :UIActionBase
{
   #region Impspector.

   [SerializeField] private UIInput m_iptInput;
   [SerializeField] private UILabel m_labTip;
   [SerializeField] private Transform m_trEnsure;
   [SerializeField] private Transform m_trClose;

    #endregion

    private void Start()
    {
        Utils.OnClick(m_trClose,OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Each enable clears the entry left from an earlier use.
        this.m_iptInput.value = string.Empty;
    }

    public void Init(int times, string activityID, string exchangeID, Item award)
    {
        m_labTip.text = string.Format("最多还可兑换{0}次", times);
        // The handler captures this call's times and award.
        Utils.OnClick(m_trEnsure,( go =>
        {
            string iptValue = m_iptInput.value;
            int inputTimes = Utils.TryParseInt(iptValue);
            if (string.IsNullOrWhiteSpace(iptValue))
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIVEMYSTERY_TIP0");
                return;
            }
            // Rejects zero, negative counts and counts over the limit: with times 5, only 1 to 5
            // pass.
            if (inputTimes <= 0 || inputTimes>times)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIVEMYSTERY_TIP1");
                return;
            }
            List<int> specialAward = new List<int>
            {
                20010, 20015, 20020, 20100, 20110, 20120, 20130, 30010, 30015, 30020, 30030, 30040, 30050, 30060
            };
            int awardTemplateId = Convert.ToInt32(award.ItemTemplateId);
            // Ids that pass either check are exchanged directly with an empty extra string; any
            // other id goes through Tip2.
            if (FrameWork.TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(awardTemplateId) || specialAward.Contains(awardTemplateId))
            {
                Singleton<ActiveMgr>.Instance().RequestExchange(activityID, "exchange", exchangeID, inputTimes, string.Empty, (js =>
                {
                    // The pop multiplies the per-exchange quantity by the count: Num 2 with 3
                    // exchanges shows 6.
                    Singleton<UIPopsMgr>.Instance().CreateAwardPop(Item.CreateItem(award.ItemTemplateId, inputTimes*award.Num, false));
                    Utils.Notify(FrameWork.UIGameMsgType.UINotify_Refresh_ActiveNew);
                    Utils.Notify(FrameWork.UIGameMsgType.UINotify_Refresh_Active1027);
                }));
            }
            else
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.PAGE_1027_TIP2).GetComponent<UIActivePage1027Tip2>().Init(inputTimes, exchangeID, activityID);
            }
            // Tip1 closes right after the request or Tip2 is issued, without waiting for the
            // reply.
            OnBackEvent(null);
            
        }), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
}

public class UIActivePage1027Tip2 : UIPopBase
{
    [SerializeField] private UIInput m_ipt;
    [SerializeField] private Transform m_trEnsure;
    [SerializeField] private Transform m_trClose;

    private void Awake()
    {
        Utils.OnClick(m_trClose,OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        this.m_ipt.value = string.Empty;
    }

    public void Init(int times, string exchangeId, string activityID)
    {
        Utils.OnClick(m_trEnsure, (go =>
        {
            string iptValue = m_ipt.value;
            if (string.IsNullOrWhiteSpace(iptValue))
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIVEMYSTERY_TIP2");
                return;
            }
            // Only the length is checked, not which characters were entered.
            if (iptValue.Length != 11)
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ACTIVEMYSTERY_TIP3");
                return;
            }
            // The entered value goes to the server as the extra string. The reply callback reads
            // m_ipt.value again to pass it to Tip3.
            Singleton<ActiveMgr>.Instance().RequestExchange(activityID, "exchange", exchangeId, times, m_ipt.value, jo =>
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.PAGE_1027_TIP3).GetComponent<UIActivePage1027Tip3>().Init(times, activityID, m_ipt.value, exchangeId);
                Utils.Notify(FrameWork.UIGameMsgType.UINotify_Refresh_ActiveNew);
                Utils.Notify(FrameWork.UIGameMsgType.UINotify_Refresh_Active1027);
            });
            OnBackEvent(null);
        }), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
}

public class UIActivePage1027Tip3 : UIPopBase
{
    [SerializeField] private UILabel m_labPhoneNum;
    [SerializeField] private Transform m_trEnsure;
    [SerializeField] private Transform m_trClose;

    private void Awake()
    {
        Utils.OnClick(m_trClose,OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

    }

    public void Init(int times, string activityID, string phoneNum, string exchangeID)
    {
        this.m_labPhoneNum.text = phoneNum;
        // Confirm opens the user feedback UI and closes this pop.
        Utils.OnClick(m_trEnsure,( go =>
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIUSERFEEDBACK);
            OnBackEvent(null);
        }), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
}
