/*
 * Recruitment store panel. When it opens it requests the goods list, spawns one pooled
 * UIRecruitmentStoreItem per entry into a custom-sorted grid, and shows the player's Intimacy
 * total. That total refreshes whenever UINotify_Change_Intimacy fires. Close switches back to the
 * recruitment panel.
 */
using UnityEngine;
using FrameWork;
using SimpleJson;

public class UIRecruitmentStore : MonoBehaviour 
{
    [NguiBufField(0)]
    Transform m_btnClose;
    [NguiBufField(1)]
    UIGrid m_grid;
    [NguiBufField(2)]
    UILabel m_labTotle;
    [NguiBufField(3)]
    Transform m_btnRecard;
    [NguiBufField(4)]
    Transform m_tfGoodsItem;
    [NguiBufField(5)]
    Transform m_tfRecardView;
    
    Utils.SimplePool<UIRecruitmentStoreItem> m_pool;


    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_pool = new Utils.SimplePool<UIRecruitmentStoreItem>(m_tfGoodsItem);

        Utils.OnClick(m_btnClose, Close, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnRecard, OpenRecard, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_Change_Intimacy, this, Fresh);

        // The grid uses SortGoods rather than its built-in ordering.
        m_grid.sorting = UIGrid.Sorting.Custom;
        m_grid.onCustomSort = SortGoods;
    }

    /// <summary>
    /// Sorts child names as integers in ascending order, so "3" comes before "10", unlike string
    /// order. A name that is not an integer makes int.Parse throw. Equal names return -1, never 0.
    /// </summary>
    int SortGoods(Transform a ,Transform b)
    {
        if(int.Parse(a.name)> int.Parse(b.name))
        {
            return 1;
        }
        return -1;
    }

    void OpenRecard(object obj)
    {
        Utils.SetActive(m_tfRecardView,true);
    }

    /// <summary>
    /// Runs when UINotify_Change_Intimacy fires, keeping the total in step after a purchase.
    /// </summary>
    void Fresh(object obj) 
    {
        m_labTotle.text = Singleton<GameMgr>.Instance().Self.Intimacy.ToString();
    }

    void Close(object ob)
    {
        Utils.Notify(UIGameMsgType.UINotify_Switch_FriendsRecruitment, true);
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Singleton<FriendRecruitmentMgr>.Instance().RequestStoreData(InitView);
    }

    /// <summary>
    /// The list is rebuilt from the response on every open, and Reposition then applies SortGoods.
    /// </summary>
    void InitView(object obj) 
    {
        var info = obj as FriendsRecruitmentData.GetGoodsListResponse;
        m_labTotle.text = Singleton<GameMgr>.Instance().Self.Intimacy.ToString();

        Transform tf = m_grid.transform;
        for (int i = 0; i < info.list.Count; i++)
        {
            var item = m_pool.Create(info.list[i].id.ToString(),tf,Vector3.zero,info.list[i].No.ToString());
            item.InitItem(info.list[i]);
        }
        m_grid.Reposition();
    }
}
