/*
 * Shows one forge material as an owned/required count read from the bag, and shows an item tip
 * popup for as long as it is held down.
 */
using FrameWork;
using UnityEngine;

public class ForgeMaterialItem : MonoBehaviour
{

    private UISprite mMaterIcon;
    private UILabel mMaterNum;
    private int m_itemId;

    void Awake()
    {
        mMaterIcon = transform.Find("icon").GetComponent<UISprite>();
        mMaterNum = transform.Find("count").GetComponent<UILabel>();
        UIEventListener.Get(transform.gameObject).onPress = ShowTips;
    }

    /// <summary>
    /// A press opens the popup only for an ID known to ItemTemplateMgr. A release always asks UIMgr
    /// to destroy it, whether or not one was opened.
    /// </summary>
    private void ShowTips(GameObject go,bool b)
    {
        if (b)
        {
            if (ItemTemplateMgr.Dic.CheckID(m_itemId))
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIITEMPOP).GetComponent<UIItemPop>().Set(m_itemId);
            }
        }
        else
        {
            MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIITEMPOP);
        }
    }

    void OnEnable()
    {
        // Each enable resets the count to "0" until InitItem or RestData sets it again.
        initSelfData();
    }

    private void initSelfData()
    {
        mMaterNum.text = "0";
    }

    public void InitItem(Item item)
    {
        m_itemId = item.ItemTemplateId;
        // Red marks a shortfall: 3 in the bag against 5 required reads "3/5" in red, while 5 of 5
        // reads green.
        if (Singleton<Bag>.Instance().GetItemNum(item.ItemTemplateId) < item.Num)
        {
            mMaterNum.text = string.Format("{0}/{1}", Singleton<Bag>.Instance().GetItemNum(item.ItemTemplateId), item.Num);
            mMaterNum.color = Color.red;
        }
        else
        {
            mMaterNum.text = string.Format("{0}/{1}", Singleton<Bag>.Instance().GetItemNum(item.ItemTemplateId), item.Num);
            mMaterNum.color = Color.green;
        }
    }

    public void RestData(Item item)
    {
        m_itemId = item.ItemTemplateId;
         // The required part is fixed at 0 and shown in white, so no shortfall colour appears.
         mMaterNum.text = string.Format("{0}/0", Singleton<Bag>.Instance().GetItemNum(item.ItemTemplateId));
        mMaterNum.color = Color.white;
    }
}
