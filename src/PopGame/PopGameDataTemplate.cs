/*
 * Level table for the pop game, loaded from PopGameData: each row yields a goal (step limit and
 * pieces to clear), a square board of generators, a refill generator, a color count, and optional
 * cost and award. Goal pieces and board cells are resolved through other template tables while
 * parsing, so those tables must already be loaded. AddInfoToTemplate can run again later to
 * replace the cost and award.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;

namespace PopGame
{
    /// <summary>
    /// 连连消关卡表：id 为关卡
    /// </summary>
    public class PopGameDataTemplate : ITemplate
    {
        /// <summary>
        /// 关卡目标
        /// </summary>
        public class LevelGoal
        {
            /// <summary>
            /// 总步数
            /// </summary>
            public int TotalStep { get; private set; }

            /// <summary>
            /// 需要消除的棋子和数量
            /// </summary>
            public List<PopGameGoal> SinglePopGoal { get; private set; }

            public LevelGoal(JsonObject js)
            {
                TotalStep = Utils.GetInt(js, "step", 0);
                SinglePopGoal = new List<PopGameGoal>();
                // Each goal's ids must hold at least one id, since the first id's square template
                // supplies both pictures shown for the goal.
                foreach (JsonObject goal in Utils.GetArray(js, "pops"))
                {
                    var ids = new List<int>();
                    foreach (object popId in Utils.GetArray(goal, "ids"))
                    {
                        ids.Add(Utils.TryParseInt(popId));
                    }
                    var pop = TemplateMgr<PopSquareTemplateMgr, PopSquareTemplate>.Dic[ids[0]];
                    SinglePopGoal.Add(new PopGameGoal(ids, Utils.GetInt(goal, "num", 0), pop.BasePic, pop.AnotherPic));
                }
            }
        }

        public int ID { get; private set; }

        public LevelGoal Goal { get; private set; }

        /// <summary>
        /// 初始棋盘：Map[列, 行]，行从下往上，每格是一个生成器
        /// </summary>
        public PopGameSetTemplate[,] Map { get; private set; }

        /// <summary>
        /// 下落补充棋子的生成器
        /// </summary>
        public PopGameSetTemplate Creator { get; private set; }

        /// <summary>
        /// 本关的颜色数：只生成 ColorType 小于它的彩色棋子
        /// </summary>
        public int ColorCheckGroup { get; private set; }

        /// <summary>
        /// 进入关卡的消耗
        /// </summary>
        public JsonObject Cost { get; private set; }

        /// <summary>
        /// 关卡奖励
        /// </summary>
        public List<Item> AwardList { get; private set; }

        public void Analysic(int id, JsonObject js)
        {
            ID = id;
            Goal = new LevelGoal(Utils.GetJson(js, "goal"));
            JsonArray map = Utils.GetArray(js, "map");
            // The board is LINENUM by LINENUM; JSON entry map[i][j] fills Map[i, j], so the outer
            // JSON array is indexed by column and each inner array runs bottom to top.
            Map = new PopGameSetTemplate[PopGameMgr.LINENUM, PopGameMgr.LINENUM];
            Map.ForEach((set, i, j) =>
            {
                Map[i, j] = TemplateMgr<PopGameSetTemplateMgr, PopGameSetTemplate>.Dic[Utils.TryParseInt(((JsonArray)map[i])[j])];
            });
            Creator = TemplateMgr<PopGameSetTemplateMgr, PopGameSetTemplate>.Dic[Utils.GetInt(js, "creator")];
            ColorCheckGroup = Utils.GetInt(js, "colorCheckGroup", 0);
            AddInfoToTemplate(js);
        }

        /// <summary>
        /// 用服务器下发的消耗和奖励覆盖表里的
        /// </summary>
        public void AddInfoToTemplate(JsonObject js)
        {
            // A key absent from js leaves the current cost or award as it is, so a server update
            // can replace one without clearing the other.
            if (js.ContainsKey("cost"))
            {
                Cost = Utils.GetJson(js, "cost");
            }
            if (js.ContainsKey("award"))
            {
                AwardList = Item.CreateItemListFromJson(Utils.GetJson(js, "award"));
            }
        }
    }

    public class PopGameDataTemplateMgr : TemplateMgr<PopGameDataTemplateMgr, PopGameDataTemplate>
    {
        public PopGameDataTemplateMgr()
        {
            Load("PopGameData");
        }
    }
}
