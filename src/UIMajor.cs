/*
 * Drives the slot game's main screen through MajorGameMgr's State. Spin checks money, shows credit
 * minus the nine-line bet, sets WAITFORNET and requests a round. OnSpinBack loads the result into
 * the managers and runs the round. OnShowWin counts the win into the credit, sets money from
 * LastGold, returns to WAIT and, under Auto, spins again. The start button's action depends on
 * State. The record panel fetches only records newer than the last one seen.
 */
using System.Collections;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

/// <summary>
/// 水浒传主界面：押分、开始/停止、自动、中奖记录、返回
/// </summary>
public class UIMajor : MonoBehaviour
{
    /// <summary>
    /// 押注线数
    /// </summary>
    const int LINECOUNT = 9;
    /// <summary>
    /// 得分加到总分的步数
    /// </summary>
    const int SCORESTEPS = 20;

    private UILabel mCredit;
    private UILabel mWin;
    private UILabel mBet;
    private Transform mStart;
    private Transform mAuto;
    private Transform mAutoOn;
    private Transform mAddBet;
    private Transform mReduceBet;
    private Transform mRecord;
    private Transform mRecordPanel;
    private UILabel mRecordList;
    private Transform mBack;
    private Transform mFinger;
    /// <summary>
    /// 得分时再按开始，直接加完
    /// </summary>
    private bool mSpeedScore;

    private MajorGameMgr Mgr
    {
        get
        {
            return MonoSingletonDes<MajorGameMgr>.Instance();
        }
    }

    void Awake()
    {
        mCredit = transform.Find("Credit").GetComponent<UILabel>();
        mWin = transform.Find("Win").GetComponent<UILabel>();
        mBet = transform.Find("Bet").GetComponent<UILabel>();
        mStart = transform.Find("Start");
        mAuto = transform.Find("Auto");
        mAutoOn = transform.Find("Auto/On");
        mAddBet = transform.Find("AddBet");
        mReduceBet = transform.Find("ReduceBet");
        mRecord = transform.Find("Record");
        mRecordPanel = transform.Find("RecordPanel");
        mRecordList = transform.Find("RecordPanel/Label").GetComponent<UILabel>();
        mBack = transform.Find("Back");
        mFinger = transform.Find("Finger");
        Utils.OnClick(mStart, OnStart);
        Utils.OnClick(mAuto, OnAuto);
        Utils.OnClick(mAddBet, go => ChangeBet(1));
        Utils.OnClick(mReduceBet, go => ChangeBet(-1));
        Utils.OnClick(mRecord, OnRecord);
        Utils.OnClick(mBack, OnBack);
        Utils.SetActive(mRecordPanel, false);
        Utils.SetActive(mFinger, true);
        // When coming back from the mini game the managed credit is kept; otherwise it starts from
        // the player's money.
        if (!Mgr.EnterMaryGame)
        {
            Mgr.credit = Singleton<GameMgr>.Instance().Self.Money;
        }
        mWin.text = "0";
        Refresh();
    }

    void Refresh()
    {
        mCredit.text = Mgr.credit.ToString();
        // The bet shown covers all lines, e.g. a base of 10 shows 90.
        mBet.text = (Mgr.CurBaseGold * LINECOUNT).ToString();
        Utils.SetActive(mAutoOn, Mgr.Auto);
    }

    /// <summary>
    /// 开始键：等待时开始一局，滚动时立即停，检查中奖时直接出结果，得分时直接加完
    /// </summary>
    void OnStart(GameObject go)
    {
        switch (Mgr.State)
        {
            case EN_MAJOR_STATE.WAIT:
                Spin();
                break;
            case EN_MAJOR_STATE.SHOWRESULT:
                Mgr.EndGameRightNow();
                break;
            case EN_MAJOR_STATE.CHECK:
                Mgr.ShowResultRightNow();
                break;
            case EN_MAJOR_STATE.GETSCORE:
                // Only sets a flag; the count-up loop in IGetScore sees it and stops early.
                mSpeedScore = true;
                break;
        }
    }

    void OnAuto(GameObject go)
    {
        Mgr.Auto = !Mgr.Auto;
        Refresh();
        // Turning auto on while waiting spins at once. Turning it off mid-round stops the next
        // spin, because IGetScore checks Auto.
        if (Mgr.Auto && Mgr.State == EN_MAJOR_STATE.WAIT)
        {
            Spin();
        }
    }

