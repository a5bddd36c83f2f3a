/*
 * Pop-up that lists puzzle exchange records from the guild service. Each time it is enabled, it
 * asks GuildMgr for the records and either shows a no-record notice or rebuilds the pooled rows,
 * which are then ordered by their date strings through the grid's custom sort.
 */
using FrameWork;
using SimpleJson;

using System.Collections.Generic;

using UnityEngine;

public class UIPuzzleExchange : UIPopView
{
    [NguiBufField(new int[] { 0 })]
    private Transform m_tfClose;

    [NguiBufField(new int[] { 1 })]
    private UIScrollView m_scrollview;

    [NguiBufField(new int[] { 2 })]
    private UIGrid m_grid;

    [NguiBufField(new int[] { 3 })]
    private Transform m_tfExchangeRecordItem;

    [NguiBufField(new int[] { 4 })]
    private Transform m_tfNoRecord;

    Utils.SimplePool<UIExchangeRecordItem> m_pool;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, this.gameObject);

        Utils.OnClick(m_tfClose, (GameObject go) =>
        {
            this.gameObject.SetActive(false);
        });

        this.m_pool = new Utils.SimplePool<UIExchangeRecordItem>(this.m_tfExchangeRecordItem);

        // Reposition on this grid orders the rows with SortDate.
        this.m_grid.sorting = UIGrid.Sorting.Custom;
        this.m_grid.onCustomSort = this.SortDate;
    }

    /// <summary>
    /// Negates the string comparison so rows whose date strings sort later come first; this is
    /// newest-first only when the strings sort in time order.
    /// </summary>
    int SortDate(UnityEngine.Transform a, UnityEngine.Transform b)
    {
        string a_date = a.GetComponent<UIExchangeRecordItem>().m_recDate;
        string b_date = b.GetComponent<UIExchangeRecordItem>().m_recDate;
        return -a_date.CompareTo(b_date);
    }

    protected override void OnEnable()
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPOPBACKGROUND);

        //请求数据
        Singleton<GuildMgr>.Instance().GetGuildExchaangePzRec((List<GuildExchangeRecord> dealList, JsonObject playerList) =>
        {
            // A null or empty list hides the scroll view and shows the notice; rows from an
            // earlier opening stay in the pool.
            if ((dealList == null) || (dealList.Count == 0))
            {
                Utils.SetActive(this.m_tfNoRecord, true);
                Utils.SetActive(this.m_scrollview.transform, false);
                return;
            }
            else
            {
                Utils.SetActive(this.m_tfNoRecord, false);
                Utils.SetActive(this.m_scrollview.transform, true);
                // Rows from an earlier opening are cleared before the rows are built again, each
                // keyed by record ID.
                this.m_pool.DestoryAll();
                foreach (var rec in dealList)
                {
                    UIExchangeRecordItem item = this.m_pool.Create(rec.Id.ToString(), this.m_grid.transform, Vector3.zero, rec.Id.ToString());
                    // Each row gets the player list and the user's own ID to fill its fields.
                    item.InitView(rec, playerList, Singleton<GameMgr>.Instance().Self.Uid);
                }

                this.m_grid.Reposition();
                this.m_scrollview.ResetPosition();
            }
        });
    }

}
