/*
 * Shows a rank description panel: Awake binds the two labels and the background sprite, and
 * setRankDesInfo fills them from the rank template and resizes the background.
 */
using UnityEngine;
using FrameWork;

public class RankDes : MonoBehaviour
{
    [NguiBufField(0)]
    UILabel m_RankDesTitle;
    [NguiBufField(1)]
    UILabel m_RankDesContent;
    [NguiBufField(2)]
    UISprite m_Bg;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, this.gameObject);
    }

    public int Height
    {
        get
        {
            return this.m_Bg.height;
        }
    }

    public void setRankDesInfo(int rankType)
    {
        var rankTemp = RankTemplateMgr.Dic[rankType];
        this.m_RankDesTitle.text = rankTemp.ExplainTitle;
        this.m_RankDesContent.text = rankTemp.ExplainContent;
        // The background height is the title height plus the content height plus a 50 margin, and
        // Height then reports that value.
        this.m_Bg.height = this.m_RankDesTitle.height + this.m_RankDesContent.height + 50;
    }
}
