/*
 * Fills the fish-king info panel for one fish type from the king template and the fish template
 * under the same id; both lookups use the indexer, so the id must exist in each.
 */
using FrameWork;
using UnityEngine;

public class UIFishKingInfo : MonoBehaviour
{
    [NguiBufField] private UILabel m_award;
    [NguiBufField] private UILabel m_rate;
    [NguiBufField] private UILabel m_time;
    [NguiBufField] private UILabel m_room;

    public void InitView(int fishType)
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        FishKingTemplate template = TemplateMgr<FishKingTemplateMgr, FishKingTemplate>.Dic[fishType];
        FishTemplate fishTemplate = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[fishType];
        m_award.text = template.RankDes;
        // The fish's minimum and maximum exp fill the two slots of the rate text.
        m_rate.text = string.Format(Localization.Get("TEXT_FISHKING_GOLD_DESC_01"), fishTemplate.FishExpMin, fishTemplate.FishExpMax);
        m_time.text = string.Format(Localization.Get("TEXT_FISHKING_GOLD_DESC_02"), template.AppearTime);
        m_room.text = template.RoomsName;
    }
}
