/*
 * Defines piece generators read from the "PopGameSet" table. Analysic fills a fixed Sequence and a
 * map from piece id to weight, and the indexer returns the piece for a given spawn count. Indices
 * inside Sequence return its entries in order. Later indices draw a weighted random id through
 * CreateSinglePop, which checks each candidate's ColorType in the PopSquareTemplate table.
 */
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

namespace PopGame
{
    /// <summary>
    /// 棋子生成器：先按固定顺序给出棋子，之后按权重随机
    /// </summary>
    public class PopGameSetTemplate : FrameWork.ITemplate
    {
        public int ID { get; private set; }

        /// <summary>
        /// 按顺序生成的棋子id（引导关用）
        /// </summary>
        public List<int> Sequence { get; private set; }

        /// <summary>
        /// 随机生成的棋子id和权重
        /// </summary>
        public Dictionary<int, int> Pops { get; private set; }

        public void Analysic(int id, JsonObject js)
        {
            ID = id;
            Sequence = new List<int>();
            foreach (object popId in Utils.GetArray(js, "sequence"))
            {
                Sequence.Add(Utils.TryParseInt(popId));
            }
            Pops = new Dictionary<int, int>();
            // Both keys and weights are parsed to int; a key that repeats after parsing keeps the
            // last weight.
            Utils.GetJson(js, "pops").ForEach((k, v) => { Pops[k.TryParseInt()] = v.TryParseInt(); });
        }

        /// <summary>
        /// 第index个生成的棋子
        /// </summary>
        /// <param name="index">生成序号</param>
        /// <param name="colorGroup">本关的颜色数</param>
        public int this[int index, int colorGroup]
        {
            get
            {
                // Example: with a Sequence of length 3, indices 0 to 2 return its entries and
                // index 3 onward is random.
                return index < Sequence.Count ? Sequence[index] : CreateSinglePop(colorGroup);
            }
        }

        /// <summary>
        /// 按权重随机一个棋子，有颜色的棋子只取前colorGroup种颜色
        /// </summary>
        public int CreateSinglePop(int colorGroup)
        {
            var candidates = new List<int>();
            int total = 0;
            foreach (var pop in Pops)
            {
                // Ids whose ColorType is colorGroup or greater are left out of both the candidate
                // list and the total.
                if (FrameWork.TemplateMgr<PopSquareTemplateMgr, PopSquareTemplate>.Dic[pop.Key].ColorType >= colorGroup) continue;
                candidates.Add(pop.Key);
                total += pop.Value;
            }
            // Unity's int Random.Range excludes the upper bound, so r lies in 0..total−1. Example:
            // weights 3 and 1 give a total of 4. An r of 0 to 2 picks the first id. An r of 3
            // passes the first id (3 − 3 = 0) and picks the second.
            int r = Random.Range(0, total);
            foreach (int popId in candidates)
            {
                if (r < Pops[popId]) return popId;
                r -= Pops[popId];
            }
            // Reached when nothing can be picked, such as when there are no candidates or all
            // weights are zero.
            return PopGameMgr.ENMPTYPOPSINGLE;
        }
    }

    public class PopGameSetTemplateMgr : FrameWork.TemplateMgr<PopGameSetTemplateMgr, PopGameSetTemplate>
    {
        public PopGameSetTemplateMgr()
        {
            Load("PopGameSet");
        }
    }
}
