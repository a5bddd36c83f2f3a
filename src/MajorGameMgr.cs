/*
 * Runs the 3x5 slot board of the major game: it builds the board scene object, spins every cell,
 * stops each cell on the symbol preset in EndCells, then highlights the winning lines listed in
 * ShowList and passes the win to the UI. EnterMajorWorld sets things up and StartGame starts the
 * rolling. EndGame stops the cells one by one in a coroutine, while EndGameRightNow stops them all
 * at once. Both then start IECheckResult, which shows each win with delays; ShowResultRightNow
 * runs the same check with no waits. EndCells, ShowList, FullAwardType, MaxAwardType, WinGold and
 * EnterMaryGame are only read at stop and check time, so they need their values before the round
 * ends. A win with EnterMaryGame set hands over to the Mary game through a movie.
 */
using FrameWork;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MajorGameMgr : MonoSingletonDes<MajorGameMgr>
{
  /// <summary>
  /// Board grid indexed [row, column], with 3 rows and 5 columns, filled in SelfInit from child
  /// objects named "Cells/Cell row_column".
  /// </summary>
  private Cell[,] mCells = new Cell[3, 5];
  /// <summary>
  /// One line object per payline index 0–8, paired by index with mBalls; ShowLine switches each
  /// pair on or off together.
  /// </summary>
  private Transform[] mLines = new Transform[9];
  private Transform[] mBalls = new Transform[9];
  private Transform mMajorGameObject;
  private tk2dSpriteAnimator mDrum;
  private tk2dSpriteAnimator mFlag;
  private EN_MAJOR_STATE mState;
  private UIMajor mMajorUI;
  private UIMaryMovie mMaryMoive;
  /// <summary>
  /// Every cell that won in the current check, with no duplicates; a count above zero is what marks
  /// the round as a win.
  /// </summary>
  private List<Cell> mShowAnim = new List<Cell>();
  /// <summary>
  /// Cells of the line or full-board award being shown right now; CheckLineLocal clears it before
  /// adding each line.
  /// </summary>
  private List<Cell> mShowAnimSingleLine = new List<Cell>();
  /// <summary>
  /// Keyed by line index into MajorDefine.CheckArray; only entries whose isWin is set are shown.
  /// </summary>
  public Dictionary<int, LineAward> ShowList = new Dictionary<int, LineAward>();
  public List<RecordMessage> RecordMessageList = new List<RecordMessage>();
  public int CurBaseGold = MajorDefine.RateArray[1];
  /// <summary>
  /// End symbol of each cell as a CellType value, in the same [row, column] layout as mCells;
  /// ResetGame replaces it with zeros.
  /// </summary>
  public int[,] EndCells = new int[3, 5];
  public string LastRecordTime = string.Empty;
  /// <summary>
  /// Counts shown lines within a round so that successive winning lines cycle through four sounds;
  /// StartGame sets it back to 0.
  /// </summary>
  private int mLineMusicIndex;
  /// <summary>
  /// Grows by one on each shine tick and is taken mod 5 to pick the border color.
  /// </summary>
  private int indexColor;
  public EN_AWARD_TYPE FullAwardType;
  public EN_AWARD_TYPE MaxAwardType;
  public string timeRecordCheck;
  private int mRate;
  private ParticleSystem mWinPar;
  public bool Auto;
  /// <summary>
  /// Set by ShowResultRightNow so that pending celebration repeats in PlaySingleCellCele stop;
  /// StartGame clears it.
  /// </summary>
  private bool speedEnd;
  public bool EnterMaryGame;
  public ulong WinGold;
  public long LastGold;
  public ulong credit;

  /// <summary>
  /// The setter logs and notifies GameMgr on every assignment, even when the value does not change.
  /// </summary>
  public EN_MAJOR_STATE State
  {
    get
    {
      return this.mState;
    }
    set
    {
      this.mState = value;
      Debuger.Log((object) ("state Change + " + (object) value));
      Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UInotify_Change_Major_Type, (object) null);
    }
  }

  /// <summary>
  /// Instantiates the board prefab only on the first call, but looks up the children and resets the
  /// board on every call. Each cell is set to Dragon and plays FLASH and then CELEBRATE; ResetGame
  /// then clears EndCells and the Mary flag.
  /// </summary>
  private void SelfInit()
  {
    if ((UnityEngine.Object) this.mMajorGameObject == (UnityEngine.Object) null)
      this.mMajorGameObject = UnityEngine.Object.Instantiate<Transform>(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(EN_PREFAB_TYPE.MAJORGAME));
    for (int index1 = 0; index1 < this.mCells.GetLength(0); ++index1)
    {
      for (int index2 = 0; index2 < this.mCells.GetLength(1); ++index2)
        this.mCells[index1, index2] = ((Component) this.mMajorGameObject.Find(string.Format("Cells/Cell {0}_{1}", (object) index1, (object) index2))).GetComponent<Cell>();
    }
    for (int index = 0; index < this.mLines.Length; ++index)
    {
      this.mLines[index] = this.mMajorGameObject.Find("Lines/" + (object) index + "-jiemi");
      ((Component) this.mLines[index]).gameObject.SetActive(false);
      this.mBalls[index] = this.mMajorGameObject.Find("LineBalls/Ball" + (object) (index + 1));
      ((Component) this.mBalls[index]).gameObject.SetActive(false);
    }
    this.mDrum = ((Component) this.mMajorGameObject.Find("drum")).GetComponent<tk2dSpriteAnimator>();
    this.mFlag = ((Component) this.mMajorGameObject.Find("flag")).GetComponent<tk2dSpriteAnimator>();
    this.mWinPar = ((Component) this.mMajorGameObject.Find("rich")).GetComponent<ParticleSystem>();
    this.ResetByRandom(CellType.Dragon);
    Cell[,] mCells = this.mCells;
    int length1 = mCells.GetLength(0);
    int length2 = mCells.GetLength(1);
    for (int index1 = 0; index1 < length1; ++index1)
    {
      for (int index2 = 0; index2 < length2; ++index2)
      {
        Cell cell = mCells[index1, index2];
        cell.PlayState(MajorDefine.FLASH);
        cell.PlayState(MajorDefine.CELEBRATE);
      }
    }
    this.ResetGame();
  }

  public void PlayWinPar(bool b = true)
  {
    if (b)
      this.mWinPar.Play();
    else
      this.mWinPar.Stop();
  }

  private void ResetAnim()
  {
    this.mDrum.Play("drum_normal");
    this.mFlag.Play("flag_normal");
  }

  private void PlayCeleAnim()
  {
    this.mDrum.Play("drum_cele");
    this.mFlag.Play("flag_cele");
  }

  private void ResetGame()
  {
    this.EndCells = new int[3, 5];
    this.EnterMaryGame = false;
    this.ResetAnim();
  }

  /// <summary>
  /// SelfInit has to run first because everything after it touches cells. PlayBG is stopped before
  /// it starts, so only one copy runs. State is set to WAIT last, so its notification goes out
  /// after the UI exists.
  /// </summary>
  public void EnterMajorWorld()
  {
    this.SelfInit();
    this.StartShineAnim();
    this.StopCoroutine("PlayBG");
    this.StartCoroutine("PlayBG");
    Singleton<GameMgr>.Instance().RoomKindId = GameType.Major_Room;
    this.Auto = false;
    MonoSingletonDes<MajorGameMgr>.Instance().CurBaseGold = MajorDefine.RateArray[1];
    this.mMajorUI = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIMAJOR).GetComponent<UIMajor>();
    ((Component) this.mMajorGameObject).gameObject.SetActive(true);
    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Do_MainView_Tweeen, (object) true);
    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Major_World, (object) true);
    this.State = EN_MAJOR_STATE.WAIT;
    MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_BIGWIN_FRONT);
  }

  /// <summary>
  /// Used on return from the Mary game. It skips SelfInit, so it relies on the board object that
  /// EnterMajorWorld created. The amount shown is WinGold plus totalGold: for example, 500 plus
  /// 1200 shows 1700.
  /// </summary>
  public void BackToMajorWorld(ulong totalGold = 0UL)
  {
    this.mMajorUI = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIMAJOR).GetComponent<UIMajor>();
    ((Component) this.mMajorGameObject).gameObject.SetActive(true);
    this.Reset();
    this.mMajorUI.ClosFinger();
    MusicMngr.Instance().StopBGM();
    MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_BIGWIN_LATER, true);
    this.mMajorUI.OnShowWin(MonoSingletonDes<MajorGameMgr>.Instance().WinGold + totalGold, false);
  }

  /// <summary>
  /// Stops the current background music, waits 2 seconds, then loops the major background track.
  /// </summary>
  private IEnumerator PlayBG()
  {
    MusicMngr.Instance().StopBGM();
    yield return (object) new WaitForSeconds(2f);
    MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_BG_MAJOR, true);
    MusicMngr.Instance().ContinueBGM();
  }

  /// <summary>
  /// All 15 cells get the same border color on each tick; for example, an indexColor of 7 gives
  /// color 7 % 5 = 2.
  /// </summary>
  private void ChangeColorAniMator()
  {
    Cell[,] mCells = this.mCells;
    int length1 = mCells.GetLength(0);
    int length2 = mCells.GetLength(1);
    for (int index1 = 0; index1 < length1; ++index1)
    {
      for (int index2 = 0; index2 < length2; ++index2)
      {
        Cell cell = mCells[index1, index2];
        cell.ShowBorder((EN_BORDER_COLOR) (this.indexColor % 5));
      }
    }
    ++this.indexColor;
  }

  /// <summary>
  /// Repeats every 0.2 s after a 0.2 s delay; the IsInvoking check keeps a second repeat from
  /// stacking on the first.
  /// </summary>
  private void StartShineAnim()
  {
    if (this.IsInvoking("ChangeColorAniMator"))
      return;
    this.InvokeRepeating("ChangeColorAniMator", 0.2f, 0.2f);
  }

  /// <summary>
  /// Does nothing outside play mode, and action runs only when the shine was actually running.
  /// </summary>
  public void StopShineAnim(Action action = null)
  {
    if (!Application.isPlaying)
      return;
    if (this.IsInvoking("ChangeColorAniMator"))
    {
      this.CancelInvoke("ChangeColorAniMator");
      if (action == null)
        return;
      action();
    }
  }

  /// <summary>
  /// Each of the nine lines is turned on if its index appears in the arguments and off otherwise,
  /// so passing -1 turns them all off. Each line shown with music plays the next of four sounds: a
  /// counter of 5 gives 5 % 4 = 1, which is LINE_1.
  /// </summary>
  private void ShowLine(bool playerMusic, params int[] index)
  {
    for (int index1 = 0; index1 < this.mLines.Length; ++index1)
    {
      bool flag = false;
      for (int index2 = 0; index2 < index.Length; ++index2)
      {
        if (index1 == index[index2])
        {
          flag = true;
          break;
        }
      }
      ((Component) this.mLines[index1]).gameObject.SetActive(flag);
      ((Component) this.mBalls[index1]).gameObject.SetActive(flag);
      if (flag && playerMusic)
      {
        switch (this.mLineMusicIndex++ % 4)
        {
          case 0:
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_LINE_0);
            break;
          case 1:
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_LINE_1);
            break;
          case 2:
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_LINE_2);
            break;
          case 3:
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_LINE_3);
            break;
        }
      }
    }
  }

  public void CloseAllLines()
  {
    this.ShowLine(false, -1);
  }

  /// <summary>
  /// With None, each cell gets its own read of MajorDefine.RandomType; with any other type, every
  /// cell gets that type.
  /// </summary>
  public void ResetByRandom(CellType type = CellType.None)
  {
    Cell[,] mCells = this.mCells;
    int length1 = mCells.GetLength(0);
    int length2 = mCells.GetLength(1);
    if (type == CellType.None)
    {
      for (int index1 = 0; index1 < length1; ++index1)
      {
        for (int index2 = 0; index2 < length2; ++index2)
        {
          Cell cell = mCells[index1, index2];
          cell.ResetCell(MajorDefine.RandomType);
        }
      }
    }
    else
    {
      for (int index1 = 0; index1 < length1; ++index1)
      {
        for (int index2 = 0; index2 < length2; ++index2)
        {
          Cell cell = mCells[index1, index2];
          cell.ResetCell(type);
        }
      }
    }
  }

  /// <summary>
  /// Sets each cell to CellType.None, clearing the board before a win celebration or after a
  /// return.
  /// </summary>
  private void Reset()
  {
    Cell[,] mCells = this.mCells;
    int length1 = mCells.GetLength(0);
    int length2 = mCells.GetLength(1);
    for (int index1 = 0; index1 < length1; ++index1)
    {
      for (int index2 = 0; index2 < length2; ++index2)
      {
        Cell cell = mCells[index1, index2];
        cell.ResetCell(CellType.None);
      }
    }
  }

  /// <summary>
  /// Clears speedEnd and the music counter so a new round's celebrations and line sounds start
  /// fresh, and hides the lines before rolling.
  /// </summary>
  public void StartGame()
  {
    this.speedEnd = false;
    this.mLineMusicIndex = 0;
    this.PlayCeleAnim();
    this.CloseAllLines();
    for (int index1 = 0; index1 < this.mCells.GetLength(0); ++index1)
    {
      for (int index2 = 0; index2 < this.mCells.GetLength(1); ++index2)
        this.mCells[index1, index2].RolllingStart();
    }
  }

  public void EndGame()
  {
    this.StartCoroutine("IEndGame");
  }

  /// <summary>
  /// Stops the staggered stop and sets every cell to its end value at once. State becomes NONE
  /// rather than SHOWRESULT. The check restarts from scratch, including its own 0.6 s wait.
  /// </summary>
  public void EndGameRightNow()
  {
    MusicMngr.Instance().StopSound(EN_MUSIC_TYPE.MUSIC_ROLL);
    MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_ROLLEND);
    this.StopCoroutine("IEndGame");
    this.State = EN_MAJOR_STATE.NONE;
    for (int index1 = 0; index1 < this.mCells.GetLength(1); ++index1)
    {
      for (int index2 = 0; index2 < this.mCells.GetLength(0); ++index2)
        this.mCells[index2, index1].RollingEnd((CellType) this.EndCells[index2, index1]);
    }
    this.ResetAnim();
    this.StopCoroutine("IECheckResult");
    this.StartCoroutine("IECheckResult");
  }

  /// <summary>
  /// Columns form the outer loop and rows the inner one, so the reels stop column by column. There
  /// is 0.09 s after each cell and another 0.09 s after each column: 15×0.09 + 5×0.09 = 1.8 s after
  /// the first 1 s wait.
  /// </summary>
  private IEnumerator IEndGame()
  {
    this.State = EN_MAJOR_STATE.SHOWRESULT;
    yield return (object) new WaitForSeconds(1f);
    for (int y = 0; y < this.mCells.GetLength(1); ++y)
    {
      for (int x = 0; x < this.mCells.GetLength(0); ++x)
      {
        this.mCells[x, y].RollingEnd((CellType) this.EndCells[x, y]);
        yield return (object) new WaitForSeconds(0.09f);
      }
      yield return (object) new WaitForSeconds(0.09f);
    }
    this.ResetAnim();
    this.StopCoroutine("IECheckResult");
    this.StartCoroutine("IECheckResult");
  }

  /// <summary>
  /// Waits 0.6 s, shows any full-board award, then shows each winning line with a 0.5 s pause. If
  /// anything won, it plays the big celebration. It ends either by going into the Mary game or by
  /// showing the win in the UI.
  /// </summary>
  private IEnumerator IECheckResult()
  {
    yield return (object) new WaitForSeconds(0.6f);
    this.State = EN_MAJOR_STATE.CHECK;
    this.mShowAnim.Clear();
    this.PlayCeleAnim();
    if (this.FullAwardType != EN_AWARD_TYPE.Award_NULL)
    {
      // Flattened row by row as i*5+j; for example, cell [2,4] goes to slot 14.
      Cell[] allcells = new Cell[15];
      for (int i = 0; i < this.mCells.GetLength(0); ++i)
      {
        for (int j = 0; j < this.mCells.GetLength(1); ++j)
          allcells[i * 5 + j] = this.mCells[i, j];
      }
      this.AddIntoCheckArray(allcells);
      this.PlayerNormalCelebrate(this.mShowAnimSingleLine, true, true);
      MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_LINE_0);
      yield return (object) new WaitForSeconds(0.5f);
    }
    List<int> totalLine = new List<int>();
    using (Dictionary<int, LineAward>.Enumerator enumerator = this.ShowList.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        KeyValuePair<int, LineAward> current = enumerator.Current;
        if (current.Value.isWin)
        {
          totalLine.Add(current.Key);
          Cell[] singleLine = new Cell[5];
          for (int i = 0; i < singleLine.Length; ++i)
            singleLine[i] = this.mCells[MajorDefine.CheckArray[(int) current.Key, i, 0], MajorDefine.CheckArray[(int) current.Key, i, 1]];
          this.CheckLineLocal(singleLine, current.Value);
          this.ShowLine(true, (int) current.Key);
          this.PlayerNormalCelebrate(this.mShowAnimSingleLine, true, true);
          yield return (object) new WaitForSeconds(0.5f);
        }
      }
    }
    if (this.mShowAnim.Count > 0)
    {
      this.CloseAllLines();
      this.Reset();
      this.PlayWinMusic();
      // Number of celebration passes: 1 for line wins only, 3 for a full-board award, and 4 when
      // the award type's value is 29 or more. The wait is num*3.2+0.2 s; for example, 3 passes
      // gives 9.8 s.
      int num = 1;
      if (this.FullAwardType != EN_AWARD_TYPE.Award_NULL)
      {
        num = 3;
        if ((int) this.FullAwardType >= 29)
          num = 4;
      }
      if (num > 1)
        this.StartShineAnim();
      this.PlayerCelebrate(this.mShowAnim, num);
      yield return (object) new WaitForSeconds(num * 3.2f + 0.2f);
      // When the Mary game follows, it leaves before the final line display and the UI win
      // display.
      if (this.EnterMaryGame)
      {
        this.PreEnterMaryWorld();
        this.ResetAnim();
        yield break;
      }
    }
    // When nothing won, mShowAnim is empty, so every cell gets NORMAL with no border because
    // isShowGray is false.
    this.PlayerNormalCelebrate(this.mShowAnim, false, false);
    this.ShowLine(false, totalLine.ToArray());
    this.mMajorUI.OnShowWin(this.mShowAnim.Count > 0 ? MonoSingletonDes<MajorGameMgr>.Instance().WinGold : 0UL, true);
    this.ResetAnim();
    this.StopShineAnim();
  }

  /// <summary>
  /// Scales the movie by 100. The OnMiddle callback destroys the major UI, enters the Mary game and
  /// hides the board, so the switch happens partway through the movie.
  /// </summary>
  private void PreEnterMaryWorld()
  {
    MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_ENTERMARY);
    this.mMaryMoive = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIMARYMOVIE).GetComponent<UIMaryMovie>();
    ((Component) this.mMaryMoive).transform.localScale = 100f * Vector3.one;
    this.mMaryMoive.Play();
    this.mMaryMoive.OnMiddle = (Action) (() =>
    {
      MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIMAJOR);
      MonoSingletonDes<MaryGameMgr>.Instance().EnterMaryWorld();
      ((Component) this.mMajorGameObject).gameObject.SetActive(false);
    });
  }

  /// <summary>
  /// Silent when MajorDefine.WinMusicDic maps no sound for MaxAwardType.
  /// </summary>
  private void PlayWinMusic()
  {
    if (!MajorDefine.WinMusicDic.ContainsKey(this.MaxAwardType))
      return;
    MusicMngr.Instance().PlayUISound(MajorDefine.WinMusicDic[this.MaxAwardType]);
  }

  /// <summary>
  /// Same decisions as IECheckResult but with no waits, per-line display or win music. Setting
  /// speedEnd stops celebration repeats that are already chained, and all win sounds are stopped
  /// first.
  /// </summary>
  public void ShowResultRightNow()
  {
    this.StopAllCeleMusic();
    this.speedEnd = true;
    this.StopCoroutine("IECheckResult");
    this.mShowAnim.Clear();
    this.PlayCeleAnim();
    if (this.FullAwardType != EN_AWARD_TYPE.Award_NULL)
    {
      Cell[] allcells = new Cell[15];
      for (int index1 = 0; index1 < this.mCells.GetLength(0); ++index1)
      {
        for (int index2 = 0; index2 < this.mCells.GetLength(1); ++index2)
          allcells[index1 * 5 + index2] = this.mCells[index1, index2];
      }
      this.AddIntoCheckArray(allcells);
    }
    List<int> intList = new List<int>();
    using (Dictionary<int, LineAward>.Enumerator enumerator = this.ShowList.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        if (enumerator.Current.Value.isWin)
        {
          intList.Add((int) enumerator.Current.Key);
          Cell[] singleLine = new Cell[5];
          for (int index = 0; index < singleLine.Length; ++index)
            singleLine[index] = this.mCells[MajorDefine.CheckArray[(int) enumerator.Current.Key, index, 0], MajorDefine.CheckArray[(int) enumerator.Current.Key, index, 1]];
          this.CheckLineLocal(singleLine, enumerator.Current.Value);
        }
      }
    }
    if (this.mShowAnim.Count > 0)
    {
      this.CloseAllLines();
      this.Reset();
      if (this.EnterMaryGame)
      {
        this.PreEnterMaryWorld();
        this.ResetAnim();
        return;
      }
    }
    this.PlayerNormalCelebrate(this.mShowAnim, false, false);
    this.ShowLine(false, intList.ToArray());
    if (this.mShowAnim.Count > 0)
      this.mMajorUI.OnShowWin(MonoSingletonDes<MajorGameMgr>.Instance().WinGold, true);
    else
      this.mMajorUI.OnShowWin(0UL, true);
    this.ResetAnim();
    this.StopShineAnim();
  }

  private void StopAllCeleMusic()
  {
    using (Dictionary<EN_AWARD_TYPE, EN_MUSIC_TYPE>.Enumerator enumerator = MajorDefine.WinMusicDic.GetEnumerator())
    {
      while (enumerator.MoveNext())
        MusicMngr.Instance().StopSound(enumerator.Current.Value);
    }
  }

  /// <summary>
  /// Border color depends on the number of cells: 3 gives green, 4 blue, 5 cyan, and any other
  /// count, such as a full board of 15, a random color. Cells not in the list get GARY and no
  /// border.
  /// </summary>
  private void PlayerCelebrate(List<Cell> cellList, int times = 1)
  {
    EN_BORDER_COLOR a = Border.RandomColor;
    if (cellList.Count == 3)
      a = EN_BORDER_COLOR.green;
    else if (cellList.Count == 4)
      a = EN_BORDER_COLOR.blue;
    else if (cellList.Count == 5)
      a = EN_BORDER_COLOR.cyan;
    for (int index1 = 0; index1 < this.mCells.GetLength(0); ++index1)
    {
      for (int index2 = 0; index2 < this.mCells.GetLength(1); ++index2)
      {
        if (cellList.Contains(this.mCells[index1, index2]))
        {
          this.PlaySingleCellCele(this.mCells[index1, index2], a, times);
        }
        else
        {
          this.mCells[index1, index2].PlayState(MajorDefine.GARY);
          this.mCells[index1, index2].HideBorder();
        }
      }
    }
  }

  /// <summary>
  /// Repeats by chaining: each onCelebrateEnd calls this again with times-1 until it reaches 0 or
  /// speedEnd is set. With times 3, CELEBRATE plays three times. Each call replaces any earlier
  /// onCelebrateEnd on the cell.
  /// </summary>
  private void PlaySingleCellCele(Cell cell, EN_BORDER_COLOR color, int times = 1)
  {
    if (times <= 0 || this.speedEnd)
      return;
    cell.ShowBorder(color);
    cell.onCelebrateEnd = (Action<Cell>) (p =>
    {
      int times1 = times;
      int times2 = times1 - 1;
      this.PlaySingleCellCele(cell, color, times2);
    });
    cell.PlayState(MajorDefine.CELEBRATE);
  }

  /// <summary>
  /// Cells in the list get a border and FLASH when isShowBorder is set, or have their border hidden
  /// otherwise, and then get NORMAL either way. Other cells get GARY or NORMAL according to
  /// isShowGray, with no border.
  /// </summary>
  private void PlayerNormalCelebrate(List<Cell> cellList, bool isShowBorder = true, bool isShowGray = true)
  {
    EN_BORDER_COLOR a = Border.RandomColor;
    if (cellList.Count == 3)
      a = EN_BORDER_COLOR.green;
    else if (cellList.Count == 4)
      a = EN_BORDER_COLOR.blue;
    else if (cellList.Count == 5)
      a = EN_BORDER_COLOR.cyan;
    for (int index1 = 0; index1 < this.mCells.GetLength(0); ++index1)
    {
      for (int index2 = 0; index2 < this.mCells.GetLength(1); ++index2)
      {
        if (cellList.Contains(this.mCells[index1, index2]))
        {
          if (isShowBorder)
          {
            this.mCells[index1, index2].ShowBorder(a);
            this.mCells[index1, index2].PlayState(MajorDefine.FLASH);
          }
          else
            this.mCells[index1, index2].HideBorder();
          this.mCells[index1, index2].PlayState(MajorDefine.NORMAL);
        }
        else
        {
          this.mCells[index1, index2].PlayState(isShowGray ? MajorDefine.GARY : MajorDefine.NORMAL);
          this.mCells[index1, index2].HideBorder();
        }
      }
    }
  }

  /// <summary>
  /// Adds to both lists and skips cells already present, so a cell shared by two winning lines
  /// counts once in mShowAnim.
  /// </summary>
  private void AddIntoCheckArray(params Cell[] cell)
  {
    for (int index = 0; index < cell.Length; ++index)
    {
      if (!this.mShowAnim.Contains(cell[index]))
        this.mShowAnim.Add(cell[index]);
      if (!this.mShowAnimSingleLine.Contains(cell[index]))
        this.mShowAnimSingleLine.Add(cell[index]);
    }
  }

  /// <summary>
  /// When fromLeft is 26 or less, its value mod 3 picks the span: 0 gives the first three cells, 1
  /// the first four and 2 all five. For example, fromLeft 7 gives 7 % 3 = 1, which is cells 0–3. A
  /// left match returns, so fromRight is checked only when fromLeft is above 26; it takes the last
  /// three, four or five cells the same way. When both are above 26, nothing is added.
  /// </summary>
  private void CheckLineLocal(Cell[] cellArray, LineAward lineAward)
  {
    this.mShowAnimSingleLine.Clear();
    if ((int) lineAward.fromLeft <= 26)
    {
      switch ((int) lineAward.fromLeft % 3)
      {
        case 0:
          this.AddIntoCheckArray(cellArray[0], cellArray[1], cellArray[2]);
          return;
        case 1:
          this.AddIntoCheckArray(cellArray[0], cellArray[1], cellArray[2], cellArray[3]);
          return;
        case 2:
          this.AddIntoCheckArray(cellArray);
          return;
      }
    }
    if ((int) lineAward.fromRight > 26)
      return;
    switch ((int) lineAward.fromRight % 3)
    {
      case 0:
        this.AddIntoCheckArray(cellArray[2], cellArray[3], cellArray[4]);
        break;
      case 1:
        this.AddIntoCheckArray(cellArray[1], cellArray[2], cellArray[3], cellArray[4]);
        break;
      case 2:
        this.AddIntoCheckArray(cellArray);
        break;
    }
  }
}
