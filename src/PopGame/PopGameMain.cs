/*
 * Runs one 7×7 board of a connect-and-clear puzzle: the player drags through adjacent same-colour
 * pieces, and releasing a chain of three or more spends a step, scores the pieces, clears
 * triggerable orthogonal neighbours and refills the board. Input arrives as StartTouch, repeated
 * PushIntoCheckStack calls, then EndTouch, and the status field gates each stage (WAITING,
 * TOUCHING, DESTORYING, MOVING, GAMEEND). After a clear, RefreshMap plans the drops, StartMove
 * animates them, and IMove re-reads the board from the scene, checks items and goals, then ends
 * the level, runs the bonus sequence or reshuffles. EnterLevel must run first, since it loads the
 * level data and builds the map.
 */
using FrameWork;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Utils;

namespace PopGame
{
    /// <summary>
    /// Board positions are used as PopMap[x, y]. Pieces fall toward smaller y, and new pieces enter
    /// from y = 7 and above.
    /// </summary>
    public class PopGameMain : MonoBehaviour
    {
        /// <summary>
        /// 棋盘行数
        /// </summary>
        const int Height = 7;
        /// <summary>
        /// 棋盘列数
        /// </summary>
        const int Width = 7;
        /// <summary>
        /// DragonBones单例池
        /// </summary>
        public static Dictionary<string, DragonBones.UnityArmatureComponent> PopDicUAC = new Dictionary<string, DragonBones.UnityArmatureComponent>();
        /// <summary>
        /// 特效池
        /// </summary>
        public static Dictionary<EN_SINGLEPOPPARTICTYPE, Transform> PopParDic = new Dictionary<EN_SINGLEPOPPARTICTYPE, Transform>();

        #region 游戏状态
        /// <summary>
        /// 玩法状态
        /// </summary>
        public EN_POP_GAME_STUTAS status;
        /// <summary>
        /// 单局状态
        /// </summary>
        public EN_POP_GAME_STUTAS singleGameStatus;
        /// <summary>
        /// 当前关数据
        /// </summary>
        PopGameDataTemplate data;
        /// <summary>
        /// 统计进度界面
        /// </summary>
        public DragonBones.UnityArmatureComponent RightUAC;
        /// <summary>
        /// 统计限制界面
        /// </summary>
        public DragonBones.UnityArmatureComponent LeftUAC;
        /// <summary>
        /// 螃蟹
        /// </summary>
        public DragonBones.UnityArmatureComponent CrabUAC;
        /// <summary>
        /// 彩色过关
        /// </summary>
        ParticleLayer mZIMU2;
        /// <summary>
        /// C位过关
        /// </summary>
        ParticleLayer mZIMU3;
        /// <summary>
        /// 引导1
        /// </summary>
        Transform mGuide1;
        /// <summary>
        /// 引导2
        /// </summary>
        Transform mGuide2;
        /// <summary>
        /// 引导1动画
        /// </summary>
        TweenPosition mTP1;
        /// <summary>
        /// 引导2动画
        /// </summary>
        TweenPosition mTP2;
        /// <summary>
        /// 池子
        /// </summary>
        GameObject mParticPool;
        /// <summary>
        /// 胜利界面粒子特效
        /// </summary>
        Transform mWinStar;

        /// <summary>
        /// 棋子池
        /// </summary>
        GameObject mGo;
        /// <summary>
        /// 连线界面
        /// </summary>
        PopGameLine mLines;
        /// <summary>
        /// 背景地图
        /// </summary>
        GameObject mPopBg;
        /// <summary>
        /// 游戏上面板
        /// </summary>
        UISameTop mSameTop;
        #endregion
        #region 粒子相关
        /// <summary>
        /// 过程加分粒子
        /// </summary>
        public GameObject mStepPartic;

        /// <summary>
        /// 过程加分后粒子
        /// </summary>
        public GameObject mStepOverPartic;

