/*
 * Represents one board piece: a pooled object spawned by Create, configured by SetSinglePop and
 * then re-typed in place through SetData when it dies, becomes a bomb or earns a step reward.
 * Other code queues board cells with AddDropLine or AddSwapLine, and Move animates along them.
 * Touch events forward the piece to PopGameMain's check stack. The visual states all write
 * transform.localScale, so ShowIdle, the tip pulse and the scale pulse each reset or overwrite it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FrameWork;
using UnityEngine;

namespace PopGame
{
    /// <summary>
    /// 单个棋子
    /// </summary>
    public class SinglePop : MonoBehaviour
    {
        /// <summary>
        /// 剩余步数奖励时棋子变成的炸弹的生成器
        /// </summary>
        const int VICTORYSET = 11;

        /// <summary>
        /// Shared by every piece and filled on the first Create call.
        /// </summary>
        static Transform mPrefab;

        /// <summary>
        /// 棋子数据
        /// </summary>
        public PopSquareTemplate data;
        /// <summary>
        /// 棋子id
        /// </summary>
        public int id;
        /// <summary>
        /// 棋盘位置
        /// </summary>
        public Pos position;
        /// <summary>
        /// 接收上方棋子的位置
        /// </summary>
        public Pos catchPosition;
        /// <summary>
        /// 下落经过的位置
        /// </summary>
        public List<Pos> dropPositon = new List<Pos>();
        /// <summary>
        /// 消除得分
        /// </summary>
        public int score;

        UISprite mIcon;

        /// <summary>
        /// Resolved through the PopGameMgr singleton on each access rather than cached.
        /// </summary>
        PopGameMain Main
        {
            get
            {
                return Singleton<PopGameMgr>.Instance().main;
            }
        }

        /// <summary>
        /// 从对象池生成一个棋子
        /// </summary>
        public static SinglePop Create
        {
            get
            {
                if (mPrefab == null)
                {
                    mPrefab = MonoSingleton<UIMgr>.Instance().GetPrefab(EN_UI_TYPE.UISINGLEPOP).transform;
                }
                Transform pop = PoolManager.Pools["PopPool"].Spawn(mPrefab);
                // Spawned pieces are moved under the PopGameMain view's PopPool child, so the
                // local positions set later are in that node's space.
                pop.parent = Singleton<PopGameMgr>.Instance().main.transform.Find("PopPool");
                return pop.GetComponent<SinglePop>();
            }
        }

        /// <summary>
        /// 棋盘位置转本地坐标
        /// </summary>
        public static Vector3 PositionToRealPositon(Pos pos)
        {
            // Column LINENUM / 2 (integer division) maps to x = 0, and each cell away moves by
            // PICRANGE. Rows map to y the same way.
            return new Vector3((pos.x - PopGameMgr.LINENUM / 2) * PopGameMgr.PICRANGE, (pos.y - PopGameMgr.LINENUM / 2) * PopGameMgr.PICRANGE, 0);
        }

        /// <summary>
        /// 本地坐标转棋盘位置
        /// </summary>
        public static Pos RealPositon2Position(Vector3 realPos)
        {
            // The inverse of PositionToRealPositon. Rounding to the nearest cell means any point
            // within half a cell snaps to that cell, and converting a Pos forth and back returns
            // it unchanged.
            return new Pos(Mathf.RoundToInt(realPos.x / PopGameMgr.PICRANGE) + PopGameMgr.LINENUM / 2, Mathf.RoundToInt(realPos.y / PopGameMgr.PICRANGE) + PopGameMgr.LINENUM / 2);
        }

        void Awake()
        {
            mIcon = GetComponent<UISprite>();
        }

        /// <summary>
        /// 设置棋子
        /// </summary>
        /// <param name="popId">棋子id</param>
        /// <param name="pos">位置</param>
        /// <param name="isInit">是否是开局生成（同时设置棋盘背景）</param>
        public SinglePop SetSinglePop(int popId, Pos pos, bool isInit)
        {
            gameObject.SetActive(true);
            SetData(popId);
            position = pos;
            catchPosition = pos;
            // Pooled objects keep old fields, so the drop path, score and catch position are reset
            // on every reuse.
            dropPositon.Clear();
            score = 0;
            transform.localPosition = PositionToRealPositon(pos);
            if (isInit)
            {
                // Only at level setup is the background cell under the piece set, and it is shown
                // only if the piece is not IsEverBlock.
                Main.SetSinglePoolBgActive(pos, !data.IsEverBlock);
            }
            return this;
        }

        void SetData(int popId)
        {
            id = popId;
            data = TemplateMgr<PopSquareTemplateMgr, PopSquareTemplate>.Dic[popId];
            // Every change of type, whether from setup, death or bomb conversion, also resets the
            // sprite, the scale and the tip pulse.
            ShowIdle();
        }

        #region 下落
        public void AddDropLine(int x, int y)
        {
            // Appends a waypoint; Move visits the waypoints in the order they were added.
            dropPositon.Add(new Pos(x, y));
        }

        public void AddDropLine(Pos pos)
        {
            dropPositon.Add(pos);
        }

        /// <summary>
        /// 重排时直接移动到目标位置
        /// </summary>
        public void AddSwapLine(Pos pos)
        {
            // Clearing first discards any pending drop steps, so Move goes there in one step.
            dropPositon.Clear();
            dropPositon.Add(pos);
        }

        /// <summary>
        /// 沿下落路线移动，每格用时time
        /// </summary>
        public void Move(float time, Action onEnd = null)
        {
            // Unity does not start a coroutine on an inactive GameObject, so the piece must be
            // active, as SetSinglePop leaves it.
            StartCoroutine(IMove(time, onEnd));
        }

        IEnumerator IMove(float time, Action onEnd)
        {
            // The path is copied and cleared before moving. Waypoints added during the animation
            // then wait for the next Move instead of changing this loop.
            var line = new List<Pos>(dropPositon);
            dropPositon.Clear();
            foreach (var pos in line)
            {
                var from = transform.localPosition;
                var to = PositionToRealPositon(pos);
                // Each waypoint takes time seconds whatever its distance, so three waypoints at
                // 0.1 take about 0.3 s. With a time of 0 the loop is skipped and the piece jumps.
                for (float t = 0; t < time; t += Time.deltaTime)
                {
                    transform.localPosition = from + (to - from) * (t / time);
                    yield return null;
                }
                // The last frame stops short of t = time, so the piece is snapped exactly onto the
                // cell.
                transform.localPosition = to;
            }
            // With an empty path no frame is yielded, so onEnd runs at once inside Move.
            if (onEnd != null)
            {
                onEnd();
            }
        }
        #endregion

        #region 消除
        /// <summary>
        /// 消除：变成ChangeWhenDie的棋子或空棋子；带炸弹列表时引爆这些炸弹
        /// </summary>
        public void Destory(List<SinglePop> bombList = null)
        {
            if (bombList != null)
            {
                // With a bomb list, the spread is handed to Main with this piece's BombRange and
                // BombType, followed by DestoryAllCheckStatck(true). This call then ends without
                // sound, effect or type change.
                Main.GetBombSinglePop(this, data.BombRange, (EN_POPDESTORY_TYPE)data.BombType, bombList);
                Main.DestoryAllCheckStatck(true);
                return;
            }
            if (data.DieMusic != EN_MUSIC_TYPE.MUSIC_NONE)
            {
                MusicMngr.Instance().PlayUISound(data.DieMusic);
            }
            // DieEffect is a name string. Only names defined in EN_SINGLEPOPPARTICTYPE
            // (case-sensitive) play a particle, so an empty or unknown value plays none.
            if (Enum.IsDefined(typeof(EN_SINGLEPOPPARTICTYPE), data.DieEffect))
            {
                PlayPartic((EN_SINGLEPOPPARTICTYPE)Enum.Parse(typeof(EN_SINGLEPOPPARTICTYPE), data.DieEffect));
            }
            // The piece is not despawned. It becomes ChangeWhenDie when that id exists in the
            // piece table, and otherwise the empty piece.
            SetData(TemplateMgr<PopSquareTemplateMgr, PopSquareTemplate>.Dic.CheckID(data.ChangeWhenDie) ? data.ChangeWhenDie : PopGameMgr.ENMPTYPOPSINGLE);
        }

        /// <summary>
        /// 炸弹爆炸特效
        /// </summary>
        public void PopDie(EN_POPDESTORY_TYPE type)
        {
            // Single-line types get the LINE_3 effect and combined lines get LINE_4. Area and
            // distance types pick by BombRange, and any type not listed plays nothing.
            switch (type)
            {
                case EN_POPDESTORY_TYPE.HOR:
                case EN_POPDESTORY_TYPE.VER:
                case EN_POPDESTORY_TYPE.SLA:
                case EN_POPDESTORY_TYPE.BSL:
                    PlayPartic(EN_SINGLEPOPPARTICTYPE.LINE_3);
                    break;
                case EN_POPDESTORY_TYPE.HandV:
                case EN_POPDESTORY_TYPE.SandB:
                case EN_POPDESTORY_TYPE.HandVandSadnV:
                    PlayPartic(EN_SINGLEPOPPARTICTYPE.LINE_4);
                    break;
                case EN_POPDESTORY_TYPE.AREA:
                case EN_POPDESTORY_TYPE.Distance:
                case EN_POPDESTORY_TYPE.SpecialDistance:
                    PlayPartic(data.BombRange > 1 ? EN_SINGLEPOPPARTICTYPE.BAOZHA_4 : EN_SINGLEPOPPARTICTYPE.BAOZHA_3);
                    break;
                case EN_POPDESTORY_TYPE.SAMECOLOR:
                    PlayPartic(EN_SINGLEPOPPARTICTYPE.AREABOOM);
                    break;
            }
        }

        void PlayPartic(EN_SINGLEPOPPARTICTYPE type)
        {
            var particle = PoolManager.Pools["PopPool"].Spawn(PopGameMain.PopParDic[type]).GetComponent<ParticleLayer>();
            // The effect comes from the same pool and is placed at the piece's world position, not
            // its local one.
            particle.transform.position = transform.position;
            particle.OnSpawn("PopPool", 1f);
        }

        /// <summary>
        /// 一次消除totalNum个棋子，最后一个棋子变成炸弹
        /// </summary>
        public void SpecialChange(int totalNum)
        {
            // Looks up the PopGameDestory row whose id equals totalNum, so clearing 6 pieces uses
            // row 6's BombId.
            SetData(TemplateMgr<PopGameDestoryTemplateMgr, PopGameDestoryTemplate>.Dic[totalNum].BombId);
            RunScale();
        }

        /// <summary>
        /// 剩余步数奖励：棋子变成炸弹
        /// </summary>
        public void PopVictoryTime(int leftStep)
        {
            // leftStep serves as the generator index with colorGroup 0. The first Sequence.Count
            // indices give fixed ids, and later ones fall to CreateSinglePop.
            SetData(TemplateMgr<PopGameSetTemplateMgr, PopGameSetTemplate>.Dic[VICTORYSET][leftStep, 0]);
            RunScale();
        }
        #endregion

        #region 表现
        public void ShowIdle()
        {
            // Stopping by name only affects coroutines started by name, which is how ShowTips
            // starts ITips.
            StopCoroutine("ITips");
            transform.localScale = Vector3.one;
            mIcon.spriteName = data.BasePic;
        }

        public void ShowSelectedEffect()
        {
            // Falls back to BasePic when no PickPic is set.
            mIcon.spriteName = string.IsNullOrEmpty(data.PickPic) ? data.BasePic : data.PickPic;
            transform.localScale = Vector3.one * 1.1f;
        }

        public void ShowUnSelectedEffect()
        {
            ShowIdle();
        }

        /// <summary>
        /// 提示可连的棋子：一直跳动到ShowIdle
        /// </summary>
        public void ShowTips()
        {
            // Stopping first keeps a single ITips running when tips are shown twice.
            StopCoroutine("ITips");
            StartCoroutine("ITips");
        }

        IEnumerator ITips()
        {
            for (float t = 0; ; t += Time.deltaTime)
            {
                // |sin(2πt)| repeats every 0.5 s, so the scale swings between 1 and 1.15 and peaks
                // at t = 0.25 s. The loop never ends on its own.
                transform.localScale = Vector3.one * (1 + 0.15f * Mathf.Abs(Mathf.Sin(t * 2 * Mathf.PI)));
                yield return null;
            }
        }

        /// <summary>
        /// 胜利时放大一下
        /// </summary>
        public void RunScale()
        {
            // Started from an IEnumerator, so ShowIdle's StopCoroutine("ITips") does not stop it.
            StartCoroutine(IScale(1.3f, 0.3f));
        }

        IEnumerator IScale(float scale, float time)
        {
            for (float t = 0; t < time; t += Time.deltaTime)
            {
                // sin(t/time·π) rises from 0 to 1 and back. With 1.3 and 0.3 the scale peaks at
                // 1.3 after 0.15 s and returns toward 1.
                transform.localScale = Vector3.one * (1 + (scale - 1) * Mathf.Sin(t / time * Mathf.PI));
                yield return null;
            }
            transform.localScale = Vector3.one;
        }
        #endregion

        #region 触摸
        void OnPress(bool isPressed)
        {
            if (isPressed)
            {
                // Pressing starts a new touch before the pressed piece is pushed, and releasing
                // ends it. Whether a piece joins the chain is decided by Main.
                Main.StartTouch();
                Main.PushIntoCheckStack(this);
            }
            else
            {
                Main.EndTouch();
            }
        }

        void OnDragOver(GameObject go)
        {
            // Dragging onto another piece pushes it too, which is how the chain grows.
            Main.PushIntoCheckStack(this);
        }
        #endregion
    }
}
