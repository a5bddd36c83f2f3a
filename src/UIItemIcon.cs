/*
 * Item slot widget: shows an item's icon, amount text, optional name and background decorations,
 * and opens a details popup while the slot is pressed. Awake collects the child widgets by UIPart
 * index and records the amount label's starting position. The Set overloads and SetAwardBGOpacity
 * then fill the widgets and choose which decorations are visible. SetScale only stores a factor,
 * which the next Set(Item, bool) or SetAwardBGOpacity call applies to the transform.
 */
using UnityEngine;


public class UIItemIcon : MonoBehaviour
{
    UIPart self;

    /// <summary>
    /// 道具图标
    /// </summary>
    UISprite m_icon;
    /// <summary>
    /// 道具数量
    /// </summary>
    UILabel m_Nums;
    /// <summary>
    /// 调整过的数量
    /// </summary>
    Vector3 m_OldNumsLocPos;
    /// <summary>
    /// 背景
    /// </summary>
    UISprite m_Bg;
    /// <summary>
    /// 背景圈圈
    /// </summary>
    UISprite m_BGSPi;
    /// <summary>
    /// 高光
    /// </summary>
    UISprite m_light;
    /// <summary>
    /// 道具名称
    /// </summary>
    UILabel m_labname;
    /// <summary>
    /// 物品Id
    /// </summary>
    private int m_itemId;
    /// <summary>
    /// 图标大小
    /// </summary>
    public int IconSize = 80;
    /// <summary>
    /// 物品图标缩放比例
    /// </summary>
    float m_itemScale = 1.0f;
    void Awake()
    {
        self = GetComponent<UIPart>();

        // UIPart order is icon, amount, background, ring, highlight, name; later code null-checks
        // the ring, highlight and name but uses the icon, amount and background directly.
        m_icon = self.Get<UISprite>(0);
        m_Nums = self.Get<UILabel>(1);
        m_Bg = self.Get<UISprite>(2);
        m_BGSPi = self.Get<UISprite>(3);
        m_light = self.Get<UISprite>(4);
        m_labname = self.Get<UILabel>(5);

        // The baseline is saved once so the movespace shift in the string overload always starts
        // from here rather than piling onto an earlier shift.
        m_OldNumsLocPos = m_Nums.transform.localPosition;

        // onPress fires on both press and release, which ShowTips uses to open and then destroy
        // the popup; the ring, when present, gets the same handler.
        UIEventListener.Get(m_Bg.gameObject).onPress = ShowTips;
        if (m_BGSPi)
        {
            UIEventListener.Get(m_BGSPi.gameObject).onPress = ShowTips;
        }
    }

    void ShowTips(GameObject go, bool b)
    {
        if (b)
        {
            // Ids without a template open nothing, but the release still calls DestoryUI.
            if (!FrameWork.TemplateMgr<ItemTemplateMgr,ItemTemplate>.Dic.CheckID(m_itemId))
            {
                return;
            }

            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIITEMPOP).GetComponent<UIItemPop>().Set(m_itemId);           
        }
        else
        {
            MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIITEMPOP);
        }
    }

    public int GetItemId()
    {
        return m_itemId;
    }


    /// <summary>
    /// 可传入背景显示属性
    /// </summary>
    /// <param name="item">Item.</param>
    /// <param name="showBg">是否显示背景</param>
    public void Set(Item item,bool showBg = true)
    {
        Utils.SetIcon(m_icon, item, IconSize);
        m_itemId = item.ItemTemplateId;
        m_Nums.text = Utils.SwitchMoneyNumbers(item.Num);
        // Without a background, every decoration is hidden and the method returns early, so the
        // item config's ShowLight and ShowName are never read.
        if (!showBg)
        {
            Utils.SetActive(m_Bg, showBg);
            Utils.SetActive(m_labname, false);
            if (m_light != null)
            {
                Utils.SetActive(m_light, false);
            }
            if (m_BGSPi != null)
            {
                Utils.SetActive(m_BGSPi, false);
            }
            this.transform.localScale = Vector3.one*m_itemScale;
            return;
        }

        // When a highlight exists, ShowLight chooses between highlight plus ring and the plain
        // background; with no highlight, the background keeps whatever state it had.
        if (m_light != null)
        {
            Utils.SetActive(m_light, item.ItemConfig.ShowLight);
            if (m_BGSPi != null)
            {
                Utils.SetActive(m_BGSPi, item.ItemConfig.ShowLight);
            }
            Utils.SetActive(m_Bg, !item.ItemConfig.ShowLight);
        }
        if (m_labname != null)
        {
            Utils.SetActive(m_labname, item.ItemConfig.ShowName);
            if (item.ItemConfig.ShowName)
                m_labname.text = item.ItemConfig.Name;
        }

        this.transform.localScale = Vector3.one*m_itemScale;
    }

    /// <summary>
    /// 可传入背景显示属性ShowLight
    /// </summary>
    /// <param name="item">Item.</param>
    public void SetAwardBGOpacity(Item item)
    {
        // Unlike Set, whenever a highlight exists the ring is always shown and the background
        // hidden; ShowLight drives only the highlight itself.
        Utils.SetIcon(m_icon, item, IconSize);
        m_itemId = item.ItemTemplateId;
        m_Nums.text = Utils.SwitchMoneyNumbers(item.Num);

        if (m_light != null)
        {
            Utils.SetActive(m_light, item.ItemConfig.ShowLight);
            if (m_BGSPi != null)
            {
                Utils.SetActive(m_BGSPi, true);
            }
            Utils.SetActive(m_Bg, false);
        }
        if (m_labname != null)
        {
            Utils.SetActive(m_labname, item.ItemConfig.ShowName);
            if (item.ItemConfig.ShowName)
                m_labname.text = item.ItemConfig.Name;
        }

        this.transform.localScale = Vector3.one * m_itemScale;
    }

    /// <summary>
    /// 可不传入背景显示属性
    /// </summary>
    /// <param name="itemId">物品Id</param>
    /// <param name="num">数量</param>
    /// <param name="showBg">是否显示背景</param>
    public void Set(int itemId,int num=1,bool showBg = true)
    {
        // Wraps the id and count in a new Item, so omitting num shows a count of one.
        Set(new Item(itemId, num), showBg);
    }

    public void Set(Item item,string str,bool showBg = true,int movespace = 0)
    {
        Utils.SetIcon(m_icon, item, IconSize);
        m_icon.MakePixelPerfect();
        m_itemId = item.ItemTemplateId;
        // The text is shown as passed, without the money formatting used by the other overloads;
        // this overload also leaves the scale untouched.
        m_Nums.text = str;
        // With movespace 0 the label stays put; otherwise it is centred and moved from the
        // baseline, e.g. movespace 10 gives baseline plus (-30, -10, 0).
        if (movespace != 0)
        {
            m_Nums.rawPivot = UIWidget.Pivot.Center;
            m_Nums.transform.localPosition = m_OldNumsLocPos;
            m_Nums.transform.localPosition += (Vector3.left*30.0f);
            m_Nums.transform.localPosition += Vector3.down * movespace;
        }
        m_Bg.gameObject.SetActive(showBg);
        if (m_BGSPi)
        {
            Utils.SetActive(m_BGSPi, showBg);
        }
    }
    void OnDisable()
    {
        // Closes the popup in case the slot is disabled while still pressed.
        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIITEMPOP);
    }

    public UIItemIcon SetScale(float scale)
    {
        // Returning this allows chaining, e.g. icon.SetScale(0.8f).Set(item).
        this.m_itemScale = scale;
        return this;
    }
}
