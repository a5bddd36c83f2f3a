/*
 * Fills one rank row, either with a numbered placeholder name through InitView or with a player's
 * nickname and a single award through InitLuckPlayer. Awake binds the fields by index through
 * NguiBuf, so it has to run before either init method touches the labels.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILuckyPearlRankItem : MonoBehaviour
{
    [NguiBufField(0)]
    private UILabel m_PlayerName;
    [NguiBufField(1)]
    private UILabel m_awardItemOne;
    [NguiBufField(2)]
    private UILabel m_awardItemTwo;

    [NguiBufField(3)]
    private UILabel m_luckCount;

    [NguiBufField(4)]
    private UISprite m_awardItemTwoIcon;
    // Use this for initialization
    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, this.gameObject);

        // The first award label is hidden and never filled, so a row can show only one award, in
        // the second slot.
        m_awardItemOne.gameObject.SetActive(false);
    }

    public void InitView(int index)
    {
        // The fixed prefix is followed by the index, so index 3 shows the prefix and then "3".
        m_PlayerName.text = "渔夫" +  index;
    }

    public void updateInfo()
    {
    }

    public void InitLuckPlayer(LuckPlayer luckPlayer)
    {
        m_PlayerName.text =luckPlayer.nickName;
        List<Item> awards = luckPlayer.awards;
        // A lone award is shown as it is. With several awards, the first one whose template id is
        // not 1001 is shown. If every award is 1001, or the list is empty, the label and icon keep
        // whatever they showed before.
        if(awards.Count == 1)
        {
            m_awardItemTwo.text = "x" + awards[0].Num.ToString();
            Utils.SetIcon(m_awardItemTwoIcon, awards[0].ItemConfig.TemplateId);
        }
        else
        {
            for (int i = 0; i < awards.Count; i++)
            {
                if (awards[i].ItemTemplateId != 1001)
                {
                    m_awardItemTwo.text = "x" + awards[i].Num.ToString();
                    Utils.SetIcon(m_awardItemTwoIcon, awards[i].ItemConfig.TemplateId);
                    break;
                }
            }
        }
    }
}
