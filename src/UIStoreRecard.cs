/*
 * Purchase-record list. Each time it opens it requests the records, clears the pool and spawns one
 * UIRecardItem per record into the grid, named by index.
 */
using UnityEngine;
using FrameWork;
using SimpleJson;

public class UIStoreRecard : MonoBehaviour 
{
    [NguiBufField(0)]
    Transform m_btnClose;
    [NguiBufField(1)]
    Transform m_recarditem;
    [NguiBufField(2)]
    UIGrid m_grid;

    Utils.SimplePool<UIRecardItem> m_pool;
    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_pool = new Utils.SimplePool<UIRecardItem>(m_recarditem);
        Utils.OnClick(m_btnClose, Close, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void OnEnable()
    {
        Singleton<FriendRecruitmentMgr>.Instance().RequestBuyRecard(InitData);
    }

    void InitData(object obj)
    {
        // Rows from the previous opening are cleared first, so records do not pile up.
        m_pool.DestoryAll();
        var info = obj as FriendsRecruitmentData.GetBuyRecardListResponse;
        for (int i = 0; i < info.Recards.Count; i++)
        {
            var item = m_pool.Create(i.ToString(), m_grid.transform, Vector3.zero, null);
            item.InitData(info.Recards[i]);
        }
        m_grid.Reposition();
    }

    void Close(object obj) 
    {
        gameObject.SetActive(false);
    }
}
