/*
 * Rebuilds the ranking panel from Activity1030Info whenever it is enabled, showing the player's
 * own score and rank and one pooled row per ranking entry.
 */
using UnityEngine;

public class Activity1030Rank : MonoBehaviour
{
    [SerializeField]
    private UILabel mMyLuckValue;

    [SerializeField]
    private UILabel mMyRank;

    [SerializeField]
    private UIGrid mRankGrid;

    [SerializeField]
    private Transform mRank1030Item;

    private Utils.SimplePool<Activity1030RankItem> mRank1030Pool;

    void Awake()
    {
        mRank1030Pool = new Utils.SimplePool<Activity1030RankItem>(mRank1030Item);
    }

    private void OnEnable()
    {
        Init();
    }

    void Init()
    {
        // Pooled rows from any earlier enable are cleared before new ones are created.
        mRank1030Pool.DestoryAll();
        mMyLuckValue.text = Activity1030Info.Instance().Score + "";
        // SelfRank is -1 when the server sent no "selfRank", which shows the no-rank text instead
        // of a number.
        mMyRank.text = (Activity1030Info.Instance().SelfRank == -1) ? "暂无排名" : Activity1030Info.Instance().SelfRank + "";
        var rankList = Activity1030Info.Instance().RankList;
        for (int i = 0; i < rankList.Count; i++)
        {
            Activity1030RankItem item = mRank1030Pool.Create(i, mRankGrid.transform, Vector3.zero, i.ToString());
            item.Init(i);
            Utils.SetActive(item, true);
        }
        mRankGrid.Reposition();
        mRankGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    void Update()
    {

    }

}
