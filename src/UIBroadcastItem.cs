/*
 * Fills one row of the broadcast record list with a player's VIP level, name, the fish type and up
 * to two award items. Fields are bound in Awake from NguiBuf by the indexes in their attributes,
 * so InitView has to run after Awake. InitView picks awards from two item-id lists held by
 * BroadcastRecordMgr and fills slot 0, then slot 1, through SetItem. It then moves the first slot
 * depending on whether the second slot was shown.
 */
using System;
using System.Linq;
using UnityEngine;
using FrameWork;

public class UIBroadcastItem : MonoBehaviour
{
    [NguiBufField(new int[] { 0 })]
    private UISprite m_spVipBg;
    [NguiBufField(new int[] { 1 })]
    private UILabel m_labVip;
    [NguiBufField(new int[] { 2 })]
    private UILabel m_labPName;
    [NguiBufField(new int[] { 3 })]
    private UILabel m_labFishName;
    [NguiBufField(new int[] { 4 })]
    private UILabel m_labAwa1Num;
    [NguiBufField(new int[] { 5 })]
    private Transform m_tfAwa1;
    [NguiBufField(new int[] { 6 })]
    private UILabel m_labAwa2Num;
    [NguiBufField(new int[] { 7 })]
    private Transform m_tfAwa2;
    [NguiBufField(new int[] { 8 })]
    private UISprite m_spAwa1;
    [NguiBufField(new int[] { 9 })]
    private UISprite m_spAwa2;
    private bool m_show2;

    public void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
    }

    public void SetItem(int index,Item award)
    {
        // Only indexes 0 and 1 have slots; any other index is ignored.
        if (index == 0)
        {
            Utils.SetActive(m_tfAwa1, true);

            string iconName = Utils.CheckItemNewIcon(award.ItemTemplateId);
            // CheckItemNewIcon returns the text null when there is no replacement sprite; in that
            // case the item's normal icon is used.
            if (iconName == "null")
            {
                Utils.SetIcon(m_spAwa1, award);
            }
            else
            {
                m_spAwa1.spriteName = iconName;
            }
            Utils.ResizeSprit(m_spAwa1, 25, 25);

            m_labAwa1Num.text = Utils.FormartGoldNum(award.Num);
        }
        else if (index == 1)
        {
            Utils.SetActive(m_tfAwa2, true);
            // Read by InitView to decide where the first slot goes.
            m_show2 = true;
            m_labAwa2Num.text = Utils.FormartGoldNum(award.Num);

            string iconName = Utils.CheckItemNewIcon(award.ItemTemplateId);
            if (iconName == "null")
            {
                Utils.SetIcon(m_spAwa2, award);
            }
            else
            {
                m_spAwa2.spriteName = iconName;
            }
            Utils.ResizeSprit(m_spAwa2, 25, 25);
        }
    }

    public void InitView(BroadcastItem _info)
    {
        m_spVipBg.spriteName = Utils.GetVipIcon(_info.vipLevel);
        m_labVip.text = _info.vipLevel.ToString();
        string name = Utils.GetTextVipName(_info.playerUid, _info.nickName);
        m_labPName.text = name;
        m_labFishName.text = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[_info.fishType].FishName;

        // Both slots are hidden and m_show2 is cleared first, so a reused row shows nothing from
        // its previous entry.
        Utils.SetActive(m_tfAwa1, false);
        Utils.SetActive(m_tfAwa2, false);
        m_show2 = false;

        int num = 0;
        //先显示道具A
        for (int i = 0; i < _info.Award.Count; i++)
        {
            if (Singleton<BroadcastRecordMgr>.Instance().ItemList1.Contains(_info.Award[i].ItemTemplateId))
            {
                SetItem(num, _info.Award[i]);

                num++;

                if (num > 1)
                {
                    break;
                }
            }
        }

        if (num < 2)
        {
            //显示道具B
            for (int i = 0; i < _info.Award.Count; i++)
            {
                if (Singleton<BroadcastRecordMgr>.Instance().ItemList2.Contains(_info.Award[i].ItemTemplateId))
                {
                    SetItem(num, _info.Award[i]);

                    num++;

                    if (num > 1)
                    {
                        break;
                    }
                }
            }
        }

        // With two awards the first slot sits at y 18; with one award or none it sits at y 2.
        if (m_show2)
        {
            m_tfAwa1.localPosition = new Vector3(123, 18, 0);
        }
        else
        {
            m_tfAwa1.localPosition = new Vector3(123, 2, 0);
        }
    }
}
