/*
 * Shows the two leaderboards of activity 1037 with the player's own scores and the last winners.
 * Init clears both pooled row sets and creates one row per entry of the singleton's ShieldRankList
 * and SpearRankList, then fills the own-score and winner labels and lays out both grids. It runs
 * on enable and again on each UINotify_Activity_Changed, so forge results refresh the lists.
 */
using SimpleJson;
using UnityEngine;

public class Activity1037Rank : MonoBehaviour
{
    [SerializeField] private Transform mRank1037ShieldItem;
    [SerializeField] private Transform mRank1037SpearItem;
    [SerializeField] private UIGrid mRank1037ShieldGrid;
    [SerializeField] private UIGrid mRank1037SpearGrid;
    [SerializeField] private UILabel mShieldPoint;
    [SerializeField] private UILabel mShieldRank;
    [SerializeField] private UILabel mSpearPoint;
    [SerializeField] private UILabel mSpearRank;

    [SerializeField] private UILabel mSheildLastweekName;
    [SerializeField] private UILabel mSpearLastweekName;

    /// <summary>
    /// Created in Awake from the row templates; Awake runs before this component's OnEnable, so the
    /// pools exist when Init first runs.
    /// </summary>
    private Utils.SimplePool<Activity1037RankItem> mRank1037ShieldItemPool;
    private Utils.SimplePool<Activity1037RankItem> mRank1037SpearItemPool;

    public Activity1037Rank()
    {
    }

    private void Awake()
    {
        mRank1037ShieldItemPool = new Utils.SimplePool<Activity1037RankItem>(mRank1037ShieldItem);
        mRank1037SpearItemPool = new Utils.SimplePool<Activity1037RankItem>(mRank1037SpearItem);
    }

    private void Start()
    {
        Singleton<GameMgr>.Instance().Register(
            FrameWork.UIGameMsgType.UINotify_Activity_Changed,
            this, UpdateView);
    }

    private void UpdateView(object obj)
    {
        Init();
    }

    private void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        // Clearing first keeps rows from an earlier, longer list from staying on screen.
        mRank1037ShieldItemPool.DestoryAll();
        mRank1037SpearItemPool.DestoryAll();
        var info = Singleton<Activity1037Info>.Instance();
        for (int i = 0, len = info.ShieldRankList.Count; i < len; i++)
        {
            // Row i is created at pool index i and Init reads the list entry at the same index, so
            // row and entry stay paired.
            var rankItem = mRank1037ShieldItemPool.Create(
                i, mRank1037ShieldGrid.transform,
                Vector3.zero, i.ToString());
            rankItem.Init(i, Rank1037Type.SHIELD);
            Utils.SetActive(rankItem, true);
        }

        for (int i = 0, len = info.SpearRankList.Count; i < len; i++)
        {
            var rankItem = mRank1037SpearItemPool.Create(
                i, mRank1037SpearGrid.transform,
                Vector3.zero, i.ToString());
            rankItem.Init(i, Rank1037Type.SPEAR);
            Utils.SetActive(rankItem, true);
        }

        mShieldPoint.text = info.MyShieldPoint.ToString();
        mShieldRank.text = info.MyShieldRanking == -1 ? "未上榜" : info.MyShieldRanking.ToString();
        mSpearPoint.text = info.MySpearPoint.ToString();
        mSpearRank.text = info.MySpearRanking == -1 ? "未上榜" : info.MySpearRanking.ToString();
        // An empty winner name shows fixed placeholder text.
        mSheildLastweekName.text = info.LastShieldWinner == string.Empty ? "无" : info.LastShieldWinner.ToString();
        mSpearLastweekName.text = info.LastSpearWinner == string.Empty ? "无" : info.LastSpearWinner.ToString();
        // Layout runs after all rows exist, then each scroll view returns to its start; this
        // expects every grid's parent to carry a UIScrollView.
        mRank1037ShieldGrid.Reposition();
        mRank1037SpearGrid.Reposition();
        mRank1037ShieldGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        mRank1037SpearGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    private void Update()
    {
    }
}
