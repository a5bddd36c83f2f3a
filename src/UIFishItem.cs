/*
 * Fills one fish entry with the icon, name and reward multiplier from FishTemplate, scaling the
 * icon by the given factor.
 */
using UnityEngine;
using FrameWork;

/// <summary>
/// 图鉴里的一条鱼：图标、名称、倍率
/// </summary>
public class UIFishItem : MonoBehaviour
{
    private UISprite m_spIcon;
    private UILabel m_labName;
    private UILabel m_labRate;

    void Awake()
    {
        m_spIcon = transform.Find("Icon").GetComponent<UISprite>();
        m_labName = transform.Find("Name").GetComponent<UILabel>();
        m_labRate = transform.Find("Rate").GetComponent<UILabel>();
    }

    public void UpdateItem(int fishType, float scale)
    {
        FishTemplate fishTemplate = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[fishType];
        if (fishTemplate == null)
            return;
        m_spIcon.spriteName = fishTemplate.FishIcon;
        m_spIcon.transform.localScale = Vector3.one * scale;
        m_labName.text = fishTemplate.FishName;
        // A single value is shown when min equals max, e.g. 5 and 5 give "5", while 2 and 10 give
        // "2-10".
        m_labRate.text = fishTemplate.FishExpMin == fishTemplate.FishExpMax ? fishTemplate.FishExpMin.ToString() : fishTemplate.FishExpMin + "-" + fishTemplate.FishExpMax;
    }
}