    void ChangeBet(int add)
    {
        if (Mgr.State != EN_MAJOR_STATE.WAIT)
        {
            return;
        }
        // Steps to the neighbouring entry of RateArray, clamped to its ends. If the current base
        // is not in the array, IndexOf gives -1, so both directions land on index 0.
        int index = Mathf.Clamp(System.Array.IndexOf(MajorDefine.RateArray, Mgr.CurBaseGold) + add, 0, MajorDefine.RateArray.Length - 1);
        Mgr.CurBaseGold = MajorDefine.RateArray[index];
        Refresh();
    }

    void OnBack(GameObject go)
    {
        if (Mgr.State == EN_MAJOR_STATE.WAIT)
        {
            Singleton<GameMgr>.Instance().InstantiateQuitRoomUI();
        }
    }

    /// <summary>
    /// 开始一局：扣押分，请求结果
    /// </summary>
    void Spin()
    {
        ClosFinger();
        Player self = Singleton<GameMgr>.Instance().Self;
        // Converting to ulong before multiplying makes the product use unsigned 64-bit math.
        ulong cost = (ulong)Mgr.CurBaseGold * LINECOUNT;
        if (self.Money < cost)
        {
            Mgr.Auto = false;
            Refresh();
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_UTILSLIMIT_06");
            return;
        }
        Mgr.State = EN_MAJOR_STATE.WAITFORNET;
        // Only the displayed credit is reduced here; the player's Money is overwritten later from
        // LastGold.
        Mgr.credit = self.Money - cost;
        mWin.text = "0";
        Refresh();
        JsonObject js = new JsonObject();
        js["baseGold"] = Mgr.CurBaseGold;
        js["tableID"] = Singleton<GameMgr>.Instance().TableId;
        js["chairID"] = self.ChairId;
        js["roomID"] = Singleton<GameMgr>.Instance().RoomId;
        MonoSingleton<Net>.Instance().Request(RequestPro.waterMarginStart, js, OnSpinBack, true, true);
    }

