/*
 * Builds the level select screen. Start creates one labelled item per row of the level data table,
 * locks those above CurMaxLevel and wires each to OnSelectLevel. It then requests the weekly rank
 * and fills the player's own rank row when it arrives. OnSelectLevel rechecks the lock, runs the
 * level's Cost through CheckLimitInPopGame and enters the level only when CHARGE_TYPE.None comes
 * back.
 */
using FrameWork;
using UnityEngine;

namespace PopGame
{
    /// <summary>
    /// 连连消选关界面：关卡开放到当前最高关，点关卡检查消耗后进入，本周自己的排行，返回离开房间
    /// </summary>
    public class UIPopGameSelect : MonoBehaviour
    {
        /// <summary>
        /// 关卡项预设
        /// </summary>
        public Transform mLevelItem;
        private Transform mGrid;
        private Utils.SimplePool<UILabel> mPool;

        void Awake()
        {
            mGrid = transform.Find("Grid");
            mPool = new Utils.SimplePool<UILabel>(mLevelItem);
            // The back button opens the quit-room UI through GameMgr.
            Utils.OnClick(transform.Find("Back"), go => Singleton<GameMgr>.Instance().InstantiateQuitRoomUI(), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }

        void Start()
        {
            // Levels are numbered 1 to Count, and OnSelectLevel uses the same numbers as keys into
            // the table.
            for (int level = 1; level <= TemplateMgr<PopGameDataTemplateMgr, PopGameDataTemplate>.Dic.Count; level++)
            {
                // A for loop shares one variable across iterations. Without this copy, every click
                // handler would see the final value, Count + 1.
                int select = level;
                UILabel item = mPool.Create(level, mGrid, Vector3.zero, "Level" + level);
                item.text = string.Format(Localization.Get("TEXT_POP_LEVEL"), level);
                Utils.SetActive(item.transform.Find("Lock"), level > Singleton<PopGameMgr>.Instance().CurMaxLevel);
                Utils.OnClick(item.transform, go => OnSelectLevel(select), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
            }
            mGrid.GetComponent<UIGrid>().Reposition();
            Singleton<RankMgr>.Instance().getPopRankListInfo(EN_RANKLSITTYPE.WEEKRANK, rank =>
            {
                // The callback's rank argument is not read; the player's entry comes from
                // RankMgr.Data for the weekly list.
                PlayerRankInfo self = Singleton<RankMgr>.Instance().Data[EN_RANKLSITTYPE.WEEKRANK];
                transform.Find("SelfRank").GetComponent<PopRank>().InitPopRankData(new PopGameRank(self.selfRank, Singleton<GameMgr>.Instance().Self.NickName, (int)self.selfScore));
            }, true);
        }

        void OnSelectLevel(int level)
        {
            // Locked items still receive clicks, so the lock is enforced here.
            if (level > Singleton<PopGameMgr>.Instance().CurMaxLevel)
            {
                return;
            }
            Utils.CheckLimitInPopGame(TemplateMgr<PopGameDataTemplateMgr, PopGameDataTemplate>.Dic[level].Cost, true, (type) =>
            {
                // Any result other than CHARGE_TYPE.None leaves the player on this screen.
                if (type == CHARGE_TYPE.None)
                {
                    Singleton<PopGameMgr>.Instance().EnterLevel(level);
                }
            });
        }
    }
}
