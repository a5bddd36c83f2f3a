/*
 * Fills one ranking row. It sets a rank icon and background for ranks up to 3 and a plain
 * background otherwise, then the rank number. Each child under m_trInfos is then filled from the
 * matching string in item.infos, as label text, an item icon or a sprite name.
 */
using UnityEngine;

public class UIActiveRankItem : MonoBehaviour
{

    [SerializeField] private UILabel m_labRankIndex;
    [SerializeField] private UISprite m_spRankIcon; //1 2 3名的的图片
	[SerializeField] private UISprite m_trBg;
    [SerializeField] private Transform m_trInfos;

    UIWidget[] infos = null;

    public void Init(ActiveMgr.RankItem item)
    {
		var rank = item.rank;
        // Any rank of 3 or less takes this branch: rank 2 gives "PHB_Zi2" and "fra_hd_rank_02".
        if (rank <= 3)
        {
            m_spRankIcon.spriteName = "PHB_Zi" + rank;
            Utils.SetActive(m_spRankIcon, true);
            if (m_trBg != null)
            {
                m_trBg.spriteName = "fra_hd_rank_0" + rank;
            }
        }
        else
        {
            Utils.SetActive(m_spRankIcon, false);
            if (m_trBg != null)
            {
                m_trBg.spriteName = "fra_hd_rank_04";
            }
        }
		m_labRankIndex.text = rank.ToString();

        // A row with fewer strings than children stops here, after the rank is already shown.
        if (m_trInfos.childCount > item.infos.Count)
        {
            print("infos下显示数量大于信息数量:" + m_trInfos.childCount + "," + item.infos.Count);
            return;
        }

        // Widgets are cached on first use, so the child count must not change afterward.
        if (infos == null)
        {
            infos = new UIWidget[m_trInfos.childCount];
            for (int i = 0; i < infos.Length; i++)
            {
                infos[i] = m_trInfos.GetChild(i).GetComponent<UIWidget>();
            }
        }
        for (int i = 0; i < infos.Length; i++)
        {
            // Re-activated every time, because an icon id of 0 hides the child and the row may be
            // reused.
            m_trInfos.GetChild(i).gameObject.SetActive(true);
            if (infos[i] is UILabel)
            {
                m_trInfos.GetChild(i).GetComponent<UILabel>().text = item.infos[i];
            }
            else if (infos[i] is UISprite)
            {
                // Strings starting with "1" have the form "1|id|amount": "1|0|…" hides the child,
                // and "1|1001|5" shows Item(1001, 5). int.Parse throws on non-numeric parts. Any
                // other string is used as a sprite name.
                var split = item.infos[i].Split('|');
                if (split[0].Equals("1"))
                {
                    var iconID = int.Parse(split[1]);
                    if (iconID == 0)
                    {
                        m_trInfos.GetChild(i).gameObject.SetActive(false);
                    }
                    else
                    {
                        var amount = int.Parse(split[2]);
                        Item it = new Item(iconID, amount);
                        Utils.SetIcon(m_trInfos.GetChild(i).GetComponent<UISprite>(), it);
                    }
                }
                else
                {
                    m_trInfos.GetChild(i).GetComponent<UISprite>().spriteName = item.infos[i];
                }
            }

        }
    }
}