    /// <summary>
    /// 一局的结果：cells 3行×5列的图标，lines 9条线的中奖，fullAward 全盘奖，maxAward 最大奖，
    /// winGold 赢分，gold 结束后的金币（含小玛丽的赢分），mary 小玛丽每次的结果
    /// </summary>
    void OnSpinBack(JsonObject js)
    {
        // Anything but result 0, including a missing result (read as -1), restores credit from
        // money, stops auto and returns to WAIT.
        if (Utils.GetInt(js, "result", -1) != 0)
        {
            Mgr.Auto = false;
            Mgr.credit = Singleton<GameMgr>.Instance().Self.Money;
            Mgr.State = EN_MAJOR_STATE.WAIT;
            Refresh();
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(Utils.GetString(js, "error", "Connect_Exception"));
            return;
        }
        JsonArray cells = Utils.GetArray(js, "cells");
        for (int i = 0; i < cells.Count; i++)
        {
            // Cells arrive row by row: flat index i goes to row i/5, column i%5, e.g. 7 goes to
            // row 1, column 2.
            Mgr.EndCells[i / 5, i % 5] = Utils.TryParseInt(cells[i]);
        }
        Mgr.ShowList.Clear();
        JsonArray lines = Utils.GetArray(js, "lines");
        for (int i = 0; i < lines.Count; i++)
        {
            JsonObject line = (JsonObject)lines[i];
            LineAward award;
            award.isWin = Utils.GetBool(line, "isWin");
            award.fromLeft = (EN_AWARD_TYPE)Utils.GetInt(line, "fromLeft", (int)EN_AWARD_TYPE.Award_NULL);
            award.fromRight = (EN_AWARD_TYPE)Utils.GetInt(line, "fromRight", (int)EN_AWARD_TYPE.Award_NULL);
            Mgr.ShowList[i] = award;
        }
        Mgr.FullAwardType = (EN_AWARD_TYPE)Utils.GetInt(js, "fullAward", (int)EN_AWARD_TYPE.Award_NULL);
        Mgr.MaxAwardType = (EN_AWARD_TYPE)Utils.GetInt(js, "maxAward", (int)EN_AWARD_TYPE.Award_NULL);
        Mgr.WinGold = Utils.GetULong(js, "winGold");
        // Without "gold" the final total falls back to credit plus win, e.g. 900 + 50 = 950.
        Mgr.LastGold = Utils.GetLong(js, "gold", (long)(Mgr.credit + Mgr.WinGold));
        List<MarySingleRound> mary = new List<MarySingleRound>();
        foreach (object round in Utils.GetArray(js, "mary"))
        {
            mary.Add(new MarySingleRound(round.ToString()));
        }
        MonoSingletonDes<MaryGameMgr>.Instance().mMarySingleRound = mary;
        // The mini game is flagged whenever the server sent at least one round for it.
        Mgr.EnterMaryGame = mary.Count > 0;
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_ROLL);
        Mgr.StartGame();
        Mgr.EndGame();
    }

    /// <summary>
    /// 显示得分并加到总分
    /// </summary>
    /// <param name="win">得分</param>
    /// <param name="continueAuto">自动时接着开始下一局（从小玛丽回来时停在结果上）</param>
    public void OnShowWin(ulong win, bool continueAuto)
    {
        // Without continueAuto, auto is switched off so no next spin starts.
        if (!continueAuto)
        {
            Mgr.Auto = false;
        }
        StartCoroutine(IGetScore(win));
    }

    IEnumerator IGetScore(ulong win)
    {
        mSpeedScore = false;
        mWin.text = win.ToString();
        if (win > 0)
        {
            Mgr.State = EN_MAJOR_STATE.GETSCORE;
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_GETSCORE);
            for (int i = 1; i <= SCORESTEPS && !mSpeedScore; i++)
            {
                // Step i shows credit + win*i/20 in integer math, e.g. credit 1000 and win 200
                // give 1010 at step 1 and 1200 at step 20.
                mCredit.text = (Mgr.credit + win * (ulong)i / SCORESTEPS).ToString();
                yield return new WaitForSeconds(0.05f);
            }
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_GETSCOREEND);
        }
        // The final amounts come from LastGold whatever the count-up reached, so skipping it still
        // ends on the exact total.
        Singleton<GameMgr>.Instance().Self.Money = (ulong)Mgr.LastGold;
        Mgr.credit = (ulong)Mgr.LastGold;
        Refresh();
        Mgr.State = EN_MAJOR_STATE.WAIT;
        if (Mgr.Auto)
        {
            yield return new WaitForSeconds(0.5f);
            // Checked again after the delay because auto may have been turned off or the state
            // changed while waiting.
            if (Mgr.Auto && Mgr.State == EN_MAJOR_STATE.WAIT)
            {
                Spin();
            }
        }
    }

    /// <summary>
    /// 关闭开始键上的提示手指
    /// </summary>
    public void ClosFinger()
    {
        Utils.SetActive(mFinger, false);
    }

    /// <summary>
    /// 中奖记录：只取上次之后的新记录
    /// </summary>
    void OnRecord(GameObject go)
    {
        // The button toggles the panel; records are requested only when it opens.
        bool show = !mRecordPanel.gameObject.activeSelf;
        Utils.SetActive(mRecordPanel, show);
        if (!show)
        {
            return;
        }
        JsonObject js = new JsonObject();
        // Sends the newest time seen so far so that only newer records come back.
        js["time"] = Mgr.LastRecordTime;
        MonoSingleton<Net>.Instance().Request(RequestPro.getWaterMarginRecord, js, OnRecordBack, true, true);
    }

    /// <summary>
    /// records：从旧到新的记录（每条是 RecordMessage 的 json 字符串）
    /// </summary>
    void OnRecordBack(JsonObject js)
    {
        foreach (object record in Utils.GetArray(js, "records"))
        {
            RecordMessage message = new RecordMessage(record.ToString());
            // Records arrive oldest first, so inserting each at the front keeps the list newest
            // first, and LastRecordTime ends at the newest record's time.
            Mgr.RecordMessageList.Insert(0, message);
            Mgr.LastRecordTime = message.time;
        }
        List<string> texts = new List<string>();
        foreach (RecordMessage message in Mgr.RecordMessageList)
        {
            texts.Add(string.Format("{0} {1} {2} {3}", message.time, message.nickName, message.awardType, message.awardNum));
        }
        mRecordList.text = string.Join("\n", texts.ToArray());
    }
}