        /// <summary>
        /// 过程加分粒子对象池
        /// </summary>
        private SimplePool<ParticleLayer> StepParticPool;
        /// <summary>
        /// 过程加分后粒子对象池
        /// </summary>
        private SimplePool<ParticleLayer> StepOverParticPool;
        #endregion
        #region 棋子数据
        /// <summary>
        /// 棋子点击链表
        /// </summary>
        List<SinglePop> checkList = new List<SinglePop>();
        /// <summary>
        /// 棋子触发链表
        /// </summary>
        List<SinglePop> triggerList = new List<SinglePop>();
        /// <summary>
        /// 棋子地图
        /// </summary>
        SinglePop[,] PopMap = new SinglePop[Height, Width];
        /// <summary>
        /// 棋子检索地图
        /// </summary>
        SinglePop[,] CheckPopMap = new SinglePop[Height, Width];
        /// <summary>
        /// 生成棋子前检查用的列表
        /// </summary>
        int[] DropCheckMap = new int[Width];
        /// <summary>
        /// 地图列表
        /// </summary>
        Transform[,] BgList = new Transform[Height, Width];
        /// <summary>
        /// C位过关
        /// </summary>
        UISprite mCratSprite;
        /// <summary>
        /// C位过关动画效果
        /// </summary>
        TweenScale mCrateTs;
        /// <summary>
        /// 棋子连线经典类型
        /// </summary>
        Dictionary<EN_LINE_TYPE, SingleLine[,]> LINEMAP = new Dictionary<EN_LINE_TYPE, SingleLine[,]>
        {
            {EN_LINE_TYPE.HORIZONTAL,new SingleLine[Height-1,Width]},
            {EN_LINE_TYPE.VERTICAL,new SingleLine[Height,Width-1]}
        };
        #endregion
        /// <summary>
        /// 当前积分
        /// </summary>
        int mScore;
        /// <summary>
        /// 当前积分
        /// </summary>
        public int CurScore
        {
            // Plain read of the backing field; only the setter has side effects.
            get
            {
                return mScore;
            }
            set
            {
                // Every assignment, including `+=` in CalculateScoreAndGoals, also pushes the new
                // total to the top panel.
                mScore = value;
                mSameTop.SetScore(mScore);
            }
        }
        /// <summary>
        /// 剩余步数
        /// </summary>
        int mLeftStep;
        /// <summary>
        /// 剩余步数
        /// </summary>
        public int LeftStep
        {
            // Plain read of the remaining step count.
            get
            {
                return mLeftStep;
            }
            set
            {
                mLeftStep = value;
                // The warning fires only when the count lands exactly on 6, so it shows once as
                // steps count down one at a time. It is skipped after GAMEEND, because the bonus
                // sequence also decrements LeftStep.
                if (mLeftStep == 6 && status != EN_POP_GAME_STUTAS.GAMEEND)
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_POP_6LEFT");
                    MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_LEFT5BUTIXING);
                }
                // The top panel is refreshed on every assignment, including the reset in
                // CreateMap.
                mSameTop.SetStep(mLeftStep);
            }
        }
        /// <summary>
        /// 当前位置上的POP的数据
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        SinglePop this[Pos p]
        {
            // Read-only lookup by a board position. CheckToSwap uses it to follow catch-position
            // chains.
            get
            {
                return PopMap[p.x, p.y];
            }
        }
        /// <summary>
        /// 当前地图是否有解
        /// </summary>
        bool HasAnswer
        {
            // Scans every cell and returns true on the first playable spot, so the worst case is a
            // full 49-cell scan.
            get
            {
                for (int i = 0; i < 7; i++)
                {
                    for (int j = 0; j < 7; j++)
                    {
                        var sp = PopMap[i, j];
                        // Empty cells can never start or join a chain.
                        if (sp.data.IsNull) continue;
                        // A piece that can be clicked on its own counts as a move regardless of
                        // its neighbours.
                        if (sp.data.CanClick) return true;
                        if (sp.data.CanTouch)
                        {
                            var nears = GetNearestSinglePop(sp);
                            // At least two neighbours are needed, because a valid chain is three
                            // pieces: this one plus two same-colour touchable pieces among its
                            // eight surrounding cells.
                            if (nears.Count > 1)
                            {
                                var hasNear = 0;
                                for (int z = 0; z < nears.Count; z++)
                                {
                                    if (nears[z].data.CanTouch && nears[z].data.ColorType == sp.data.ColorType) hasNear++;
                                }
                                // Example: a red piece with red pieces to its left and diagonally
                                // above forms a three-piece chain centred on it, so the board is
                                // solvable.
                                if (hasNear >= 2) { return true; }
                            }
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// 获取可以棋子中的一个随机棋子
        /// </summary>
        SinglePop GetRandomPop
        {
            // Picks uniformly among non-empty touchable pieces. The end-of-level bonus uses it to
            // choose pieces to upgrade.
            get
            {
                var list = FindSuchSinglePop(p =>
                {
                    return !p.data.IsNull && p.data.CanTouch;
                });
                // Random.Range with int arguments excludes the upper bound, so any index in the
                // list can be picked.
                return list[UnityEngine.Random.Range(0, list.Count)];
            }
        }
        #region 组件|数据初始化
        /// <summary>
        /// Caches child objects by fixed hierarchy paths, builds the particle pools and effect
        /// prefabs, and registers animation-complete handlers. The scene must contain every named
        /// child.
        /// </summary>
        private void Awake()
        {
            mGuide1 = transform.Find("Guide1");
            mGuide2 = transform.Find("Guide2");
            mTP1 = transform.Find("Guide1/Finger").GetComponent<TweenPosition>();
            // Each guide hides itself when its finger tween finishes, so a replay shows the hint
            // once.
            mTP1.SetOnFinished(() => { mGuide1.SetActive(false); });
            mTP2 = transform.Find("Guide2/Finger").GetComponent<TweenPosition>();
            mTP2.SetOnFinished(() =>
            {
                mGuide2.SetActive(false);
            });

            // The congratulation sprite and its scale tween share one object, and the tween hides
            // it when the tween ends.
            mCratSprite = transform.Find("CgratSpeite").GetComponent<UISprite>();
            mCrateTs = transform.Find("CgratSpeite").GetComponent<TweenScale>();
            mCrateTs.SetOnFinished(() =>
            {
                mCrateTs.SetActive(false);
            });
            mSameTop = transform.Find("UISameTop").GetComponent<UISameTop>();
            // The line overlay is a separate UI created through UIMgr rather than a child of this
            // board.
            mLines = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.POPGAMELINE).GetComponent<PopGameLine>();
            mPopBg = transform.Find("PopBG").gameObject;
            mParticPool = transform.Find("ParticPool").gameObject;
            mGo = transform.Find("GO").gameObject;

            mZIMU2 = transform.Find("ParticPool/VFX_JJBY_ZIMU2").GetComponent<ParticleLayer>();
            mZIMU3 = transform.Find("ParticPool/VFX_JJBY_ZIMU3").GetComponent<ParticleLayer>();
            StepParticPool = new SimplePool<ParticleLayer>(mStepPartic.transform);
            StepOverParticPool = new SimplePool<ParticleLayer>(mStepOverPartic.transform);
            // Background tiles are read in child order as i * Width + j, so PopBG's children must
            // be laid out in that order.
            for (int i = 0; i < Height; i++)
            {
                for (int j = 0; j < Width; j++)
                {
                    BgList[i, j] = mPopBg.transform.GetChild(i * Width + j);
                }
            }
            // PopParDic is static, so every instance of this component shares these effect
            // prefabs, and each Awake overwrites them.
            PopParDic[EN_SINGLEPOPPARTICTYPE.MISS] = ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.VFX_JJBY_MISS);
            PopParDic[EN_SINGLEPOPPARTICTYPE.HAIZAO] = ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.VFX_JJBY_HAIZAO);
            PopParDic[EN_SINGLEPOPPARTICTYPE.LINE_4] = ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.VFX_JJBY_LINE_4);
            PopParDic[EN_SINGLEPOPPARTICTYPE.BAOZHA_4] = ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.VFX_JJBY_BAOZHA_4);
            PopParDic[EN_SINGLEPOPPARTICTYPE.BAOZHA_3] = ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.VFX_JJBY_BAOZHA_3);
            PopParDic[EN_SINGLEPOPPARTICTYPE.LINE_3] = ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.VFX_JJBY_LINE_3);
            PopParDic[EN_SINGLEPOPPARTICTYPE.AREABOOM] = ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.VFX_AREABOOM);
            mWinStar = ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.VFX_STAR_03);

            // Each armature's "complete" event drives the next animation in its sequence; see
            // ShowRightInfo, ShowLeftInfo and CeleBrate.
            RightUAC.AddEventListener("complete", ShowRightInfo);
            LeftUAC.AddEventListener("complete", ShowLeftInfo);
            CrabUAC.AddEventListener("complete", CeleBrate);
            // On logout every pooled board object is returned to PopPool.
            Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(() =>
            {
                PoolManager.Pools["PopPool"].DespawnAll();
            });

            // Every child of GO whose name contains "icon_" is registered by name in the static
            // armature dictionary, and a later instance with the same names replaces earlier
            // entries.
            for (int i = 0; i < mGo.transform.childCount; i++)
            {
                if (mGo.transform.GetChild(i).name.Contains("icon_"))
                {
                    PopDicUAC[mGo.transform.GetChild(i).name] = mGo.transform.GetChild(i).GetComponent<DragonBones.UnityArmatureComponent>();
                }
            }
        }

        /// <summary>
        /// 标准版进入关卡
        /// </summary>
        /// <param name="level"></param>
        /// <param name="js"></param>
        public void EnterLevel(int level, SimpleJson.JsonObject js)
        {
            // Order matters here. Pools are cleared before the template is read, and status is set
            // to WAITING before CreateMap, because a reshuffle inside CreateMap starts coroutines
            // that read status.
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_READY_GO);
            Singleton<PopGameMgr>.Instance().IsChangingColor = false;
            // Both a pool-wide despawn and ResetDespawn run, so pieces the pool no longer tracks
            // are also deactivated.
            PoolManager.Pools["PopPool"].DespawnAll();
            ResetDespawn();
            data = TemplateMgr<PopGameDataTemplateMgr, PopGameDataTemplate>.Dic[level];
            // The goal is published before the server JSON is merged into the template.
            Singleton<PopGameMgr>.Instance().PopGameGoal = data.Goal.SinglePopGoal;
            data.AddInfoToTemplate(js);
            CurScore = 0;
            // CreatorIndex is the running index into the level's spawn sequence, so each level
            // starts its refill pieces from the beginning.
            CreatorIndex = 0;
            showEndCele = false;
            status = EN_POP_GAME_STUTAS.WAITING;
            singleGameStatus = EN_POP_GAME_STUTAS.PLAYING;
            mLines.LineEnd();
            mSameTop.InitUISamePop(data);
            // These intro animations end in ShowRightInfo and ShowLeftInfo, which reveal the
            // top-panel info and buttons.
            RightUAC.animation.Play("tree_open", 1);
            LeftUAC.animation.Play("UI_left_into", 1);
            CrabUAC.animation.Play("Crab_Idle", -1);
            CreateMap();
            ResetRound();
        }

        /// <summary>
        /// 重置激活的POP
        /// </summary>
        void ResetDespawn()
        {
            // The `true` argument includes inactive children, so pieces that were hidden but never
            // despawned are also found.
            var list = transform.Find("PopPool").GetComponentsInChildren<SinglePop>(true);
            foreach (var item in list)
            {
                if (PoolManager.Pools["PopPool"].IsSpawned(item.transform))
                {
                    PoolManager.Pools["PopPool"].Despawn(item.transform);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// When the opening animation completes, the panel info is shown and the idle animation
        /// starts. Other animation names are ignored.
        /// </summary>
        void ShowRightInfo(string type, DragonBones.EventObject eventObject)
        {
            switch (eventObject.animationState.name)
            {
                case "tree_open":
                    mSameTop.ShowInfo(true);
                    RightUAC.animation.Play("tree_idle", 1);
                    break;
            }
        }
        /// <summary>
        /// Both the entry and the back animation return to the idle loop, and only the entry also
        /// reveals the buttons.
        /// </summary>
        void ShowLeftInfo(string type, DragonBones.EventObject eventObject)
        {
            switch (eventObject.animationState.name)
            {
                case "UI_left_into":
                    mSameTop.ShowButtons();
                    LeftUAC.animation.Play("UI_leftIdle", 1);
                    break;
                case "UI_Back":
                    LeftUAC.animation.Play("UI_leftIdle", 1);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Every crab animation, including idle itself, hands back to Crab_Idle on completion, so
        /// one-shot walk, win and lose animations always settle.
        /// </summary>
        void CeleBrate(string type, DragonBones.EventObject eventObject)
        {
            switch (eventObject.animationState.name)
            {
                case "Crab_Walk":
                    Debuger.Log("Crab_Walk");
                    CrabUAC.animation.Play("Crab_Idle", -1);
                    break;
                case "Crab_Idle":
                    CrabUAC.animation.Play("Crab_Idle", -1);
                    break;
                case "Crab_Win":
                    CrabUAC.animation.Play("Crab_Idle", -1);
                    break;
                case "Crab_Lose":
                    CrabUAC.animation.Play("Crab_Idle", -1);
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region 压栈出栈
        /// <summary>
        /// 压栈
        /// </summary>
        /// <param name="sp"></param>
        void PopPush(SinglePop sp, bool playMusic = false)
        {
            // Null and empty cells are ignored, and a piece already in the chain is never pushed
            // twice. That also stops bomb recursion, because GetBombSinglePop pushes its own bomb
            // first.
            if (sp == null) return;
            if (sp.data.IsNull) return;
            if (checkList.Contains(sp)) return;
            if (!checkList.Contains(sp))
            {
                checkList.TryAdd(sp);
                // ScoreAddIndex counts pieces accepted this round. The destroy table is indexed by
                // it and capped at 49, the number of cells.
                ScoreAddIndex++;
                // Example: the third normal piece gets table entry 3's Score plus its BaseScore. A
                // bomb gets only its BaseScore and at once pulls its blast area into the chain.
                sp.score = sp.data.BombRange > 0 ? sp.data.BaseScore : TemplateMgr<PopGameDestoryTemplateMgr, PopGameDestoryTemplate>.Dic[Mathf.Min(49, ScoreAddIndex)].Score + sp.data.BaseScore;
                if (sp.data.BombRange > 0)
                {
                    GetBombSinglePop(sp, sp.data.BombRange, (EN_POPDESTORY_TYPE)sp.data.BombType);
                }
            }
            // The touch sound also follows chain length, so longer chains change the sound.
            if (playMusic)
                MusicMngr.Instance().PlayUISound(TemplateMgr<PopGameDestoryTemplateMgr, PopGameDestoryTemplate>.Dic[Mathf.Min(49, ScoreAddIndex)].TouchMusic);
        }
        /// <summary>
        /// 出栈
        /// </summary>
        /// <param name="sp"></param>
        void PopPeek(SinglePop sp)
        {
            // Only the bonus index is rolled back. Callers remove the piece from checkList
            // themselves.
            if (checkList.Contains(sp))
            {
                ScoreAddIndex--;
            }
        }
        #endregion

        #region 生成地图|爆炸关联|点击放开逻辑处理|地图刷新
        /// <summary>
        /// 生成地图
        /// </summary>
        void CreateMap()
        {
            // Level 1 shows the drag tutorial.
            if (Singleton<PopGameMgr>.Instance().CurSelectLevel == 1)
            {
                mGuide1.SetActive(true);
                mTP1.Replay();
            }
            PopMap = new SinglePop[Height, Width];
            // Each column's lowest usable row starts at 6 and is lowered below to the smallest y
            // holding a piece that is not IsEverBlock.
            Utils.ForEach(7, (int i) =>
            {
                DropCheckMap[i] = 6;
            });
            // The step count comes from the currently selected level's template.
            LeftStep = TemplateMgr<PopGameDataTemplateMgr, PopGameDataTemplate>.Dic[Singleton<PopGameMgr>.Instance().CurSelectLevel].Goal.TotalStep;
            data.Map.ForEach((index, i, j) =>
            {
                // Pieces are created from the level layout with the level's colour group, placed
                // directly at their cells.
                PopMap[i, j] = SinglePop.Create.SetSinglePop(data.Map[i, j].CreateSinglePop(data.ColorCheckGroup), new Pos(i, j), true);
                if (!PopMap[i, j].data.IsEverBlock)
                {
                    DropCheckMap[i] = Math.Min(DropCheckMap[i], j);
                }
            });
            // A fresh layout with no three-piece chain is shuffled at once, so play always starts
            // solvable when a shuffle is possible.
            if (!HasAnswer)
            {
                //　重制地图
                ReBuildMap();
            }
        }
        public void SetSinglePoolBgActive(Pos pos, bool isActive = true)
        {
            // Shows or hides the background tile under a board cell.
            BgList[pos.x, pos.y].SetActive(isActive);
        }
        /// <summary>
        /// 点击添加棋子进点击链
        /// </summary>
        /// <param name="singlePop"></param>
        internal bool PushIntoCheckStack(SinglePop singlePop)
        {
            // Input counts only between StartTouch and the end of release handling.
            if (status == EN_POP_GAME_STUTAS.TOUCHING)
            {
                // This cancels a pending release: if the finger re-enters a piece within
                // IEndTouch's 0.3 s delay, the chain continues instead of resolving.
                StopCoroutine("IEndTouch");
                Debuger.Log("PopGameononDragOver" + singlePop);
                if (checkList.Contains(singlePop))
                {
                    // 假若点击到的棋子已在点击链——> 棋子二级退栈
                    if (checkList.Count - 2 >= 0)
                    {
                        // Moving back onto the previous piece undoes the last step. Touching any
                        // other piece already in the chain does nothing.
                        var lastSecondSingle = checkList[checkList.Count - 2];
                        if (singlePop == lastSecondSingle)
                        {
                            // 至少两个棋子才更新连线
                            UpdateLineData(checkList.Last().transform.localPosition, checkList.Count - 1, true);
                            PopPeek(singlePop);
                            checkList[checkList.Count - 1].ShowUnSelectedEffect();
                            checkList.RemoveAt(checkList.Count - 1);
                        }
                    }
                }
                else
                {
                    // 点击到的棋子不在点击链里
                    // 点击链没有棋子 || 点击到的棋子是相同类型 && 点击到的棋子是点击链中最新通过的棋子的相邻棋子
                    if (checkList.Count <= 0 || singlePop.data.ColorType == checkList[checkList.Count - 1].data.ColorType && IsNear(singlePop, checkList[checkList.Count - 1]))
                    {
                        singlePop.ShowSelectedEffect();
                        PopPush(singlePop, true);
                        UpdateLineData(checkList.Last().transform.localPosition, checkList.Count, false);
                        CrabUAC.animation.Play("Crab_Walk", 1);
                        return true;
                    }
                }
            }
            // Returns true only when a piece was appended.
            return false;
        }
        /// <summary>
        /// 爆出相关的棋子
        /// </summary>
        /// <param name="pop"></param>
        internal void GetBombSinglePop(SinglePop pop, int range, EN_POPDESTORY_TYPE type, List<SinglePop> lastBombList = null)
        {
            // The bomb and any pieces passed in lastBombList join the chain first, so the same
            // checkList holds the whole chain reaction.
            PopPush(pop, false);
            if (lastBombList != null)
            {
                lastBombList.ForEach(p =>
                {
                    PopPush(p, false);
                });
            }
            switch (type)
            {
                // AREA takes every triggerable piece within range in both axes, a (2·range+1)-wide
                // square. With range 1 that is the 3×3 block.
                case EN_POPDESTORY_TYPE.AREA: //显示范围
                    FindSuchSinglePop(pop, (self, p) => IsNear(self, p, range) && p.data.CanTriggerByBoob).ForEach(sp =>
                    {
                        PopPush(sp, false);
                    });
                    break;
                case EN_POPDESTORY_TYPE.SAMECOLOR: //显示相同颜色
                    // SAMECOLOR uses the same square but keeps only the bomb's own colour, and
                    // does nothing for a colour type of 0 or less.
                    FindSuchSinglePop(pop, (self, p) => self.data.ColorType > 0 && self.data.ColorType == p.data.ColorType && IsNear(self, p, range) && p.data.CanTriggerByBoob).ForEach(sp =>
                    {
                        PopPush(sp, false);
                    });
                    break;
                case EN_POPDESTORY_TYPE.Distance:
                    // Distance uses Manhattan distance, a diamond. With range 2 it reaches 2 cells
                    // straight out but only (1,1) diagonally.
                    FindSuchSinglePop(pop, (self, p) => Mathf.Abs(p.position.x - self.position.x) + Mathf.Abs(p.position.y - self.position.y) <= range && p.data.CanTriggerByBoob).ForEach(sp =>
                    {
                        PopPush(sp, false);
                    });
                    break;
                case EN_POPDESTORY_TYPE.SpecialDistance:
                    FindSuchSinglePop(pop, (self, p) => {
                        // Odd ranges give a diamond of radius (range+1)/2 and even ranges a square
                        // of half-width range/2. Example: range 3 gives a radius-2 diamond, and
                        // range 4 gives a 5×5 square.
                        if (range % 2 == 1)
                        {
                            return Mathf.Abs(p.position.x - self.position.x) + Mathf.Abs(p.position.y - self.position.y) <= (range + 1) / 2 && p.data.CanTriggerByBoob;
                        }
                        else
                        {
                            return IsNear(self, p, range / 2) && p.data.CanTriggerByBoob;
                        }
                    }).ForEach(sp =>
                    {
                        PopPush(sp, false);
                    });
                    break;
                default: // 显示直线
                    // The remaining types combine a line pattern from IsLine with the square range
                    // limit, so the line length is capped by range.
                    FindSuchSinglePop(pop, (self, p) => IsLine(self, p, type) && IsNear(self, p, range) && p.data.CanTriggerByBoob).ForEach(sp =>
                     {
                         PopPush(sp, false);
                     });
                    break;
            }
            // The bomb is scored here, which is why DestoryOneByOne skips scoring pieces with a
            // positive BombRange.
            CalculateScoreAndGoals(pop);
            pop.PopDie((EN_POPDESTORY_TYPE)pop.data.BombType);
        }
        /// <summary>
        /// 两个棋子是否是相邻关系
        /// </summary>
        /// <param name="sp1"></param>
        /// <param name="sp2"></param>
        /// <param name="distance"></param>
        /// <returns></returns>
        bool IsNear(SinglePop sp1, SinglePop sp2, int distance = 1)
        {
            // Chebyshev distance: both axis gaps must be within distance, so diagonals count as
            // adjacent.
            return Mathf.Abs(sp1.position.x - sp2.position.x) <= distance && Mathf.Abs(sp1.position.y - sp2.position.y) <= distance;
        }
        /// <summary>
        /// 两个棋子是否在同一关系系里
        /// </summary>
        /// <param name="sp1"></param>
        /// <param name="sp2"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        bool IsLine(SinglePop sp1, SinglePop sp2, EN_POPDESTORY_TYPE type)
        {
            switch (type)
            {
                // HandV: same column or same row.
                case EN_POPDESTORY_TYPE.HandV: //横竖十字                
                    return sp1.position.x == sp2.position.x || sp1.position.y == sp2.position.y;
                // VER keeps pieces sharing x, the same column.
                case EN_POPDESTORY_TYPE.VER: // 竖十字      
                    return sp1.position.x == sp2.position.x;
                // HOR keeps pieces sharing y, the same row.
                case EN_POPDESTORY_TYPE.HOR: //横十字       
                    return sp1.position.y == sp2.position.y;
                // Equal axis gaps put both pieces on one of the two diagonals through the bomb.
                case EN_POPDESTORY_TYPE.SandB: // 两个对角
                    return Mathf.Abs(sp1.position.x - sp2.position.x) == Mathf.Abs(sp1.position.y - sp2.position.y);
                // dx equals -dy: only the diagonal running one way.
                case EN_POPDESTORY_TYPE.SLA: // 撇
                    return sp1.position.x - sp2.position.x == -(sp1.position.y - sp2.position.y);
                // dx equals dy: only the other diagonal.
                case EN_POPDESTORY_TYPE.BSL: // 捺
                    return sp1.position.x - sp2.position.x == +(sp1.position.y - sp2.position.y);
                // Union of the cross and both diagonals, an eight-direction star.
                case EN_POPDESTORY_TYPE.HandVandSadnV: // 交叉横竖或者正斜
                    return Mathf.Abs(sp1.position.x - sp2.position.x) == Mathf.Abs(sp1.position.y - sp2.position.y) || sp1.position.x == sp2.position.x || sp1.position.y == sp2.position.y;
                case EN_POPDESTORY_TYPE.AREA:
                    return true;
            }
            // Any other type places no line limit, leaving only the range check in
            // GetBombSinglePop.
            return true;
        }
        /// <summary>
        /// 手指点击放开，结算
        /// </summary>
        /// <param name="isBoom"></param>
        internal void DestoryAllCheckStatck(bool isBoom = false)
        {
            // A second release while pieces are being resolved is ignored.
            if (status == EN_POP_GAME_STUTAS.DESTORYING) return;
            // A bomb-driven clear skips the length check and costs no step.
            if (isBoom)
            {
                StartCoroutine(DestoryOneByOne(isBoom));
            }
            else
            {
                // Chains of two or fewer are undone without spending a step. Three is the minimum
                // clear.
                if (checkList.Count <= 2)
                {
                    Debuger.Log("Count Too Less，Unable to Clear");
                    StartCoroutine(UnSelectedOneByOne());
                }
                else
                {
                    LeftStep--;
                    Debuger.Log("CheckVic,StartDestoryOneByOne");
                    StartCoroutine(DestoryOneByOne());
                }
            }
        }
        /// <summary>
        /// 不能消除
        /// </summary>
        /// <returns></returns>
        IEnumerator UnSelectedOneByOne()
        {
            // DESTORYING blocks new releases while the undo animates.
            status = EN_POP_GAME_STUTAS.DESTORYING;
            while (checkList.Count > 0)
            {
                // Pieces are released from the newest backward, one every 0.05 s.
                checkList.Last().ShowUnSelectedEffect();
                PopPeek(checkList.Last());
                checkList.RemoveAt(checkList.Count - 1);
                yield return new WaitForSeconds(0.05f);
            }
            checkList.Clear();
            // checkList is empty at this point, so UpdateLineData ends the line.
            UpdateLineData(Vector3.zero, checkList.Count);
            status = EN_POP_GAME_STUTAS.WAITING;
            ResetRound();
        }

        /// <summary>
        /// 被点击棋子，逐个放开效果
        /// </summary>
        /// <returns></returns>
        IEnumerator DestoryOneByOne(bool isBoom = false)
        {
            // totalNum is captured before the list is drained. It decides the bomb reward and the
            // congratulation message.
            status = EN_POP_GAME_STUTAS.DESTORYING;
            var totalNum = checkList.Count;
            if (!isBoom)
            {
                // Only orthogonal neighbours of the chain are gathered, and only those that can be
                // triggered and are not themselves chain pieces. The action passed with each one
                // sets its score to the plain BaseScore, so triggered pieces earn no chain bonus.
                checkList.ForEach(sp =>
                {
                    GetNearestSinglePop(sp, true).ForEach(p =>
                    {
                        if (p.data.CanTrigger)
                        {
                            if (!checkList.Contains(p))
                            {
                                triggerList.TryAdd(p, () => { p.score = p.data.BaseScore; });
                            }
                            else if (triggerList.Contains(p))
                            {
                                triggerList.Remove(p);
                            }
                        }
                    });
                });
            }
            // The bomb reward applies only to a normal release, and the table lookup is guarded to
            // lengths 1–49.
            var hasBomb = !isBoom && totalNum > 0 && totalNum <= 49 && TemplateMgr<PopGameDestoryTemplateMgr, PopGameDestoryTemplate>.Dic[totalNum].HasBomb;
            while (checkList.Count > 0)
            {
                // Pieces are removed from the front, in the order they were touched.
                if (checkList[0].data.BombRange <= 0) CalculateScoreAndGoals(checkList[0]);
                // With a reward, the last touched piece is not destroyed but turned into a special
                // piece through SpecialChange.
                if (checkList.Count == 1 && hasBomb)
                {
                    CrabUAC.animation.Play("Crab_Win", 1);
                    checkList[0].SpecialChange(totalNum);
                }
                else
                {
                    DestoryLastArrow();
                    checkList[0].Destory();
                }
                checkList.RemoveAt(0);
                // The delay is min(0.13, remaining × 0.03 + 0.05). Example: with 4 left it is 0.13
                // s, with 2 left 0.11 s and with none left 0.05 s, so the last pieces go faster.
                if (!isBoom)
                    yield return new WaitForSeconds(
                        Mathf.Min(0.13f, checkList.Count * 0.03f + 0.05f)
                        );
            }
            if (!isBoom) ShowCratulations(totalNum);
            // Triggered neighbours are scored and destroyed together, after the chain has finished
            // animating.
            if (triggerList.Count > 0)
            {
                Utils.ForEach(triggerList.Count, i =>
                  {
                      CalculateScoreAndGoals(triggerList[i]);
                      triggerList[i].Destory();
                  });
                triggerList.Clear();
            }
            checkList.Clear();
            UpdateLineData(Vector3.zero, checkList.Count);
            // The board refill starts only after all scoring is done.
            RefreshMap();
        }
        /// <summary>
        /// C位|彩色过关表现
        /// </summary>
        /// <param name="totalNum"></param>
        private void ShowCratulations(int totalNum)
        {
            // The message comes from the destroy table entry for the chain length. An empty name
            // means that length earns no message.
            var spriteName = TemplateMgr<PopGameDestoryTemplateMgr, PopGameDestoryTemplate>.Dic[totalNum].CongratWords;
            if (!string.IsNullOrEmpty(spriteName))
            {
                mCrateTs.SetActive(true);
                MusicMngr.Instance().PlayUISound(TemplateMgr<PopGameDestoryTemplateMgr, PopGameDestoryTemplate>.Dic[totalNum].CongrateMusic);
                mCratSprite.spriteName = spriteName;
                mCratSprite.MakePixelPerfect();
                mCrateTs.Replay();
                // The sprite name decides which of the two particle layers accompanies the
                // message.
                if (spriteName.Contains("_tbl"))
                {
                    mZIMU3.Replay();
                }
                else if (spriteName.Contains("_yqt"))
                {
                    mZIMU2.Replay();
                }
            }
        }
        /// <summary>
        /// 计算分数和目标
        /// </summary>
        /// <param name="sp"></param>
        private void CalculateScoreAndGoals(SinglePop sp)
        {
            if (sp == null || sp.data.IsNull)
            {
                return;
            }
            // The crit chance is VIP / 100. Example: VIP 20 gives a 20 % chance that the score is
            // multiplied by 1.5 and truncated, so 25 becomes 37.
            var isBigCrit = Singleton<GameMgr>.Instance().Self.VIP / 100f > UnityEngine.Random.value;
            var m_score = (int)(sp.score * (isBigCrit ? 1.5f : 1f));
            PopScore.Create.SetPopScore(m_score, sp.position, isBigCrit);
            CurScore += m_score;
            // The goal tracker gets the piece's id and the new running total.
            mSameTop.SetGoal(sp.id, CurScore);
        }

        /// <summary>
        /// Number of pieces accepted into the current chain. PopPush raises it, PopPeek lowers it,
        /// and ResetRound zeroes it.
        /// </summary>
        int ScoreAddIndex;

        /// <summary>
        /// Called whenever the board returns to waiting, so the bonus index is cleared and the idle
        /// hint timer restarts from zero.
        /// </summary>
        void ResetRound()
        {
            ScoreAddIndex = 0;
            moveDelayTime = 0;
            // The coroutine is started and stopped by name so the restart replaces any hint loop
            // already running.
            StopCoroutine("IShowTips");
            StartCoroutine("IShowTips");
        }

        /// <summary>
        /// 5秒没操作时高亮可连成一组的棋子
        /// </summary>
        /// <returns></returns>
        IEnumerator IShowTips()
        {
            // Hints appear only after 5 s with no move, and only while waiting with steps and
            // unmet goals left.
            yield return new WaitForSeconds(5);
            if (status == EN_POP_GAME_STUTAS.WAITING && LeftStep > 0 && mSameTop.HasGoals)
            {
                for (int i = 0; i < Height; i++)
                {
                    for (int j = 0; j < Width; j++)
                    {
                        var sp = PopMap[i, j];
                        // Same three-piece test as HasAnswer, but the matching pieces are
                        // collected so they can be highlighted.
                        if (sp.data.CanTouch)
                        {
                            var lpop = GetNearestSinglePop(sp);
                            if (lpop.Count > 1)
                            {
                                var tipList = new List<SinglePop>();
                                for (int z = 0; z < lpop.Count; z++)
                                {
                                    if (lpop[z].data.CanTouch && lpop[z].data.ColorType == sp.data.ColorType)
                                    {
                                        tipList.Add(lpop[z]);
                                    }
                                    // The first cell in scan order with two matches is hinted, and
                                    // the highlight repeats as a 2 s glow followed by a 5 s pause.
                                    if (tipList.Count >= 2)
                                    {
                                        tipList.Add(sp);
                                        while (status == EN_POP_GAME_STUTAS.WAITING)
                                        {
                                            tipList.ForEach(p => p.ShowTips());
                                            yield return new WaitForSeconds(2);
                                            tipList.ForEach(p => p.ShowIdle());
                                            yield return new WaitForSeconds(5);
                                        }
                                        // Once status leaves WAITING, the pieces are set back to
                                        // idle and the coroutine ends.
                                        tipList.ForEach(p => p.ShowIdle());
                                        yield break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取相邻的元素
        /// </summary>
        /// <param name="singleTop"></param>
        /// <param name="justHandV"></param>
        /// <param name="containSelf"></param>
        /// <returns></returns>
        List<SinglePop> GetNearestSinglePop(SinglePop singleTop, bool justHandV = false, bool containSelf = false)
        {
            // Returns the up-to-4 orthogonal or up-to-8 surrounding pieces of a cell.
            var ListForRet = new List<SinglePop>();
            var col = singleTop.position.x;
            var row = singleTop.position.y;
            // Indices are clamped to the board, so at an edge or corner some slots point back at
            // the piece itself or repeat a cell. The self entry is removed below unless
            // containSelf is set.
            var minCol = Mathf.Max(0, col - 1);
            var maxCol = Mathf.Min(Width - 1, col + 1);
            var minRow = Mathf.Max(0, row - 1);
            var maxRow = Mathf.Min(Height - 1, row + 1);
            ListForRet.TryAdd(PopMap[col, maxRow]);
            ListForRet.TryAdd(PopMap[col, minRow]);
            ListForRet.TryAdd(PopMap[maxCol, row]);
            ListForRet.TryAdd(PopMap[minCol, row]);
            if (!justHandV)
            {
                ListForRet.TryAdd(PopMap[maxCol, maxRow]);
                ListForRet.TryAdd(PopMap[maxCol, minRow]);
                ListForRet.TryAdd(PopMap[minCol, maxRow]);
                ListForRet.TryAdd(PopMap[minCol, minRow]);
            }
            if (containSelf)
            {
                ListForRet.TryAdd(singleTop);
            }
            else if (ListForRet.Contains(singleTop))
            {
                ListForRet.Remove(singleTop);
            }
            return ListForRet;
        }
        /// <summary>
        /// 搜索地图上符合条件的元素
        /// </summary>
        /// <param name="singleTop"></param>
        /// <param name="checkInfo"></param>
        /// <returns></returns>
        List<SinglePop> FindSuchSinglePop(SinglePop singleTop, CheckInTwoPop checkInfo, List<SinglePop> listPop = null)
        {
            // Tests checkInfo(singleTop, p) against either the given list or every board cell, and
            // keeps matches in scan order.
            var ret = new List<SinglePop>();
            if (listPop != null)
            {
                listPop.ForEach(pop =>
                {
                    if (checkInfo(singleTop, pop))
                        ret.Add(pop);
                });
            }
            else
            {
                PopMap.ForEach((pop, i, j) =>
                   {
                       if (checkInfo(singleTop, pop))
                           ret.Add(pop);
                   });
            }
            return ret;
        }
        /// <summary>
        /// 搜索地图上符合条件的元素
        /// </summary>
        /// <param name="checkInfo"></param>
        /// <returns></returns>
        List<SinglePop> FindSuchSinglePop(CheckInSinglePop checkInfo, List<SinglePop> listPop = null)
        {
            // Single-argument form of the same filter. It scans the whole board when no list is
            // given.
            var ret = new List<SinglePop>();
            if (listPop != null)
            {
                listPop.ForEach(pop =>
                {
                    if (checkInfo(pop))
                        ret.Add(pop);
                });
            }
            else
            {
                PopMap.ForEach((pop, i, j) =>
                {
                    if (checkInfo(pop))
                        ret.Add(pop);
                });
            }
            return ret;
        }
        #endregion
        #region 地图棋子下落逻辑
        /// <summary>
        /// 站位检测数组
        /// </summary>
        void Despawn()
        {
            // Rebuilds PopMap from the scene after pieces have moved, reading each active piece's
            // cell from its local position, so the array matches what is on screen.
            CheckPopMap = new SinglePop[Height, Width];
            var list = transform.Find("PopPool").GetComponentsInChildren<SinglePop>(true);
            foreach (var item in list)
            {
                // Pooled pieces that were hidden after being destroyed are returned to the pool.
                if (!item.gameObject.activeInHierarchy && PoolManager.Pools["PopPool"].IsSpawned(item.transform))
                {
                    PoolManager.Pools["PopPool"].Despawn(item.transform);
                }
                if (item.gameObject.activeInHierarchy)
                {
                    var realPos = SinglePop.RealPositon2Position(item.transform.localPosition);
                    item.position = realPos;
                    if (realPos < 7)
                    {
                        // When two active pieces claim one cell, a real piece wins over an empty
                        // one, and the empty one is despawned.
                        if (CheckPopMap[realPos.x, realPos.y] == null)
                        {
                            CheckPopMap[realPos.x, realPos.y] = item;
                        }
                        else if (CheckPopMap[realPos.x, realPos.y].data.IsNull && !item.data.IsNull)
                        {
                            PoolManager.Pools["PopPool"].Despawn(CheckPopMap[realPos.x, realPos.y].transform);
                            CheckPopMap[realPos.x, realPos.y] = item;
                        }
                        else if (!CheckPopMap[realPos.x, realPos.y].data.IsNull && item.data.IsNull)
                        {
                            PoolManager.Pools["PopPool"].Despawn(item.transform);
                        }
                    }
                    else
                    {
                        // A piece whose position maps outside the board is despawned and logged.
                        PoolManager.Pools["PopPool"].Despawn(item.transform);
                        Debuger.LogError("@ERROR Despawn Fail" + item);
                    }
                }
            }
            PopMap.ForEach((p, i, j) =>
            {
                // Cells no active piece claimed are filled with a freshly created piece from id
                // 100001, so every cell stays non-null.
                PopMap[i, j] = CheckPopMap[i, j] != null ? CheckPopMap[i, j] : SinglePop.Create.SetSinglePop(100001, new Pos(i, j), false);
            });
        }

        /// <summary>
        /// 顺序播放地图掉落消除动画
        /// </summary>
        /// <param name="time"></param>
        void StartMove(float time = 0.08f)
        {
            // Finds the piece with the most drop waypoints, the first one in scan order on ties.
            // Only its Move gets the completion callback, so IMove starts once the longest drop
            // has finished.
            status = EN_POP_GAME_STUTAS.MOVING;
            var maxPos = new Pos(14, 14);
            var count = 0;
            PopMap.ForEach((p, i, j) =>
            {
                if (p.dropPositon.Count > count)
                {
                    maxPos = p.position;
                    count = p.dropPositon.Count;
                }
            });
            var hasMove = false;
            PopMap.ForEach((p, i, j) =>
            {
                if (maxPos.x == p.position.x && maxPos.y == p.position.y)
                {
                    hasMove = true;
                    p.Move(time, () =>
                    {
                        StopCoroutine("IMove");
                        StartCoroutine("IMove");
                    });
                }
                else
                {
                    p.Move(time);
                }
            });
            // When no piece has any waypoint, maxPos stays (14,14), which matches no cell, so
            // IMove is started directly.
            if (!hasMove)
            {
                StopCoroutine("IMove");
                StartCoroutine("IMove");
            }
        }

        internal void StartTouch()
        {
            // Ignored unless the board is idle.
            if (status != EN_POP_GAME_STUTAS.WAITING)
                return;
            // With no steps left, a touch opens the buy-steps screen instead of starting a chain.
            if (LeftStep <= 0)
            {
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.POPCHALLENGEBUYSTEPS);
                return;
            }
            // An unsolvable board is shuffled on the first touch rather than accepting input.
            if (!HasAnswer)
            {
                ReBuildMap();
                CrabUAC.animation.Play("Crab_Lose", 1);
                return;
            }
            Debuger.Log("PopGameonPress" + status);
            status = EN_POP_GAME_STUTAS.TOUCHING;
        }

        internal void EndTouch()
        {
            Debuger.Log("EndTouch");
            // The release is resolved 0.3 s later by IEndTouch, and PushIntoCheckStack can cancel
            // it within that window.
            if (status == EN_POP_GAME_STUTAS.TOUCHING)
            {
                StartCoroutine("IEndTouch");
            }
        }

        /// <summary>
        /// Used by the end-of-level bonus: a particle, pooled by the piece's position string, flies
        /// from a fixed point to the piece in 0.3 s, then a second burst plays at the piece.
        /// </summary>
        void ParticPlayeForOnTime(SinglePop pop)
        {
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_SHUT);
            var pc = StepParticPool.Create(pop.position.ToString(), mParticPool.transform, new Vector3(435, 210));
            FlyTween.Build(pc.gameObject)
                .SetEndPos(pop.transform.position)
                .SetOnComplete(
                   o =>
                   {
                       StartCoroutine(IPlayerPartic(pop));
                       o.gameObject.SetActive(false);
                   })
                .SetPercentToVec3(JiFenFly)
                .SetTotalTime(0.3f)
                .Run();
        }

        /// <summary>
        /// Linear interpolation per axis. Example: at percent 0.25 the result lies a quarter of the
        /// way from start to end.
        /// </summary>
        Vector3 JiFenFly(Vector3 start, Vector3 end, float percent)
        {
            return new Vector3(start.x * (1 - percent) + end.x * percent, start.y * (1 - percent) + end.y * percent, start.z * (1 - percent) + end.z * percent);
        }

        IEnumerator IPlayerPartic(SinglePop pop)
        {
            // The burst plays for 1.5 s and is then stopped and hidden, ready for reuse.
            var sp = StepOverParticPool.Create(pop.position.ToString(), mParticPool.transform, pop.transform.localPosition);
            sp.Replay();
            yield return new WaitForSeconds(1.5f);
            sp.Stop();
            sp.SetActive(false);
        }

        /// <summary>
        /// CreatorIndex is the next slot in the spawn sequence, and showEndCele makes sure the end
        /// celebration runs only once per level.
        /// </summary>
        int CreatorIndex;
        int moveDelayTime=0;
        bool showEndCele;
        /// <summary>
        /// 单步琐碎清理过程
        /// </summary>
        /// <returns></returns>
        IEnumerator IMove()
        {
            // A short pause after the last drop finishes, then the board array is re-read from the
            // scene.
            yield return new WaitForSeconds(0.16f);
            Despawn();
            Utils.Notify(UIGameMsgType.UINotify_PopGame_UsedUp, 4017);
            // Levels 1–5 point the second guide at the first bomb on the board, with the finger
            // sliding in from lower right.
            if (Singleton<PopGameMgr>.Instance().CurSelectLevel <= 5)
            {
                var bombList = FindSuchSinglePop(p => p != null && p.data.BombRange > 0);
                if (bombList.Count > 0)
                {
                    mTP2.to = bombList[0].transform.localPosition + new Vector3(30, -30);
                    mTP2.from = bombList[0].transform.localPosition + new Vector3(100, -100);
                    mGuide2.SetActive(true);
                    mTP2.Replay();
                }
            }
            #region 检测道具
            // For each column, if the piece on its lowest usable row can be collected, the item is
            // awarded and destroyed, and a new refill starts. That refill ends in IMove again, so
            // this pass stops here.
            for (int i = 0; i < DropCheckMap.Length; i++)
            {
                var count = DropCheckMap[i];
                if (PopMap[i, count].data.CanDropDownTrigger)
                {
                    Singleton<PopGameMgr>.Instance().DropItem();
                    PopMap[i, count].Destory();
                    Debuger.Log("HasItemDropNextTime");
                    RefreshMap();
                    yield break;
                }
            }
            #endregion
            #region 目标完成的情况下
            // When all goals are met, bombs still on the board are set off first, and the game
            // ends only when none remain.
            if (!mSameTop.HasGoals)
            {
                var bombList = FindSuchSinglePop(p => p != null && p.data.BombRange > 0);
                if (bombList.Count > 0)
                {
                    yield return new WaitForSeconds(0.3f);
                    bombList[0].Destory(bombList);
                    yield break;
                }
                // GAMEEND also switches refills to spawn table 10 and silences the six-steps
                // warning.
                status = EN_POP_GAME_STUTAS.GAMEEND;
                if (LeftStep > 0 && !showEndCele)
                {
                    MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPOPGAMEBONUESTIME);
                    yield return new WaitForSeconds(2.4f);
                    // Four rings spread out from the centre cell (3,3). Ring i holds cells whose
                    // larger axis gap from the centre equals i, so ring 0 is the centre and ring 3
                    // the border.
                    for (int i = 0; i <= 3; i++)
                    {
                        FindSuchSinglePop(p => Mathf.Abs(p.position.x - 3) == i && Mathf.Abs(p.position.y - 3) <= i || Mathf.Abs(p.position.y - 3) == i && Mathf.Abs(p.position.x - 3) <= i).ForEach(q =>
                          {
                              q.RunScale();
                              if (!q.data.IsEverBlock)
                              {
                                  var particle = PoolManager.Pools["PopPool"].Spawn(mWinStar).GetComponent<ParticleLayer>();
                                  particle.transform.localScale = Vector3.one;
                                  particle.transform.position = q.transform.position;
                                  particle.OnSpawn("PopPool", 0.25f);
                              }
                          });
                        yield return new WaitForSeconds(0.15f);
                    }
                    showEndCele = true;
                }
                if (LeftStep > 0)
                {
                    singleGameStatus = EN_POP_GAME_STUTAS.GAMEENDSHOW;
                    yield return new WaitForSeconds(0.09f);

                    // Each leftover step turns a random piece into a bonus piece, at most five per
                    // pass. Example: with 12 steps left, 5 are used here and the rest are left for
                    // later passes.
                    for (int i = 0; i < 5 && LeftStep > 0; i++)
                    {
                        var bombPop = GetRandomPop;
                        ParticPlayeForOnTime(bombPop);
                        yield return new WaitForSeconds(0.3f * UnityEngine.Random.Range(0.5f, 1.3f));
                        bombPop.PopVictoryTime(LeftStep);
                        // This list came back empty from the earlier bomb search, so it now holds
                        // only the pieces upgraded in this loop.
                        bombList.Add(bombPop);
                        LeftStep--;
                    }
                    yield return new WaitForSeconds(0.09f);
                    if (bombList.Count > 0)
                    {
                        bombList[0].Destory(bombList);
                    }
                }
                else
                {
                    yield return new WaitForSeconds(1f);
                    // Victory is reported only once no steps and no bombs remain.
                    Singleton<PopGameMgr>.Instance().LevelVictory(CurScore);
                }
                yield break;
            }
            #endregion
            // Running out of steps without meeting the goals opens the buy-steps screen, and input
            // stays blocked by StartTouch.
            if (LeftStep <= 0)
            {
                CrabUAC.animation.Play("Crab_Lose", 1);
                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.POPCHALLENGEBUYSTEPS);
            }
            if (status != EN_POP_GAME_STUTAS.GAMEEND)
                status = EN_POP_GAME_STUTAS.WAITING;
            // If the refilled board has no move, it is shuffled at once. Otherwise the hint timer
            // restarts.
            if (!HasAnswer)
            {
                ReBuildMap();
                CrabUAC.animation.Play("Crab_Lose", 1);
            }
            else ResetRound();
        }

        IEnumerator IEndTouch()
        {
            // The grace period during which a re-touch can continue the chain.
            yield return new WaitForSeconds(0.3f);
            DestoryAllCheckStatck();
        }

        /// <summary>
        /// 刷新棋盘
        /// </summary>
        void RefreshMap()
        {
            // Drop planning must follow this order: catch positions first, then paths and new
            // pieces, then animation.
            Debuger.Log("StartRefreshingMap。。。。。。。。。。。。。。。。。。。");
            GetCatchPosition();
            StartDrop();
            StartMove();
        }

        /// <summary>
        /// 获取到自己自己的接受位置
        /// </summary>
        void GetCatchPosition()
        {
            // Rows are processed from the top (y = 6) downward, because each cell's catch position
            // depends on the cells in the row above.
            for (int i = Height - 1; i >= 0; i--)
            {
                for (int j = 0; j < Width; j++)
                {
                    CheckSingleCatchPosition(new Pos(j, i));
                }
            }
        }

        /// <summary>
        /// 检测目标的接受位置
        /// </summary>
        void CheckSingleCatchPosition(Pos pos)
        {
            // A cell's catch position is the cell that supplies its replacement. (col, 7) means
            // the spawn row, and (14,14) means nothing can reach it.
            var col = pos.x;
            var row = pos.y;
            PopMap[col, row].catchPosition = new Pos(0, 0);
            // Blocking cells neither receive nor pass on pieces.
            if (PopMap[col, row].data.CanBlock)
            {
                PopMap[col, row].catchPosition = new Pos(14, 14);
            }
            else if (row == Height - 1)
            {
                PopMap[col, row].catchPosition = new Pos(col, 7);
            }
            else if (PopMap[col, row + 1].catchPosition != 14 || !PopMap[col, row + 1].data.CanBlock && !PopMap[col, row + 1].data.IsNull)
            {
                PopMap[col, row].catchPosition = new Pos(col, row + 1);
            }
            else if (col < 6 && PopMap[col + 1, row + 1].catchPosition != 14)
            {
                PopMap[col, row].catchPosition = new Pos(col + 1, row + 1);
            }
            else if (col > 0 && PopMap[col - 1, row + 1].catchPosition != 14)
            {
                PopMap[col, row].catchPosition = new Pos(col - 1, row + 1);
            }
            else
            {
                PopMap[col, row].catchPosition = new Pos(14, 14);
            }
        }
        /// <summary>
        /// 放开时先处理棋子的下落逻辑
        /// </summary>
        void StartDrop()
        {
            // Columns are scanned bottom row first, so lower gaps are filled before the gaps above
            // them.
            moveDelayTime = 7;
            // Next spawn height per column. Each new piece in a column starts one row higher than
            // the last one.
            var dropPosList = new int[] { 7, 7, 7, 7, 7, 7, 7 };
            for (int j = 0; j < Width; j++)
            {
                for (int i = 0; i < Height; i++)
                {
                    if (PopMap[i, j].data.IsNull)
                    {
                        var movePos = new List<Pos>();
                        movePos.Add(new Pos(i, j));
                        Pos endPos = CheckToSwap(PopMap[i, j], ref movePos);

                        // The supply chain reached the spawn row, so a new piece is created.
                        // realColIndex is the column at the top of the chain, which can differ
                        // from i after diagonal steps.
                        if (endPos.y == 7)
                        {
                            var realColIndex = movePos[movePos.Count - 1].x;
                            // 出生位置处理 
                            if (status == EN_POP_GAME_STUTAS.GAMEEND)
                            {
                                // After GAMEEND, new pieces come from set template 10 instead of
                                // the level's own spawn sequence.
                                PopMap[i, j] = SinglePop.Create.SetSinglePop(TemplateMgr<PopGameSetTemplateMgr, PopGameSetTemplate>.Dic[10][CreatorIndex++, data.ColorCheckGroup], new Pos(realColIndex, dropPosList[realColIndex]), false);
                            }
                            else
                            {
                                PopMap[i, j] = SinglePop.Create.SetSinglePop(data.Creator[CreatorIndex++, data.ColorCheckGroup], new Pos(realColIndex, dropPosList[realColIndex]), false);
                            }
                            // Stacked spawns pass through the cells above the board first.
                            // Example: the second new piece in a column spawns at y = 8 and gets
                            // one waypoint at y = 7 before entering the board.
                            for (int k = dropPosList[realColIndex] - 1; k >= 7; k--)
                            {
                                PopMap[i, j].AddDropLine(realColIndex, k);
                            }
                            movePos.Reverse();
                            movePos.ForEach(p =>
                            {
                                PopMap[i, j].AddDropLine(p);
                            });
                            PopMap[i, j].catchPosition = new Pos(realColIndex, 7);
                            dropPosList[realColIndex]++;
                        }
                        else
                        {
                            // A cell whose chain points back at itself, or at a blocked (14,14)
                            // supplier, stays empty for now.
                            if (i == endPos.x && j == endPos.y)
                            {
                                continue;
                            }
                            else if (endPos.x >= 7 && endPos.y >= 7)
                            {
                                continue;
                            }
                            else
                            {
                                // 把当前棋子与到达位置的棋子交换，交换数组和数据
                                Swap(new Pos(i, j), endPos, movePos);
                            }
                        }
                        // Catch positions along the path are recomputed, because their contents
                        // have just changed.
                        movePos.ForEach(p =>
                        {
                            CheckSingleCatchPosition(p);
                        });
                    }
                }
            }
            // moveDelayTime ends as the highest spawn height used, at least 7.
            for (int i = 0; i < 7; i++)
            {
                moveDelayTime = Mathf.Max(dropPosList[i], moveDelayTime);
            }
        }
        /// <summary>
        /// 获取目标的空着的接受位置
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        Pos CheckToSwap(SinglePop target, ref List<Pos> movePos)
        {
            // Follows catch positions through empty cells, recording each one in movePos. It stops
            // at the spawn row or at the first non-empty or unreachable supplier.
            if (target.catchPosition.y == 7)
                return target.catchPosition;
            if (target.catchPosition < 7 && this[target.catchPosition].data.IsNull)
            {
                movePos.Add(target.catchPosition);
                return CheckToSwap(this[target.catchPosition], ref movePos);
            }
            else
                return target.catchPosition;
        }
        /// <summary>
        /// 交换棋子
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        void Swap(Pos p1, Pos p2, List<Pos> movePos = null)
        {
            // Waypoints are added in reverse path order, so the moving piece travels from the
            // supplier down to the target cell.
            if (movePos != null)
            {
                movePos.Reverse();
                movePos.ForEach(p =>
                {
                    PopMap[p2.x, p2.y].AddDropLine(p);
                });
            }
            // Both the array entries and the catch positions are exchanged, so each cell keeps the
            // supply link it had before.
            var t1 = PopMap[p1.x, p1.y];
            PopMap[p1.x, p1.y] = PopMap[p2.x, p2.y];
            PopMap[p2.x, p2.y] = t1;
            var t2 = PopMap[p1.x, p1.y].catchPosition;
            PopMap[p1.x, p1.y].catchPosition = PopMap[p2.x, p2.y].catchPosition;
            PopMap[p2.x, p2.y].catchPosition = t2;
            PopMap[p1.x, p1.y].position = PopMap[p2.x, p2.y].position;
            PopMap[p2.x, p2.y].position = t2;
        }
        /// <summary>
        /// Shuffles touchable pieces among their own cells, first placing three same-colour pieces
        /// on a connected triple so the result has at least one move.
        /// </summary>
        public void ReBuildMap()
        {
            var rebuildPosMap = new List<Pos>();
            var sameColorGrop = new Dictionary<int, List<SinglePop>>();
            var finalRebuildMap = new List<Pos>();
            var finalSingleList = new List<SinglePop>();
            var sinleList = FindSuchSinglePop(p =>
            {
                var ret = !p.data.IsNull && p.data.CanTouch;
                if (ret)
                {
                    rebuildPosMap.Add(p.position);
                }
                return ret;
            });
            sinleList.ForEach(p =>
            {
                // Only the first three pieces of each colour are kept, and the first colour
                // reaching three is the one used.
                if (!sameColorGrop.ContainsKey(p.data.ColorType))
                {
                    sameColorGrop[p.data.ColorType] = new List<SinglePop>();
                }
                if (sameColorGrop[p.data.ColorType].Count < 3)
                {
                    sameColorGrop[p.data.ColorType].Add(p);
                }
            });
            foreach (var item in sameColorGrop.Values)
            {
                if (item.Count == 3)
                {
                    finalSingleList = item;
                    break;
                }
            }
            if (finalSingleList.Count < 3)
            {
                // With no colour having three touchable pieces, no shuffle can create a move, and
                // the board is left unchanged.
                Debuger.Log("无解1");
                return;
            }
            for (int i = 0; i < sinleList.Count; i++)
            {
                finalRebuildMap.Clear();
                // Looks for a touchable piece with two touchable cells among its eight neighbours.
                // Those three cells will receive the chosen trio.
                var nears = GetNearestSinglePop(sinleList[i]);
                int near = 0;
                for (int j = 0; j < nears.Count; j++)
                {
                    if (rebuildPosMap.Contains(nears[j].position))
                    {
                        near++;
                        finalRebuildMap.Add(nears[j].position);
                    }
                    if (near == 2) break;
                }
                if (near == 2)
                {
                    finalRebuildMap.Add(sinleList[i].position);
                    break;
                }
            }
            if (finalRebuildMap.Count < 3)
            {
                Debuger.Log("无解2");
                return;
            }
            // The trio is assigned first and its cells are removed from the pool, so the random
            // fill below cannot overwrite them.
            for (int i = 0; i < finalSingleList.Count; i++)
            {
                var index = rebuildPosMap.IndexOf(finalRebuildMap[i]);
                finalSingleList[i].AddSwapLine(finalRebuildMap[i]);
                sinleList.Remove(finalSingleList[i]);
                rebuildPosMap.RemoveAt(index);
            }
            for (int i = 0; i < sinleList.Count; i++)
            {
                // Every other touchable piece takes a random remaining cell, and each cell is used
                // exactly once.
                var index = UnityEngine.Random.Range(0, rebuildPosMap.Count);
                sinleList[i].AddSwapLine(rebuildPosMap[index]);
                rebuildPosMap.RemoveAt(index);
            }
            moveDelayTime = 1;
            // The pieces only animate here. PopMap is updated when IMove calls Despawn after the
            // moves finish.
            StartMove(0.39999998f);
        }
        #endregion
        #region 连线部分展示逻辑
        /// <summary>
        /// 更新连线的顶点
        /// </summary>
        /// <param name="vc"></param>
        /// <param name="VertexCount"></param>
        /// <param name="isBack"></param>
        void UpdateLineData(Vector3 vc, int VertexCount, bool isBack = false)
        {
            // The line is extended or retracted while the chain is non-empty and ended when it is
            // empty. Callers that clear the chain first always end it.
            if (checkList.Count > 0)
            {
                mLines.SetVecror3List(vc, isBack);
            }
            else
            {
                mLines.LineEnd();
            }
        }
        /// <summary>
        /// 销毁末端箭头
        /// </summary>
        void DestoryLastArrow()
        {
            // Removes the arrow at the end of the drawn line as each chained piece is destroyed.
            mLines.DestoryLastArrow();
        }
        /// <summary>
        /// 获取两个棋子之间的连线，必须相邻
        /// </summary>
        /// <param name="sp1"></param>
        /// <param name="sp2"></param>
        /// <returns></returns>
        SingleLine GetLineBetweenSinglePop(SinglePop sp1, SinglePop sp2)
        {
            // Only orthogonal neighbours have a line slot: same x uses the HORIZONTAL table at the
            // smaller y, and same y uses the VERTICAL table at the smaller x. Any other pair
            // returns null.
            if (sp1.position.x == sp2.position.x && Mathf.Abs(sp1.position.y - sp2.position.y) == 1)
            {
                return LINEMAP[EN_LINE_TYPE.HORIZONTAL][sp1.position.x, Mathf.Min(sp1.position.y, sp2.position.y)];
            }
            if (sp1.position.y == sp2.position.y && Mathf.Abs(sp1.position.x - sp2.position.x) == 1)
            {
                return LINEMAP[EN_LINE_TYPE.VERTICAL][Mathf.Min(sp1.position.x, sp2.position.x), sp1.position.y];
            }
            return null;
        }
        #endregion
        #region 钩子

        public void ShowChallengeFailedView()
        {
            // The failure screen gets the current goal progress together with the selected level's
            // awards and cost.
            var view = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.POPCHALLENGEFAILED);
            var popData = TemplateMgr<PopGameDataTemplateMgr, PopGameDataTemplate>.Dic[Singleton<PopGameMgr>.Instance().CurSelectLevel];
            view.GetComponent<PopChallengeFailed>().InitFailedPopView(mSameTop.GetGoal(), popData.AwardList, TemplateMgr<PopGameDataTemplateMgr, PopGameDataTemplate>.Dic[Singleton<PopGameMgr>.Instance().CurSelectLevel].Cost);
        }
        #endregion
    }
}
