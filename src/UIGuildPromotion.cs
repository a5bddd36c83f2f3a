/*
 * Shows the guild promotion leaderboard together with the two ways to spend an item for activity
 * value. Opening the view reads the guild's activity value and the two PromoteTemplateDic entries,
 * keyed "1" and "2", to fill the exchange buttons. It then asks GuildMgr for the ranked list
 * asynchronously and rebuilds the pooled cards inside the callback. An exchange checks the cost,
 * asks for confirmation, sends the request, and then refreshes with isCache set to false.
 */
using System;
using UnityEngine;
using FrameWork;

public class UIGuildPromotion : UIPopView
{
    [NguiBufField(0)]
    private Transform m_btnClose;
    [NguiBufField(1)]
    private UIScrollView m_scrollview;
    [NguiBufField(2)]
    private UIGrid m_grid;
    [NguiBufField(3)]
    private UILabel m_labRanking;
    [NguiBufField(4)]
    private UILabel m_labValue;
    [NguiBufField(5)]
    private Transform m_btnExchangeLittle;
    [NguiBufField(6)]
    private UISprite m_spExchangeLittle;
    [NguiBufField(7)]
    private UILabel m_labExchangeLittle;
    [NguiBufField(8)]
    private Transform m_btnExchangeQuantity;
    [NguiBufField(9)]
    private UISprite m_spExchangeQuantity;
    [NguiBufField(10)]
    private UILabel m_labExchangeQuantity;
    [NguiBufField(11)]
    private Transform m_tfPromotionCard;

    /// <summary>
    /// Pool of leaderboard cards cloned from m_tfPromotionCard; it is emptied and refilled on every
    /// list callback.
    /// </summary>
    private Utils.SimplePool<UIGuildPromotionCard> m_pool;
    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, base.gameObject);
        Utils.OnClick(m_btnClose, (go) =>
        {
            Utils.SetActive(this.transform, false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // The pool is created after DeSerilize because it needs the bound card template.
        m_pool = new Utils.SimplePool<UIGuildPromotionCard>(m_tfPromotionCard);
        Utils.OnClick(m_btnExchangeLittle, (go) =>
        {
            AskForExchange("1");
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnExchangeQuantity, (go) =>
        {
            AskForExchange("2");
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        this.UpdateView();
    }

    /// <summary>
    /// isCache goes straight through to GetPromotionList: it is true when the view is opened and
    /// false after an exchange.
    /// </summary>
    private void UpdateView(bool isCache = true)
    {
        m_labValue.text = Singleton<GuildMgr>.Instance().SelfGuildInfo.ActiveValue.ToString();
        Item itemLittle = GuildConfig.PromoteTemplateDic["1"].CostItem;
        m_spExchangeLittle.spriteName = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[itemLittle.ItemTemplateId].Icon;
        m_labExchangeLittle.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_PROMOTE"), itemLittle.Num);
        Item itemQuantity = GuildConfig.PromoteTemplateDic["2"].CostItem;
        m_spExchangeQuantity.spriteName = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[itemQuantity.ItemTemplateId].Icon;
        m_labExchangeQuantity.text = string.Format(Localization.Get("TEXT_GUILD_VALUE_PROMOTE"), itemQuantity.Num);
        Singleton<GuildMgr>.Instance().GetPromotionList(list =>
         {
             // Old cards are removed inside the callback, not before the request, so the previous
             // list stays visible until the new one arrives.
             m_pool.DestoryAll();
             int ranking = 0;
             foreach (GuildInfo g in list)
             {
                 // Rank is the 1-based list position, so the third entry becomes card 3 with name
                 // "3".
                 int index = list.IndexOf(g) + 1;
                 // If the player's guild is not in the list, ranking stays 0 and the label shows
                 // the localized no-ranking text.
                 if (g.ID == Singleton<GuildMgr>.Instance().SelfGuildInfo.ID)
                     ranking = index;
                 UIGuildPromotionCard card = m_pool.Create(index, m_grid.transform, Vector3.zero, index.ToString());
                 card.InitView(index, g);
             }
             m_grid.Reposition();
             m_scrollview.ResetPosition();
             m_labRanking.text = ranking == 0 ? Localization.Get("TEXT_GUILD_VALUE_NORANKING") : ranking.ToString();
         }, isCache);
    }

    /// <summary>
    /// id must be "1" or "2", the only keys read here. If CheckCostItem fails, the method returns
    /// without showing a prompt.
    /// </summary>
    private void AskForExchange(string id)
    {
        PromoteTemplate template = GuildConfig.PromoteTemplateDic[id];
        if (!Utils.CheckCostItem(template.CostItem.ItemTemplateId, template.CostItem.Num))
            return;
        PopObj obj = new PopObj();
        obj.Type = PopType.Button2PopView;
        obj.TextKey = "TIPS_GUILD_PROMOTE";
        // The first argument joins count and item name with no separator, for example 5 and a name
        // give "5" followed by the name. The second argument is the value gained.
        obj.args = new string[]
        {
            template.CostItem.Num.ToString() + TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[template.CostItem.ItemTemplateId].Name,
            template.Value.ToString()
        };
        obj.CallBack = (i) =>
        {
            Singleton<GuildMgr>.Instance().ExchangePromotion(id, () =>
            {
                UpdateView(false);
            }); ;
        };
        Singleton<UIPopsMgr>.Instance().CreatePop(obj);
    }
}
