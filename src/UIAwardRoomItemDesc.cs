/*
 * Builds a prize room's reward description panel. It shows a localized intro that names the room's
 * token, then one pooled row for each rank range in the room detail's award list. Init stores the
 * room and rebuilds the rows at once. Disabling the panel destroys the pooled rows, and the close
 * button only hides it.
 */
using UnityEngine;
using SimpleJson;
using System;
using static Utils;

public class UIAwardRoomItemDesc : MonoBehaviour
{
    public PrizeRoom m_prizeRoom;
    public Transform m_list2ItemPrefab;//listItemPrefab
    private UIScrollView m_list2;
    private SimplePool<UIAwardRoomItemDescItem> m_listPool;
    void Awake()
    {
        // The pool is created in Awake, so the panel must be activated before Init first runs.
        m_listPool = new SimplePool<UIAwardRoomItemDescItem>(m_list2ItemPrefab);
        Utils.OnClick(transform.Find("CloseBtn"), OnClose, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_list2 = transform.Find("DescBg/List2").GetComponent<UIScrollView>();
    }
    public void Init(PrizeRoom prizeRoom)
    {
        m_prizeRoom = prizeRoom;
        updateContent();
    }
    void OnDisable()
    {
        m_listPool.DestoryAll();
    }

    private  void updateContent()
    {
        Debuger.Log("RoomID====="+m_prizeRoom.RoomID);
        PrizeRoomDetail detail = Singleton<RoomMgr>.Instance().PrizeRoomById(m_prizeRoom.RoomID).detail;
        transform.Find("DescBg/List1/content").GetComponent<UILabel>().text = Localization.Get("PreMatchDes") + detail.token + Localization.Get("MatchDes");

        int num = 0;
        // Each key holds two bounds. A key without '-' throws at data1[1], and a non-numeric bound
        // throws in Convert.ToInt32.
        int[] data = new int[2 * detail.awardList.Keys.Count];
        foreach (string item in detail.awardList.Keys)
        {
            string[] data1 = item.Split('-');
            for (int i = 0; i < 2; i++)
            {
                data[num] = Convert.ToInt32(data1[i]);
                num++;
            }
        }
            
         // Every bound is sorted together and then re-paired, so rows come out in rank order. Each
         // pair matches a key only while the ranges do not overlap. For example, "4-10", "1-1" and
         // "2-3" sort to [1,1,2,3,4,10], which gives the pairs 1-1, 2-3 and 4-10.
         Array.Sort(data);
        for (int i=0;i< num/2;i++)
        {
            UIAwardRoomItemDescItem item =  m_listPool.Create(i.ToString(),m_list2.transform, new Vector3(0,130-60*i,0),i.ToString());
            string first = string.Empty;
            string second = string.Empty;
            // Equal bounds show as one rank ("1"), but the lookup key stays "1-1".
            if (data[i * 2] == data[i * 2 + 1])
            {
                first = Convert.ToString(data[i * 2]);
            }
            else
            {
                first = data[i * 2]+ "-" + data[i * 2 + 1];
            }
            second = data[i * 2] + "-" + data[i * 2 + 1];
            item.getItemName(first, detail.awardList.GetJson(second));
        }
        m_list2.ResetPosition();
    }
    void OnClose(GameObject button)
    {
        this.transform.gameObject.SetActive(false);
    }
    
}
