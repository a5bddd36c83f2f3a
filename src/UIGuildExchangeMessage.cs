/*
 * Shows one guild puzzle-exchange message and carries out the exchange when it is clicked.
 * InitView stores the poster's user id, the deal id and both items parsed from the message's JSON,
 * and shows each item's template icon and name. A click runs OnExchange, which checks in order
 * that the message is not the player's own, that the bag holds the required item, that the operate
 * interval allows it, and that the server still reports the deal open. Only then does a confirm
 * popup call OnChange, which claims the deal and shows the award.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FrameWork;

public class UIGuildExchangeMessage : MonoBehaviour
{
    [NguiBufField(0)]
    private UISprite m_spHeadPortrait;
    [NguiBufField(1)]
    private UISprite m_spHeadFrame;
    [NguiBufField(2)]
    private Transform m_tfPresident;
    [NguiBufField(3)]
    private Transform m_tfAdmin;
    [NguiBufField(4)]
    private UILabel m_labNickName;
    [NguiBufField(5)]
    private UILabel m_labPuzzleName0;
    [NguiBufField(6)]
    private UITexture m_texPuzzle0;
    [NguiBufField(7)]
    private UILabel m_labPuzzleName1;
    [NguiBufField(8)]
    private UITexture m_texPuzzle1;

    private GuildMessage m_message;
    int m_playerUid;
    int m_dealId;
    int m_IncomeId;
    /// <summary>
    /// Kept from InitView so that OnChange can show it as the award after a successful deal.
    /// </summary>
    Item ItemConsume;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(transform, OnExchange, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    public void InitView(GuildMessage message)
    {
        m_message = message;
        m_spHeadPortrait.spriteName = message.HeadPortrait;
        m_spHeadFrame.spriteName = message.HeadFrame;
        Utils.SetActive(m_tfPresident, message.Post == GuildPost.President);
        Utils.SetActive(m_tfAdmin, message.Post == GuildPost.Admin);
        m_labNickName.text = message.NickName;

        ItemConsume = Item.CreateItemFromJson(message.Consume, false);
        ItemTemplate template = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[ItemConsume.ItemTemplateId];
        Utils.SetIcon(m_texPuzzle0, (string)null, template.NetIcon, -1);
        m_labPuzzleName0.text = template.Name;

        Item IncomeItem = Item.CreateItemFromJson(message.Income, false);
        // Only the template id is kept, and OnExchange checks the bag for at least one item of
        // this template.
        m_IncomeId = IncomeItem.ItemTemplateId;
        ItemTemplate IncomeTemp = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[IncomeItem.ItemTemplateId];
        Utils.SetIcon(m_texPuzzle1, (string)null, IncomeTemp.NetIcon, -1);
        m_labPuzzleName1.text = IncomeTemp.Name;

		m_playerUid = message.Userid;
		
		m_dealId = message.DealId;
    }

    public void OnExchange(System.Object obj)
    {
		if (Singleton<GameMgr>.Instance().Self.Uid == m_playerUid)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("POPS_GUILD_MESSAGE_20");
			return;
		}
		
		// The bag must hold the right-hand (income) item, while the award shown on success is the
		// left-hand (consume) item.
		if (Singleton<Bag>.Instance().GetItemNum(m_IncomeId) <= 0)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("POPS_GUILD_MESSAGE_21");
			return;
		}

        // When the interval check fails, the method returns without a popup of its own.
        if (!GuildConfig.CheckOperateInterval())
        {
            return;
        }

        // The confirm popup is built only inside the callback, so it appears only after the deal
        // status answer arrives.
        Singleton<GuildMgr>.Instance().CheckDealStatus(m_dealId, delegate(bool EnableExchange)
        {
            if (EnableExchange)
            {
                PopObj popObj = new PopObj();

                popObj.Type = PopType.Button2PopView;
                popObj.CallBack = OnChange;
                popObj.TextKey = "是否交换拼图";
                
                Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("POPS_GUILD_MESSAGE_22");
            }
        });
    }

    public void OnChange(System.Object obj)
    {
		Singleton<GuildMgr>.Instance().ReceiveGuildDeal(m_dealId, delegate(bool isDealSuccess)
        {
    		if (isDealSuccess)
    		{
    			List<Item> rewardList = new List<Item>();
    			rewardList.Add(ItemConsume);
    			Singleton<UIPopsMgr>.Instance().CreateAwardPop(rewardList, (string)null, (Action)null, -1);
    		}
        });
	}
}
