/*
 * Drives the client side of the pearl oyster lucky draw. A capture push resets Data and the stake
 * caps and opens either the item-stake view or the chip view; stake, guess, award and lucky-player
 * requests all use one request type tagged by an action field and share CheckResult for error
 * pops. Guess outcomes arrive as a separate push that updates DrawResult, ResultNumber and the win
 * count. Auto fire is paused when a capture arrives and resumed on a loss or when the award is
 * claimed.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;

/// <summary>
/// 珍珠蚌抽奖：捕获珍珠蚌后（推送 onLuckPearlOyster）押注、猜大小（结果推送 onLuckPearlOysterState），
/// 最多连猜3次，领奖后服务器推送 onGetAwards。请求都走 pearlLuckDraw，用 LuckDrawAction 区分
/// </summary>
public class PearlLuckDrawMgr : Singleton<PearlLuckDrawMgr>
{
    public EN_MUSIC_TYPE m_preBGM;

    /// <summary>
    /// 本次抽奖数据
    /// </summary>
    public PearlOysterData Data { get; private set; }

    /// <summary>
    /// 开出的珍珠数
    /// </summary>
    public int ResultNumber { get; private set; }

    /// <summary>
    /// LuckDrawResult.Win / Lose
    /// </summary>
    public int DrawResult { get; private set; }

    /// <summary>
    /// Server-given stake caps keyed by item id; cleared on every capture, so caps never carry over
    /// between draws.
    /// </summary>
    private Dictionary<int, int> m_maxStake = new Dictionary<int, int>();

    public PearlLuckDrawMgr()
    {
        Data = new PearlOysterData();
    }

    /// <summary>
    /// 捕获珍珠蚌：{ gold, gunValue, stakeItemId, stakeIdList:[道具Id], maxStake:{道具Id:最多押注数} }
    /// </summary>
    public void OnLuckPearlOyster(JsonObject jo)
    {
        // A fresh object per capture, so missing gold or stakeItemId keys fall back to the new
        // object's defaults, not the previous draw's values.
        Data = new PearlOysterData();
        Data.Gold = Utils.GetInt(jo, "gold", Data.Gold);
        Data.GunValue = Utils.GetInt(jo, "gunValue", 0);
        Data.StakeItemId = Utils.GetInt(jo, "stakeItemId", Data.StakeItemId);
        Utils.GetArray(jo, "stakeIdList").ForEach(id => Data.StakeIdList.Add(Utils.TryParseInt(id)));
        m_maxStake.Clear();
        Utils.ForEach(Utils.GetJson(jo, "maxStake"), (string k, object v) => m_maxStake[Utils.TryParseInt(k)] = Utils.TryParseInt(v));

        Utils.Notify(UIGameMsgType.UINotify_PauseAutoFire, true);
        // A non-empty stake list opens the item-stake screen first; otherwise the chip view opens
        // directly.
        if (Data.StakeIdList.Count > 0)
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UILUCKDRAWBEFORE).GetComponent<UILuckDrawBefore>().initView();
        }
        else
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPEARLINCREASECHIPS).GetComponent<UIPearlIncreaseChips>().InitView();
        }
    }

    /// <summary>
    /// 猜大小的结果：{ result: 1 赢 0 输, number: 开出的珍珠数 }
    /// </summary>
    public void OnLuckPearlOysterState(JsonObject jo)
    {
        // A missing result counts as a loss, which also resumes auto fire.
        DrawResult = Utils.GetInt(jo, "result", LuckDrawResult.Lose);
        ResultNumber = Utils.GetInt(jo, "number", 0);
        if (DrawResult == LuckDrawResult.Win)
        {
            // Only wins raise DrawTimes; a loss leaves it unchanged.
            Data.DrawTimes++;
        }
        else
        {
            Utils.Notify(UIGameMsgType.UINotify_PauseAutoFire, false);
        }
        Utils.Notify(UIGameMsgType.UINotify_PearlLuckDrawResult);
    }

    public int GetMaxStakeItemCount()
    {
        return GetMaxStakeItemCount(Data.StakeItemId);
    }

    /// <summary>
    /// 道具最多可押注数：服务器给的上限，没有给时为背包里的数量
    /// </summary>
    public int GetMaxStakeItemCount(int itemId)
    {
        int max;
        // A server cap takes precedence over the bag count; e.g. a cap of 5 with 12 in the bag
        // returns 5.
        if (m_maxStake.TryGetValue(itemId, out max))
            return max;
        return Singleton<Bag>.Instance().GetItemNum(itemId);
    }

    /// <summary>
    /// 押注当前道具
    /// </summary>
    public void Stake(int count)
    {
        // The callback opens the guess view only after the server accepts the stake.
        Stake(Data.StakeItemId, count, () =>
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPEARLLUCKDRAW).GetComponent<UIPearlLuckDraw>().InitView();
        });
    }

    /// <summary>
    /// 押注：1001（金币）表示只押本次获得的金币
    /// </summary>
    public void Stake(int itemId, int count, Action action)
    {
        JsonObject jo = CreateRequest(LuckDrawAction.Stake);
        jo["itemId"] = itemId;
        jo["count"] = count;
        MonoSingleton<Net>.Instance().Request(RequestPro.pearlLuckDraw, jo, js =>
        {
            if (!CheckResult(js))
                return;
            // Item and count are recorded only on success; a gold stake stores count 0 because,
            // per the summary, it stakes only this capture's gold rather than a bag quantity.
            Data.StakeItemId = itemId;
            Data.StakeCount = itemId == SpecialItemId.Gold ? 0 : count;
            if (action != null)
                action();
        });
    }

    /// <summary>
    /// 猜大小：1 大 0 小
    /// </summary>
    public void Gambling(int guess)
    {
        JsonObject jo = CreateRequest(LuckDrawAction.Gambling);
        jo["guess"] = guess;
        // The response is only checked for errors; the win or loss itself arrives through
        // OnLuckPearlOysterState.
        MonoSingleton<Net>.Instance().Request(RequestPro.pearlLuckDraw, jo, js => CheckResult(js));
    }

    /// <summary>
    /// 结束抽奖并领取当前奖励
    /// </summary>
    public void GetAward()
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.pearlLuckDraw, CreateRequest(LuckDrawAction.GetAward), js => CheckResult(js));
        // Auto fire resumes as soon as the request is sent, without waiting for the response.
        Utils.Notify(UIGameMsgType.UINotify_PauseAutoFire, false);
    }

    /// <summary>
    /// 连胜3次后领奖，奖励由推送 onGetAwards 展示
    /// </summary>
    public void ShowWinAwards()
    {
        GetAward();
    }

    /// <summary>
    /// 最近的中奖玩家：{ players: [ { uid, nickName, award:{道具Id:数量} } ] }
    /// </summary>
    public void GetLuckPlayers(Action<Queue<LuckPlayer>> action)
    {
        MonoSingleton<Net>.Instance().Request(RequestPro.pearlLuckDraw, CreateRequest(LuckDrawAction.GetLuckPlayers), js =>
        {
            Queue<LuckPlayer> players = new Queue<LuckPlayer>();
            Utils.GetArray(js, "players").ForEach(p =>
            {
                // Each array entry is reparsed from its string form into a JsonObject before its
                // fields are read.
                JsonObject info = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(p.ToString());
                LuckPlayer player = new LuckPlayer();
                player.uid = Utils.GetInt(info, "uid", -1);
                player.nickName = Utils.GetString(info, "nickName", string.Empty);
                player.awards = Item.CreateItemListFromJson(Utils.GetJson(info, "award"));
                players.Enqueue(player);
            });
            // The response's result code is not checked here, so the callback runs on every
            // response.
            action(players);
        });
    }

    private JsonObject CreateRequest(int action)
    {
        JsonObject jo = new JsonObject();
        jo["action"] = action;
        return jo;
    }

    private bool CheckResult(JsonObject js)
    {
        // A missing result counts as failure (-1); any non-zero code pops a message looked up with
        // the POPS_PEARL_ prefix.
        int result = Utils.GetInt(js, "result", -1);
        if (result != 0)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop(Utils.GetResponseMessage(result, "POPS_PEARL_", string.Empty));
        }
        return result == 0;
    }
}
