/*
 * Donates an item to another player by nickname. ShowItem must be called first to set m_item and
 * m_itemTemp and to prefill the minimum count. The donate button then validates the inputs in
 * order and sends a donateByNickName request holding the nickname and an itemList that maps
 * template ID to count. The response turns result codes into pop-ups; on success it closes the
 * view and raises UINotify_Response_Success, which makes the bag list rebuild.
 */
using UnityEngine;
using System.Collections;
using System;
using SimpleJson;
using FrameWork;
using System.Text.RegularExpressions;
using System.Collections.Generic;
 
public class UIDonateView : MonoBehaviour {
    Transform m_transform;
    Transform m_donateBtn;
    Transform m_menghui;

    UIInput m_nickName;
    UIInput m_itemNums; 
    UILabel m_ItemName;

    Item m_item;
    ItemTemplate m_itemTemp;
    /// <summary>
    /// Captured at construction; its nickname is compared with the target so the player cannot
    /// donate to themselves.
    /// </summary>
    FrameWork.Player player = Singleton<GameMgr>.Instance().Self;

    void Awake()
    {
        m_transform = transform;
        m_donateBtn = m_transform.Find("DonateBtn");
        m_menghui = m_transform.Find("Frame/Close");
        m_nickName = m_transform.Find("Frame/PlayerName/InputPlayerName").GetComponent<UIInput>();
        m_itemNums = m_transform.Find("Frame/ItemNums/InputItemNums").GetComponent<UIInput>();
        m_ItemName = m_transform.Find("Frame/ItemName/Label").GetComponent<UILabel>();
        Utils.OnClick(m_donateBtn, OnDonate, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_menghui, OnCloseView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void OnDonate(object obj)
    {
        StringCondition();
    }

    void StringCondition()//字符验证
    {
        // Each check shows one pop-up and stops. The order is: empty name, empty count, name
        // length outside 2 to 16, own nickname, non-digit count, count below the template minimum,
        // count above the amount held.
        if (m_nickName.value.Length == 0)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Please_NickName" );
            return;
        }
        if (m_itemNums.value.Length == 0)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Please_Item_Nums");
            return;
        }

        if (m_nickName.value.Length < 2 || m_nickName.value.Length > 16)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("NickName_Lack");
            return;
        }
        if (m_nickName.value == player.NickName)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("NICKNAME_SAME_NOWNAME");
            return;
        }
        // Any run of non-digits, including a minus sign or a space, fails the check, so only digit
        // strings reach the conversion; "12a" gives one match and is rejected.
        MatchCollection matchCollection = Regex.Matches(m_itemNums.value,@"\D+");
        IList<string> nums = new List<string>();
        foreach (Match match in matchCollection)
        {
            Debuger.Log(match.Value);
            nums.Add(match.Value);
        }
        Debuger.Log(nums.Count);
        if (nums.Count>0)
        {    
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Item_Nums_NotExit");
            return;
        }
        // For example, with MinDonateNums 5, an input of "3" shows the minimum tip, and an input
        // of "8" while holding 6 shows Item_lack.
        int value = Convert.ToInt32(m_itemNums.value);
        if (value < m_itemTemp.MinDonateNums)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Item_Donate_MinNums", m_itemTemp.MinDonateNums.ToString());
            return;
        }
        if (m_item.Num < value)
        {
           Singleton<UIPopsMgr>.Instance().CreateNormalPop("Item_lack");
           return;
        }
        RequestDonate();
    }

    void OnCloseView(object obj)
    {
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Close_Donate_View, false);
    }

    public void ShowItem(Item item)
    {
        m_item = item;
        m_itemTemp = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[m_item.ItemTemplateId];
        if (m_itemTemp == null)
        {
            return;
        }
        m_ItemName.text = m_itemTemp.Name;
        // The count input is prefilled with the template minimum, so an unchanged form passes the
        // minimum check.
        m_itemNums.value = m_itemTemp.MinDonateNums.ToString();
    }

    void OnEnable()
    {
        // Registers OnCloseView with the back-key stack each time the view is shown.
        MonoSingleton<BackEventMgr>.Instance().PushStack(transform, OnCloseView);
    }

    #region 发送赠送

    void RequestDonate()
    {
        JsonObject jsonDonateObject = new JsonObject();
        JsonObject jsonDonateObjectHelp = new JsonObject();
        jsonDonateObject["nickName"] = m_nickName.value;
        // The payload has the shape {nickName, itemList: {templateId: count}}; the count is parsed
        // again from the input that StringCondition already checked.
        string itemKey = m_itemTemp.TemplateId.ToString();
        int itemValue = Convert.ToInt32(m_itemNums.value);
        jsonDonateObjectHelp.Add(itemKey, itemValue);
        jsonDonateObject["itemList"] = jsonDonateObjectHelp;
        Debuger.Log("向服务器发送奖励领取请求" + jsonDonateObject);
        MonoSingleton<Net>.Instance().Request(RequestPro.donateByNickName, jsonDonateObject,
            ResponseDonate, true, true, string.Empty, null, 60);
    }
    void ResponseDonate(JsonObject msg)
    {
        donateByNickName callBack = new donateByNickName(msg);
        // 0 means success, each listed negative code maps to its own tip, and any other value
        // shows Donate_Fail.
        int code = callBack.result;

       if (code == 0)
        {
           Singleton<UIPopsMgr>.Instance().CreateNormalPop("Donate_Sucess");
           Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Close_Donate_View, false);
           Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Response_Success, null);
        }
        else if(code == -1)
        {
            //请先成为VIP再赠送道具
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("VIP_LEVEL_LIMIT");

        }

       else if (code == -2)
        {
            
            //该物品数量不足无法赠送
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Item_Donate_NotEnough");
        }

        else if (code == -3)
        {
            //该物品不可赠送
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Item_Not_Donate");
        }

        else if (code == -4) {
            //物品数量不足
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Item_lack");
        }

        else if (code == -5)
        {
            //该昵称不存在
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("NICKNAME_NOT_EXIST");
        }

        else if (code == -6)
        {
           //不能赠送自己
           Singleton<UIPopsMgr>.Instance().CreateNormalPop("NICKNAME_SAME_NOWNAME");
        }
        else if (code == -7)
        {
            //版本过低，不可以赠送
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_DONATE_VERSION_LOW");
        }
        else if (code == -8)
        {
            //该项赠送已达今日上限
            int value = Utils.GetInt(Utils.GetJson(msg,"data"), "rest", -1);
            // The remaining allowance is read from data.rest, defaults to -1 when absent, and is
            // placed into the localized format string.
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(string.Format(Localization.Get("TEXT_DONATE_ITEM_NUM_LIMIT"), value));
        }
        else if (code == -9)
        {
            //赠送次数已达上限
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_DONATE_TIMES_LIMIT");
        }
        else if (code == -10)
        {
            //今日赠送总量已达上限
            int value = Utils.GetInt(Utils.GetJson(msg, "data"), "rest", -1);
           // Uses the same rest lookup as code -8, with the daily-total text.
           Singleton<UIPopsMgr>.Instance().CreateNormalPop(string.Format(Localization.Get("TEXT_DONATE_ITEM_TOTAL_LIMIT"), value));
        }
        else {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Donate_Fail");
        }
    }
    #endregion
}
