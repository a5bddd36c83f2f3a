/*
 * Maps each chain length or chain position to its rewards. Analysic fills one row from JSON, and
 * PopGameDestoryTemplateMgr loads the whole "PopGameDestory" table when it is constructed.
 * SinglePop.SpecialChange reads a row by the total number of pieces cleared and turns the last
 * piece into that row's BombId.
 */
using SimpleJson;

namespace PopGame
{
    /// <summary>
    /// 连线消除表：id 为连线中的第几个棋子（1-49）
    /// </summary>
    public class PopGameDestoryTemplate : FrameWork.ITemplate
    {
        public int ID { get; private set; }

        /// <summary>
        /// 连到第ID个棋子时这个棋子的加分
        /// </summary>
        public int Score { get; private set; }

        /// <summary>
        /// 连到第ID个棋子时的音效
        /// </summary>
        public EN_MUSIC_TYPE TouchMusic { get; private set; }

        /// <summary>
        /// 一次消除ID个棋子时，最后一个棋子变成的炸弹（0为不生成）
        /// </summary>
        public int BombId { get; private set; }

        /// <summary>
        /// A missing or zero bombId gives BombId 0, so HasBomb is false; negative values also count
        /// as no bomb.
        /// </summary>
        public bool HasBomb { get { return BombId > 0; } }

        /// <summary>
        /// 一次消除ID个棋子时的祝贺字图片
        /// </summary>
        public string CongratWords { get; private set; }

        public EN_MUSIC_TYPE CongrateMusic { get; private set; }

        public void Analysic(int id, JsonObject js)
        {
            ID = id;
            // Each field falls back to its default when the key is absent: 0 for numbers and an
            // empty string for texts. A missing sound therefore passes an empty string to
            // ParseMusicEnum.
            Score = Utils.GetInt(js, "score", 0);
            TouchMusic = Utils.ParseMusicEnum(Utils.GetString(js, "touchMusic", string.Empty));
            BombId = Utils.GetInt(js, "bombId", 0);
            CongratWords = Utils.GetString(js, "congratWords", string.Empty);
            CongrateMusic = Utils.ParseMusicEnum(Utils.GetString(js, "congrateMusic", string.Empty));
        }
    }

    public class PopGameDestoryTemplateMgr : FrameWork.TemplateMgr<PopGameDestoryTemplateMgr, PopGameDestoryTemplate>
    {
        public PopGameDestoryTemplateMgr()
        {
            Load("PopGameDestory");
        }
    }
}
