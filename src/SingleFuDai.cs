/*
 * Shows one SingleFuDai offer inside a parent NuclearFuDai. Init fills the gift count, remaining
 * purchases, price and countdown text, builds award icons from a pool, and then enables or masks
 * the get button. The parent's FDInfo decides whether anything is buyable at all, and
 * NuclearWarMgr.IsMaxLevel picks which award list is visible. Clicking get asks the parent to
 * refresh and then buys this offer. Pooled icons are cleared whenever the object is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
/// <summary>
/// 单个福袋信息
/// </summary>
public class SingleFuDai : MonoBehaviour
{
    /// <summary>
    /// 正常物体生成父物体
    /// </summary>
    [SerializeField]
    private Transform m_trAwardsNormal;
    [SerializeField]
    private Transform m_trAwardsLimit;
    /// <summary>
    /// 送的数量
    /// </summary>
    [SerializeField]
    private UILabel m_labGiftNum;
    /// <summary>
    /// 可售数
    /// </summary>
    [SerializeField]
    private UILabel m_labLimitTimes;
    /// <summary>
    /// 原型
    /// </summary>
    [SerializeField]
    private UILabel m_labOriginPrice;
    /// <summary>
    /// 现价
    /// </summary>
    [SerializeField]
    private UILabel m_labCurrentPrice;
    /// <summary>
    /// 倒计时间
    /// </summary>
    [SerializeField]
    private UILabel m_labTime;
    /// <summary>
    /// 遮罩
    /// </summary>
    [SerializeField]
    private Transform m_trMask;
    /// <summary>
    /// 领取按钮
    /// </summary>
    [SerializeField]
    private Transform m_trGetBtn;

    [SerializeField]
    private Transform m_trItemPrefab;


    /// <summary>
    /// Pool of award icons created from m_trItemPrefab; it is emptied in OnDisable.
    /// </summary>
    private Utils.SimplePool<Transform> mPools;

    /// <summary>
    /// Parent panel found in Awake. It supplies FDInfo and receives the refresh request before each
    /// purchase.
    /// </summary>
    private NuclearFuDai m_fd;
    private FuDaiInfo.SingleFuDai m_singleFDInfo;

    private void Awake()
    {
        mPools = new Utils.SimplePool<Transform>(m_trItemPrefab);
        Utils.OnClick(m_trGetBtn, OnClickGetAward, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_fd = GetComponentInParent<NuclearFuDai>();
    }
    /// <summary>
    /// 初始化显示
    /// </summary>
    /// <param name="singleFuDai"></param>
    public void Init(FuDaiInfo.SingleFuDai singleFuDai,string time)
    {
        NGUIDebug.Log(singleFuDai.ToString());
        m_singleFDInfo = singleFuDai;
        // The first award item appears only as a number in this label, which is why CreateItems
        // starts at index 1. Example: awards [A×500, B×1, C×2] show 500 here and icons for B and
        // C.
        m_labGiftNum.text = Localization.Get("TEXT_NUCLEARWAR_FUDAITIP0") + ":" + singleFuDai.awardItems[0].Num;
        // Shows remaining/limit. For example, a limit of 5 with 2 bought gives 3/5.
        m_labLimitTimes.text = Localization.Get("TEXT_NUCLEARWAR_FUDAITIP1") + (singleFuDai.limitTimes - singleFuDai.currentTimes) + "/" + singleFuDai.limitTimes;
        m_labCurrentPrice.text = singleFuDai.price.ToString();
        m_labTime.text = string.Format(Localization.Get("TEXT_LIMITENERGY_TIP_1"), time);
        CreateItems(singleFuDai.awardItems, 1, m_trAwardsNormal);
        // Replacement items are drawn at 0.7 scale under their own parent. Which of the two lists
        // is visible is decided in OnRefreshButton.
        CreateItems(singleFuDai.replaceItems, 0.7f, m_trAwardsLimit);
        OnRefreshButton(singleFuDai);
    }

    private void CreateItems(List<Item> items, float size, Transform parent)
    {
        // A null list, or one with a single entry, creates no icons, since entry 0 is never drawn
        // as an icon.
        if (items == null || items.Count <= 1)
            return;
        for (int i = 1; i < items.Count; i++)
        {
            Transform t = mPools.Create(items[i].ItemTemplateId, parent, Vector3.zero);
            t.GetComponent<UINewItemIcon>().Set(items[i].Icon, items[i].Num);
            t.localScale = new Vector3(size, size, 1);
        }
        // If the parent has a grid, it is told to lay out again.
        UIGrid grid = parent.GetComponent<UIGrid>();
        if (grid)
            grid.repositionNow = true;
    }
    /// <summary>
    /// 领取福袋
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickGetAward(UnityEngine.Object obj=null)
    {
        // With no network, a popup is shown and nothing is bought.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_NET");
            return;
        }
        m_fd.RefreshData(null);
        NuclearFuDai.Buy(m_singleFDInfo);
    }
    /// <summary>
    /// 使能值
    /// </summary>
    /// <param name="isEnable"></param>
    private void EnableGetButton(bool isEnable)
    {
        // Disabling turns off the button collider, so it takes no clicks, and shows the mask.
        m_trGetBtn.GetComponent<BoxCollider>().enabled = isEnable;
        Utils.SetActive(m_trMask, !isEnable);

    }
    /// <summary>
    /// 刷新按钮
    /// </summary>
    private void OnRefreshButton(FuDaiInfo.SingleFuDai single)
    {
        // The button is enabled only when the whole set is open, this offer is open and purchases
        // remain. When currentTimes equals limitTimes, the button is disabled. The award lists are
        // swapped only on the enabled path.
        FuDaiInfo info = m_fd.FDInfo;
        if (info.isOpened == false)
        {
            print("isopen:false");
            EnableGetButton(false);
            return;
        }
        if (single.isOpened == false || single.currentTimes >= single.limitTimes)
        {
            EnableGetButton(false);
            return;
        }
        // At max gun level the replacement list replaces the normal one.
        ReplaceAwards(Singleton<NuclearWarMgr>.Instance().IsMaxLevel?true:false);
        EnableGetButton(true);
    }
    private void ReplaceAwards(bool isTrue)
    {
        Utils.SetActive(m_trAwardsLimit, isTrue);
        Utils.SetActive(m_trAwardsNormal, !isTrue);
    }
    void OnDisable()
    {
        mPools.Clear();
    }

}
