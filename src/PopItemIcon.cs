/*
 * Item icon with an amount label and a background sprite. Set fills the icon, stores the template
 * id for the tooltip and formats the count through Utils.SwitchMoneyNumbers; the int overload
 * first wraps the id and count in an Item. ShowTips opens the item pop when b is true and destroys
 * it when b is false.
 */
using FrameWork;
using UnityEngine;

public partial class PopItemIcon : MonoBehaviour
{
    private UIPart self;

    private UISprite m_icon;

    private UILabel m_Nums;

    private Transform m_Bg;

    private UISprite m_BGSPi;

    private int m_itemId;

    private void Awake()
    {
        this.self = base.GetComponent<UIPart>();
        this.m_icon = this.self.Get<UISprite>(PopItemIcon.UIType.icon);
        this.m_Nums = this.self.Get<UILabel>(PopItemIcon.UIType.Nums);
        this.m_Bg = this.self.Get(PopItemIcon.UIType.Bg);
        // Bg is fetched twice: once as a Transform and once as its UISprite.
        this.m_BGSPi = this.self.Get<UISprite>(PopItemIcon.UIType.Bg);
    }

    private void ShowTips(GameObject go, bool b)
    {
        if (b)
        {
            // Ids missing from the item templates open no pop.
            if (TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(this.m_itemId))
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIITEMPOP).GetComponent<UIItemPop>().Set(this.m_itemId);
            }
        }
        else
        {
            MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIITEMPOP);
        }
    }

    public void Set(Item item, bool showBg = true)
    {
        Utils.SetIcon(this.m_icon, item, 90);
        this.m_itemId = item.ItemTemplateId;
        this.m_Nums.text = string.Format("X{0}", Utils.SwitchMoneyNumbers(item.Num, 100000));
        // With showBg false, the background keeps an alpha of 1/255, which is visually gone while
        // the sprite stays active.
        this.m_BGSPi.color = (showBg ? Color.white : new Color(1f, 1f, 1f, 0.003921569f));
    }

    public void Set(int itemId, int num = 1, bool showBg = true)
    {
        this.Set(new Item(itemId, num), showBg);
    }
}
