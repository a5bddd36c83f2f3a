/*
 * Runs the bonus "Mary" mini-game. EnterMaryWorld loads the prefab and the UI, then PlayBG waits
 * three seconds and calls MaryStartGame. Each spin takes the current entry from mMarySingleRound,
 * adds its winGold to mTotalWin, and Running sends the tile chaser to a tile that matches the
 * entry's stopCells. The chaser's callbacks stop the four reels on the entry's preset cells, then
 * run IECheckResult, which scores line and tile matches, advances mCurCricleTimes and calls
 * MaryStartGame again. The loop ends once every round's list is used up: it shows the total and
 * hands it back to MajorGameMgr.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FrameWork;

public class MaryGameMgr : MonoSingletonDes<MaryGameMgr>
{
    /// <summary>
    /// Rounds of the game, each holding a marySingleRoundList of spins; mCurMaryTimes indexes the
    /// round and mCurCricleTimes the spin within it.
    /// </summary>
    public List<MarySingleRound> mMarySingleRound;
    public TileManager titleMgr;
    private Transform mMaryGameObject;
    private MarySingleTurn mMarySingleRoundList;
    /// <summary>
    /// Tile objects indexed by tile number 0 to 23, filled by SelfInit from Tiles/Tile_i; the cell
    /// arrays below hold indices into this array.
    /// </summary>
    public GameObject[] mImages = new GameObject[24];
    /// <summary>
    /// TileBlink indexes this with a CellType cast to int, so that cast must stay below eight.
    /// </summary>
    GameObject[] mTileTimes = new GameObject[8];
    private int mCurMaryTimes;
    private int mCurCricleTimes;
    /// <summary>
    /// Grows by each spin's winGold when the spin starts; only EnterMaryWorld sets it back to zero,
    /// not resetData.
    /// </summary>
    private ulong mTotalWin;
    //定位停止的位置
    private int[] ExitCells = {0, 6, 12, 18};
    private int[] BladeCells = { 5, 14, 22 };
    private int[] SpearCells = { 2, 9, 20 };
    private int[] AxeCells = { 4, 10, 15, 21 };
    private int[] LinCells = {13, 19};
    private int[] SongCells = {7, 17};
    private int[] LuCells = {1, 8, 16};
    private int[] HallCells = {3};
    private int[] SkyCells = {11, 23};
    int mStopIndex;
    private UIMary mMaryUI;
    private Cell[] cells = new Cell[4];
    private List<Cell> aniCells = new List<Cell>();
    /// <summary>
    /// Copy of the current spin's preset cells; IEndGame reads its first four entries.
    /// </summary>
    public List<CellType> EndCells = new List<CellType>();

    private EN_FLASH_TYPE mCurFlashType;

    #region 暂时来随机转动
    int[] photoNumber = new int[5] { 1, 5, 12, 10, 18 };
    List<int> photoNumberList;

    /// <summary>
    /// Returns 0 to 22, because the integer overload of Random.Range excludes its upper bound.
    /// </summary>
    public static int RandomphotoNumber
    {
        get
        {
            return UnityEngine.Random.Range(0, 23);
        }
    }
    int[][] photos = new int[1][] { new int[4] { 1, 1, 1, 4, }, };
    #endregion

    public void SelfInit()
    {
        // The prefab is instantiated only once, so later calls reuse it and only refresh the
        // references below.
        if (mMaryGameObject == null)
        {
            Transform tempObj = ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.MARYGAME);
            mMaryGameObject = GameObject.Instantiate(tempObj);
        }
        titleMgr = mMaryGameObject.Find("Tiles").GetComponent<TileManager>();
        photoNumberList = new List<int>(photoNumber);
        mStopIndex = 0;
        for (int i = 0; i < 4; i++)
        {
            cells[i] = (mMaryGameObject.Find(string.Format("Cells/Cell_{0}", i)).GetComponent<Cell>());
        }
        for (int i = 0; i < 24; i++)
        {

            mImages[i] = mMaryGameObject.transform.Find("Tiles/Tile_" + i).gameObject;
        }
        for (int i = 0; i < 8; i++)
        {
            mTileTimes[i] = mMaryGameObject.transform.Find("Tile_Times/times_" + i).gameObject;
        }
        //随机
        MaryResetByRandom();
    }

    public void MaryResetByRandom()
    {
        foreach (var cell in cells)
        {
            // Gives each reel a random starting face before the first spin.
            cell.ResetCell(MajorDefine.RandomType);
        }
    }

    /// <summary>
    /// 玛丽以一个轮盘开始
    /// </summary>
    public void MaryStartGame()
    {
        // When the spin index has run past the current round's list, play moves to the first spin
        // of the next round and the UI count is updated. Example: in a round of 3 spins,
        // mCurCricleTimes 3 becomes 0 and mCurMaryTimes goes up by 1.
        if (mCurCricleTimes > mMarySingleRound[mCurMaryTimes].marySingleRoundList.Count - 1)
        {
            mCurCricleTimes = 0;
            mCurMaryTimes++;
            StartCoroutine(mMaryUI.reduceTime(mMarySingleRound.Count, mCurMaryTimes));

        }
        // After the last round, the total win is shown; the callback hides the game, resets the
        // indices, closes the UI and passes mTotalWin back.
        if (mCurMaryTimes > mMarySingleRound.Count - 1)
        {
            StartCoroutine(mMaryUI.OnShowWin(mTotalWin, new Action(()=> {
                mMaryGameObject.gameObject.SetActive(false);
                resetData();
                MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIMARY);
                MonoSingletonDes<MajorGameMgr>.Instance().BackToMajorWorld(mTotalWin);
            })));
            return;
        }
        mMarySingleRoundList = mMarySingleRound[mCurMaryTimes].marySingleRoundList[mCurCricleTimes];
        // The win is added before the spin runs, so the total already includes a spin that is
        // still animating.
        mTotalWin = mTotalWin + mMarySingleRoundList.winGold;
        Running(mMarySingleRound[mCurMaryTimes]);
    }
    private void resetData()
    {
        mCurMaryTimes = 0;
        mCurCricleTimes = 0;
    }
    /// <summary>
    /// 闪烁灯
    /// </summary>
    /// <returns></returns>
    public IEnumerator TileBlink(int tileIndex, int type)
    {
        bool enable = false;
        // Toggles the tile and its times marker 24 times at 0.1 s each, about 2.4 s in all. It
        // starts hidden and ends visible.
        for (int i = 0; i < 24; i++)
        {
            mImages[tileIndex].SetActive(enable);
            mTileTimes[type].SetActive(enable);
            enable = !enable;
            yield return new WaitForSeconds(0.1f);
        }

        yield return null;
    }
    /// <summary>
    /// 转动
    /// </summary>
    /// <param name="singRound">Round.</param>
    private void Running(MarySingleRound singRound)
    {
        //重置所有cell
        for (var j = 0; j < cells.Length; j++)
        {
            // Restarts every reel's roll before the chaser moves.
            cells[j].RolllingStart();
        }
        //定义第几格结束
        mStopIndex = RandoomChoseStopCells(singRound.marySingleRoundList[mCurCricleTimes].stopCells);
        // StartChasing gets two callbacks. The first stops the reels through MaryEndGame. The
        // second starts IECheckResult by its string name, so renaming that method breaks this
        // call.
        StartCoroutine(titleMgr.StartChasing(mStopIndex, () =>
        {
            MaryEndGame();
        }, () =>
        {
            StartCoroutine("IECheckResult");
        }));
    }
    /// <summary>
    /// 随机停止位置
    /// </summary>
    /// <returns>每次的结果.</returns>
    private int RandoomChoseStopCells(CellType type)
    {
        //根据不同的类型 返回相应第几格
        if (type == CellType.None)
            return ExitCells[UnityEngine.Random.Range(0,3)];
        // Each branch picks a random tile index from the array for that type; the integer
        // Random.Range leaves out its upper bound.
        if (type == CellType.Blade)
            return BladeCells[UnityEngine.Random.Range(0, 2)];
        if (type == CellType.Spear)
            return SpearCells[UnityEngine.Random.Range(0, 2)];
        if (type == CellType.Axe)
            return AxeCells[UnityEngine.Random.Range(0, 3)];
        if (type == CellType.Lin)
            return LinCells[UnityEngine.Random.Range(0, 1)];
        if (type == CellType.Song)
            return SongCells[UnityEngine.Random.Range(0, 1)];
        if (type == CellType.Lu)
            return LuCells[UnityEngine.Random.Range(0, 2)];
        if (type == CellType.Hall)
            return HallCells[0];
        if (type == CellType.Sky)
            return SkyCells[UnityEngine.Random.Range(0, 1)];
        // Dragon, and any type not listed above, gives 10000, which is not one of the 0 to 23 tile
        // indices.
        if (type == CellType.Dragon)
            return 10000;
        return 10000;
    }
    /// <summary>
    /// 玛丽结束后切换场景
    /// </summary>
    public void MaryEndGame(float time =0)
    {
        // time delays the reel stop; the chaser callback passes no value, so it defaults to zero.
        StartCoroutine(IEndGame(time));
    }
    /// <summary>
    /// each cell 停止
    /// </summary>
    /// <returns>The end game.</returns>
    IEnumerator IEndGame(float time = 0)
    {
        yield return new WaitForSeconds(time);
        // Refilled on every stop from the current spin, whose cells list needs at least four
        // entries for the loop below.
        EndCells.Clear();
        mMarySingleRoundList.cells.ForEach(p =>
        {
            EndCells.Add(p);
        });
        for (var i = 0; i < 4; i++)
        {
            cells[i].RollingEnd(EndCells[i]);
            // Staggers the four reels by 0.09 s so they stop one after another from index 0 to 3.
            yield return new WaitForSeconds(0.09f);
        }
    }

    /// <summary>
    /// 玛丽检查结果
    /// </summary>
    /// <returns></returns>
    IEnumerator IECheckResult()
    {
        // Waits for the reels to settle before reading their faces.
        yield return new WaitForSeconds(0.6f);
        // Cleared so only this spin's matching cells are animated.
        aniCells.Clear();
        //三格连接
        if (ThreeCellConnected())
        {
            //闪光 提示 指向前三格
            for (var i = 0; i < aniCells.Count; i++)
            {
                aniCells[i].PlayState(MajorDefine.CELEBRATE, CellType.None);

            }
            yield return new WaitForSeconds(0.5f);
            // The flash side comes from ThreeCellConnected, LEFT or RIGHT; the highlight stays on
            // for 4.5 s.
            mMaryUI.StartHighLight(mCurFlashType);
            mMaryUI.ChangeUIMaryData(mMarySingleRoundList.winGold, mMarySingleRoundList.winGold);
            yield return new WaitForSeconds(4.5f);
            mMaryUI.StopHighLight(mCurFlashType);
        }
        //四格连接
        else if (FourCellConnected())
        {
            //指向所有
            for (var i = 0; i < aniCells.Count; i++)
            {
                aniCells[i].PlayState(MajorDefine.CELEBRATE, CellType.None);

            }
            yield return new WaitForSeconds(0.5f);
            // FourCellConnected set MID before this highlight.
            mMaryUI.StartHighLight(mCurFlashType);
            mMaryUI.ChangeUIMaryData(mMarySingleRoundList.winGold, mMarySingleRoundList.winGold);
            yield return new WaitForSeconds(4.5f);
            mMaryUI.StopHighLight(mCurFlashType);
        }
        //格子连接
        if (CircleSameWithCell())
        {
            // Blinks the stopped tile with the times marker of aniCells[0], which is a line cell
            // if a line match was found first. Example: reels Axe, Axe, Axe, Lu with stopCells Lu
            // give aniCells of three Axe cells and then the Lu cell, so the Axe marker blinks.
            StartCoroutine(TileBlink(mStopIndex, (int)(aniCells[0].CellType)));
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_MARYWIN);

            //播放动画
            for (var i = 0; i < aniCells.Count; i++)
            {
                aniCells[i].PlayState(MajorDefine.CELEBRATE, CellType.None);
            }
            mMaryUI.ChangeUIMaryData(mMarySingleRoundList.winGold, mMarySingleRoundList.winGold);
            yield return new WaitForSeconds(4.5f);
        }
        else if (!ThreeCellConnected() && !FourCellConnected() && !CircleSameWithCell())
        {

        }
        // Moves to the next spin and calls MaryStartGame again, which handles the end of a round
        // and of the game.
        mCurCricleTimes++;
        MaryStartGame();
    }

    
    public void EnterMaryWorld()
    {
        SelfInit();
        mTotalWin = 0;
        mMaryUI = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIMARY).GetComponent<UIMary>();
        mMaryUI.restMaryValue(mMarySingleRound.Count);
        // Base gold times nine, passed to the UI as the base-line value.
        ulong curBaseLineGold = (ulong)MonoSingletonDes<MajorGameMgr>.Instance().CurBaseGold * 9;
        mMaryUI.SetInitValue(MonoSingletonDes<MajorGameMgr>.Instance().credit, MonoSingletonDes<MajorGameMgr>.Instance().WinGold, curBaseLineGold);
        mMaryGameObject.gameObject.SetActive(true);
        GameMgr.Instance().Notify(UIGameMsgType.UINotify_Do_MainView_Tweeen, true);
        StartCoroutine(PlayBG());
    }

    IEnumerator PlayBG()
    {
        StopCoroutine(PlayBG());
        MusicMngr.Instance().StopBGM();
        // Two seconds of silence, then the Mary background music, then one more second before the
        // first spin.
        yield return new WaitForSeconds(2f);
        MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_BG_MARY);
        MusicMngr.Instance().ContinueBGM();
        yield return new WaitForSeconds(1f);

        MaryStartGame();
        
    }

    
    /// <summary>
    /// 连接3格
    /// </summary>
    /// <returns>The cell connected.</returns>
    private bool ThreeCellConnected()
    {
        // Checks for exactly three in a line. Cells 0 to 2 equal with cell 3 different gives LEFT;
        // cells 1 to 3 equal with cell 0 different gives RIGHT. All four equal fails both checks,
        // which leaves that case to FourCellConnected. Matching cells are appended to aniCells.
        if (cells[0].SameAs(cells[1]) && cells[1].SameAs(cells[2]) && !cells[2].SameAs(cells[3]))
        {
            mCurFlashType = EN_FLASH_TYPE.LEFT;
            for (var i = 0; i < 4; i++)
            {
                if (i != 3)
                    aniCells.Add(cells[i]);
            }
            return true;
        }
        if (!cells[0].SameAs(cells[1]) && cells[1].SameAs(cells[2]) && cells[2].SameAs(cells[3]))
        {
            mCurFlashType = EN_FLASH_TYPE.RIGHT;
            for (var i = 0; i < 4; i++)
            {
                if (i != 0)
                    aniCells.Add(cells[i]);
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// 四个连接
    /// </summary>
    /// <returns>The connected.</returns>
    private bool FourCellConnected()
    {
        // All four reels equal: sets MID and adds every reel to aniCells.
        if (cells[0].SameAs(cells[1]) && cells[1].SameAs(cells[2]) && cells[2].SameAs(cells[3]))
        {
            mCurFlashType = EN_FLASH_TYPE.MID;
            for (var i = 0; i < 4; i++)
            {
                aniCells.Add(cells[i]);
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// 比较每格的图标是否和停止的图标一样
    /// </summary>
    /// <returns><c>true</c>, if with cell was circled, <c>false</c> otherwise.</returns>
    private bool CircleSameWithCell()
    {
        var result = false;
        for (var i = 0; i < 4; i++)
        {
            // Compares each reel's face with the type the chaser stopped on and appends every
            // match, so a reel already added by a line check can appear twice.
            if (cells[i].CellType == mMarySingleRoundList.stopCells)
            {
                aniCells.Add(cells[i]);
                result = true;
            }
        }
        return result;
    }

}
