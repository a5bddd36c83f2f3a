/*
 * A data row describing one square type on the pop-game board, together with the manager that
 * loads the "PopSquare" table. Every property has a private setter, and Analysic is the only
 * method shown that assigns them. Analysic copies the values from a JsonObject and falls back to a
 * default for each key that is missing. It then derives IsNull from the id and IsEverBlock from
 * the flags.
 */
using SimpleJson;
using UnityEngine;

namespace PopGame
{
    public class PopSquareTemplate : FrameWork.ITemplate
    {
        public int ID { get; private set; } //小方块id
        /// <summary>
        /// 消除方块音效
        /// </summary>
        public EN_MUSIC_TYPE DieMusic { get; private set; }
        /// <summary>
        /// 放置小方块的图片
        /// </summary>
        public string BasePic { get; private set; }

        /// <summary>
        /// 当遇到不可点击锁的时候图片还会发生变化
        /// </summary>
        public string AnotherPic { get; private set; }

        /// <summary>
        /// 当拖拽的时候的显示的图片
        /// </summary>
        public string PickPic { get; private set; }

        /// <summary>
        /// 默认为直接销毁自身，如果能被碰，是否没有被碰过就会销毁自身（blockID = 100001 时忽略此字段）
        /// </summary>
        public bool CanTouch { get; private set; }
        /// <summary>
        /// 能被碰播放的特效
        /// </summary>
        public string TouchEffect { get; private set; }

        /// <summary>
        /// 左键点击时用是否消除（blockID = 100001 时忽略此字段）
        /// </summary>
        public bool CanClick { get; private set; }

        /// <summary>
        /// 为下落功能添加
        /// </summary>
        public bool CanDropDownTrigger { get; private set; }

        /// <summary>
        /// 被炸弹炸后是否会消失，正常情况下不可消除的东西被炸弹炸后也会消除
        /// </summary>
        public bool CanTriggerByBoob { get; private set; }

        /// <summary>
        /// 是否挡光线阻挡滑动等，例：废物桶，神庙（blockID = 100001 时忽略此字段）
        /// </summary>
        public bool CanBlock { get; private set; }

        /// <summary>
        /// 是否主动响应光子过后的反馈  （blockId=100001 时忽略此字段）
        /// </summary>
        public bool CanTrigger { get; private set; }

        /// <summary>
        /// 0-6 七彩石 当CanBlock为false 或者 CanTrigger为false 的时候忽略此字段（空方块除外）
        /// </summary>
        public int ColorType { get; private set; }

        /// <summary>
        /// 当本方块在CanBlock为 ture  CanTrigger 也为true 并且当光子引爆的时候自身消除变换为什么（-1的时候切身消除）
        /// </summary>
        public int ChangeWhenDie { get; private set; }

        /// <summary>
        /// 当消除时的特效
        /// </summary>
        public string DieEffect { get; private set; }

        /// <summary>
        /// 小方块本身的炸弹属性 -1表示没有炸弹属性
        /// </summary>
        public int BombType { get; private set; }

        /// <summary>
        /// 炸弹的影响范围
        /// </summary>
        public int BombRange { get; private set; }

        /// <summary>
        /// 方块被击碎的时候掉落的道具
        /// </summary>
        public Item DropItem { get; private set; }

        /// <summary>
        /// 触发时 自身加消除加NNNN
        /// </summary>
        public int AddStep { get; private set; }

        /// <summary>
        /// 消除加几次时间
        /// </summary>
        public int AddTimes { get; private set; }


        /// <summary>
        /// 是否为空方块
        /// </summary>
        public bool IsNull { get; private set; }

        //基础分
        public int BaseScore { get; private set; }

        /// <summary>
        /// True for a square that blocks but can never be triggered, clicked or touched, and the
        /// empty square is never an ever-block. For example, a row with only canBlock true gives
        /// true, and adding canClick true makes it false.
        /// </summary>
        public bool IsEverBlock { get; private set; }

        public void Analysic(int id, JsonObject js)
        {
            ID = id;
            PickPic = Utils.GetString(js, "pickPic", string.Empty);
            BasePic = Utils.GetString(js, "basePic", string.Empty);
            AnotherPic = Utils.GetString(js, "anotherPic", string.Empty);
            // Emptiness is decided by the id alone, 100001, and no JSON field is read for it.
            IsNull = id == 100001;
            // Missing flags default to false, and missing strings default to empty.
            CanTouch = Utils.GetBool(js, "canTouch", false);
			TouchEffect = Utils.GetString(js, "touchEffect", string.Empty);
            CanClick = Utils.GetBool(js, "canClick", false);
            // The JSON key is "canTriggerByBomb", although the property is named CanTriggerByBoob.
            CanTriggerByBoob = Utils.GetBool(js, "canTriggerByBomb", false);
            CanDropDownTrigger = Utils.GetBool(js, "canDropDownTrigger", false);
            CanBlock = Utils.GetBool(js, "canBlock", false);
            CanTrigger = Utils.GetBool(js, "canTrigger", false);
            // ColorType, BombType, BombRange, AddStep and AddTimes default to -1 when absent,
            // while ChangeWhenDie defaults to 1 and BaseScore defaults to 0.
            ColorType = Utils.GetInt(js, "colorType", -1);
            ChangeWhenDie = Utils.GetInt(js, "changeWhenDie", 1);
            // The dieMusic name is turned into an EN_MUSIC_TYPE by Utils.ParseMusicEnum, and an
            // absent key passes an empty string.
            DieMusic = Utils.ParseMusicEnum(Utils.GetString(js, "dieMusic", string.Empty));
            DieEffect = Utils.GetString(js, "dieEffect", string.Empty);
            BombType = Utils.GetInt(js, "bombType", -1);
            BombRange = Utils.GetInt(js, "bombRange", -1);
            // A drop item exists only when the key is present, and it always has a count of 1.
            // Without the key DropItem is null, so readers must check for null.
            DropItem = js.ContainsKey("dropItem") ? new Item(Utils.TryParseInt(js["dropItem"]), 1) : null;
            AddStep = Utils.GetInt(js, "addStep", -1);
            AddTimes = Utils.GetInt(js, "addTimes", -1);
            BaseScore = Utils.GetInt(js, "baseScore", 0);

            // This must stay after the assignments above because it reads IsNull, CanBlock,
            // CanTrigger, CanClick and CanTouch.
            IsEverBlock = !IsNull && CanBlock && !CanTrigger && !CanClick && !CanTouch;
        }
    }

    public class PopSquareTemplateMgr : FrameWork.TemplateMgr<PopSquareTemplateMgr, PopSquareTemplate>
    {
        public PopSquareTemplateMgr()
        {
            Load("PopSquare");
        }
    }
}
