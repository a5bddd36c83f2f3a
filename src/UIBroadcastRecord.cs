/*
 * Popup that shows a broadcast record: a highlighted first entry with avatar, title icon, VIP
 * level, fish name and up to two awards, followed by a scrollable list of UIBroadcastItem rows
 * taken from a pool. InitView decides which of the record and no-record panels are visible. It
 * fills the first entry with the same two-list award choice UIBroadcastItem uses, then rebuilds
 * the list. The cancel button hides the popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FrameWork;

public class UIBroadcastRecord : UIPopView
{
    [NguiBufField(new int[] { 0 })]
    private Transform m_tfHasRecord;
    [NguiBufField(new int[] { 1 })]
    private Transform m_tfNoRecord;
    [NguiBufField(new int[] { 2 })]
    private UIGrid m_Recogrid;
    [NguiBufField(new int[] { 3 })]
    private UIScrollView m_scReco;
    [NguiBufField(new int[] { 4 })]
    private Transform m_tfRecordItem;
    [NguiBufField(new int[] { 5 })]
    private UILabel m_labNum1Name;
    [NguiBufField(new int[] { 6 })]
    private UISprite m_spNum1Icon;
    [NguiBufField(new int[] { 7 })]
    private UISprite m_spNum1VipIcon;
    [NguiBufField(new int[] { 8 })]
    private UISprite m_spVipBg;
    [NguiBufField(new int[] { 9 })]
    private UILabel m_labVip;
    [NguiBufField(new int[] { 10 })]
    private Transform m_tfNumone;
    [NguiBufField(new int[] { 11 })]
    private Transform m_tfNoRecordOne;
    [NguiBufField(new int[] { 12 })]
    private Transform m_tfCancle;
    [NguiBufField(new int[] { 13 })]
    private UILabel m_labAwa2Num;
    [NguiBufField(new int[] { 14 })]
    private Transform m_spAwa2;
    [NguiBufField(new int[] { 15 })]
    private UILabel m_labFishName;
    [NguiBufField(new int[] { 16 })]
    private UILabel m_labAwa1Num;
    [NguiBufField(new int[] { 17 })]
    private Transform m_tfAwa1;
    [NguiBufField(new int[] { 18 })]
    private UISprite m_spAwa2Icon;
    [NguiBufField(new int[] { 19 })]
    private UISprite m_spAwa1;

    private Utils.SimplePool<UIBroadcastItem> m_recordPool;

    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        // Rows are cloned from the template row m_tfRecordItem; InitView clears them with
        // DestoryAll before creating new ones.
        m_recordPool = new Utils.SimplePool<UIBroadcastItem>(m_tfRecordItem);

        Utils.OnClick(m_tfCancle, p =>
        {
            Utils.SetActive(transform, false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
    public void InitView(BroadcastItem firstInfo, List<BroadcastItem> infoList)
    {
        // Both panels are hidden first, so each call sets visibility from scratch.
        Utils.SetActive(m_tfNoRecord, false);
        Utils.SetActive(m_tfHasRecord, false);
        if (firstInfo == null && infoList == null)
        {
            Utils.SetActive(m_tfNoRecord, true);
        }
        else
        {
            // An empty but non-null list shows the no-record panel together with the record panel,
            // which still holds the first entry.
            if (infoList != null && infoList.Count == 0)
                Utils.SetActive(m_tfNoRecord, true);

            Utils.SetActive(m_tfHasRecord, true);

            // The first entry counts only if it has a non-empty playerUid; otherwise its own
            // placeholder is shown instead.
            Utils.SetActive(m_tfNoRecordOne, firstInfo == null || string.IsNullOrEmpty(firstInfo.playerUid));
            Utils.SetActive(m_tfNumone, firstInfo != null && !string.IsNullOrEmpty(firstInfo.playerUid));
            if (firstInfo != null && !string.IsNullOrEmpty(firstInfo.playerUid))
            {
                m_labNum1Name.text = Utils.GetTextVipName(firstInfo.playerUid,firstInfo.nickName);
                m_spNum1Icon.spriteName = Utils.GetFaceId(firstInfo.playerIcon);
                // Looked up by the entry's Title; when the lookup gives null, the title icon is
                // hidden.
                AchieveTemplate achieveConfig = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[firstInfo.Title];
                if (achieveConfig != null)
                {
                    m_spNum1VipIcon.spriteName = achieveConfig.FaceIcon;
                }
                else
                {
                    Utils.SetActive(m_spNum1VipIcon,false);
                }

                m_spVipBg.spriteName = Utils.GetVipIcon(firstInfo.vipLevel);
                m_labVip.text = firstInfo.vipLevel.ToString();

                m_labFishName.text = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[firstInfo.fishType].FishName;

                // Award slots are reset before filling, as in UIBroadcastItem, but here there is
                // no m_show2, so slot 1 keeps its position.
                Utils.SetActive(m_tfAwa1, false);
                Utils.SetActive(m_spAwa2, false);

                int num = 0;
                //先显示道具A
                for (int i = 0; i < firstInfo.Award.Count; i++)
                {
                    if (Singleton<BroadcastRecordMgr>.Instance().ItemList1.Contains(firstInfo.Award[i].ItemTemplateId))
                    {
                        SetItem(num, firstInfo.Award[i]);

                        num++;

                        if (num > 1)
                        {
                            break;
                        }
                    }
                }

                // List 2 awards only fill what list 1 left: one list-1 award plus list-2 awards
                // gives slot 0 from list 1 and slot 1 from list 2.
                if (num < 2)
                {
                    //显示道具B
                    for (int i = 0; i < firstInfo.Award.Count; i++)
                    {
                        if (Singleton<BroadcastRecordMgr>.Instance().ItemList2.Contains(firstInfo.Award[i].ItemTemplateId))
                        {
                            SetItem(num, firstInfo.Award[i]);
                            num++;
                            if (num > 1)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            m_recordPool.DestoryAll();
            for (int i = 0; infoList != null && i < infoList.Count; i++)
            {
                // Entries whose loopType has no BroadRecoTemplate get no row; entries with an
                // unknown fishType get a row that InitView never fills.
                if (TemplateMgr<BroadRecoTemplateMgr, BroadRecoTemplate>.Dic.CheckID(infoList[i].loopType))
                {
                    // The row name is the entry's position i, so skipped entries leave gaps in the
                    // names.
                    UIBroadcastItem broadcastItem = m_recordPool.Create(i, m_Recogrid.transform, Vector3.zero, i.ToString());
                    if (TemplateMgr<FishTemplateMgr, FishTemplate>.Dic.CheckID(infoList[i].fishType))
                    {
                        broadcastItem.InitView(infoList[i]);
                    }
                }
            }

            // The grid is laid out before the scroll view resets, so the reset uses the new row
            // positions.
            m_Recogrid.Reposition();
            m_scReco.ResetPosition();
        }
    }

    /// <summary>
    /// Same slot rules as UIBroadcastItem.SetItem but with 45 by 45 icons; indexes other than 0 and
    /// 1 are ignored.
    /// </summary>
    public void SetItem(int index, Item award)
    {
        if (index == 0)
        {
            Utils.SetActive(m_tfAwa1, true);

            string iconName = Utils.CheckItemNewIcon(award.ItemTemplateId);
            if (iconName == "null")
            {
                Utils.SetIcon(m_spAwa1, award);
            }
            else
            {
                m_spAwa1.spriteName = iconName;
            }
            Utils.ResizeSprit(m_spAwa1,45,45);

            m_labAwa1Num.text = Utils.FormartGoldNum(award.Num);
        }
        else if( index == 1 )
        {
            Utils.SetActive(m_spAwa2, true);
            m_labAwa2Num.text = Utils.FormartGoldNum(award.Num);

            string iconName = Utils.CheckItemNewIcon(award.ItemTemplateId);
            if (iconName == "null")
            {
                Utils.SetIcon(m_spAwa2Icon, award);
            }
            else
            {
                m_spAwa2Icon.spriteName = iconName;
            }
            Utils.ResizeSprit(m_spAwa2Icon, 45, 45);
        }
    }
}
