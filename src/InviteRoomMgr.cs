/*
 * Runs the client side of the invite room (room 1050). CheckRoomVoucher leads either to a voucher
 * exchange and purchase or straight to the create prompt, and both end in the CreateInviteTable
 * request. Each lookup of a room restarts a countdown clock whose expiry checks again or refreshes
 * the table list. OnRequestJoinRoom checks the stored invite code with the server, then sits the
 * player down, leaving the current room first if needed. The total fish score picks the current
 * level target and the award pool, and OnRequestRankData splits that pool among the top four
 * scores.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using FrameWork;

/// <summary>
/// One ranking row. percentage is the share of TotalAwardAmount in percent, and awardAmount is that
/// share in coins.
/// </summary>
public class InviteRoomRankingData
{
    public string nickName;
    public ulong score;
    public float percentage;
    public ulong awardAmount;

    public InviteRoomRankingData() { }
}


public class InviteRoomMgr : Singleton<InviteRoomMgr>
{
    MallTemplate m_voucherMallTemplate;
    ulong m_totalfishScore = 0;
    /// <summary>
    /// 活动门票道具
    /// </summary>
    public MallTemplate VoucherMallTemplate
    {
        get
        {
            // Loaded lazily and cached once found. It stays null while the mall table lacks the
            // voucher id.
            if (m_voucherMallTemplate == null && TemplateMgr<MallTemplateMgr, MallTemplate>.Dic.CheckID(VOUCHER_MALL_TEMPLATE_ID))
            {
                m_voucherMallTemplate = TemplateMgr<MallTemplateMgr, MallTemplate>.Dic[VOUCHER_MALL_TEMPLATE_ID];
            }
            return m_voucherMallTemplate;
        }
    }


    public const int VOUCHER_MALL_TEMPLATE_ID = 30072;
    /// <summary>
    /// The room id used for sit-down, rank and select-table requests.
    /// </summary>
    public const int INVITE_ROOM_ID = 1050;
    /// <summary>
    /// 邀请玩家进入房间的邀请码
    /// </summary>
    public string InviteCode
    {
        get;
        set;
    }

    /// <summary>
    /// 桌子ID
    /// </summary>
    public int TabelId
    {
        get;
        set;
    }

    /// <summary>
    /// 邀请房间的桌子GameFrameId
    /// </summary>
    public string GameFrameId
    {
        get;
        set;
    }

    /// <summary>
    /// 自身当前关卡的分数目标
    /// </summary>
    public ulong CurrentLevelScore
    {
        get;
        set;
    }

    /// <summary>
    /// 房间红包总额
    /// </summary>
    public ulong TotalAwardAmount
    {
        get;
        set;
    }

    /// <summary>
    /// 房主UID
    /// </summary>
    public int OwnerUid
    {
        get;
        set;
    }


    /// <summary>
    /// 自己的剩余时间
    /// </summary>
    public int LeftTime
    {
        get;
        set;
    }

    /// <summary>
    /// 其它玩家的剩余时间
    /// </summary>
    public int OtherLeftTime
    {
        get;
        set;
    }

    /// <summary>
    /// 它人的邀请码
    /// </summary>
    public string OtherInviteCode
    {
        get;
        set;
    }

    /// <summary>
    /// The setter ignores 0. Any other value recalculates the level target and award pool and,
    /// during play, refreshes the score UI.
    /// </summary>
    public ulong TotalFishScore
    {
        get
        {
            return m_totalfishScore;
        }
        set
        {
            if (value == 0) return;
            OnCalculation(value);
            if (Singleton<GameMgr>.Instance().IsPlaying)
                Utils.Notify(UIGameMsgType.UINotify_Refresh_FishScore, null);
        }
    }

    /// <summary>
    /// Finds the first level, from 1 up to Count - 1, whose FishScore is above the score. Its
    /// FishScore becomes the target and the level below's CoinAward becomes the pool. Example:
    /// level 1 = 1000 (award 10), level 2 = 5000 (award 50). A score of 3000 gives target 5000 and
    /// pool 10, and a score of 500 gives target 1000 and pool 0.
    /// </summary>
    public void OnCalculation(ulong totalFishScore)
    {
        m_totalfishScore = totalFishScore;
        int maxLevel = TemplateMgr<InviteRoomScoreLevelTemplateMgr, InviteRoomScoreLevelTemplate>.Dic.Count - 1;
        ulong tempScore = m_totalfishScore;

        CurrentLevelScore = 0;
        TotalAwardAmount = 0;

        for (int i = 1; i <= maxLevel; i++)
        {

            InviteRoomScoreLevelTemplate function = TemplateMgr<InviteRoomScoreLevelTemplateMgr, InviteRoomScoreLevelTemplate>.Dic[i];
            if (tempScore < function.FishScore)
            {
                CurrentLevelScore = function.FishScore;
                // The first level has no level below it, so the pool stays 0.
                if (i - 1 > 0)
                {
                    TotalAwardAmount = TemplateMgr<InviteRoomScoreLevelTemplateMgr, InviteRoomScoreLevelTemplate>.Dic[i - 1].CoinAward;
                }
                break;
            }
        }

        // A score at or past every level uses the top level's target and award. In the example
        // above, 6000 gives target 5000 and pool 50.
        if (CurrentLevelScore == 0)
        {
            InviteRoomScoreLevelTemplate function = TemplateMgr<InviteRoomScoreLevelTemplateMgr, InviteRoomScoreLevelTemplate>.Dic[maxLevel];
            CurrentLevelScore = function.FishScore;
            TotalAwardAmount = function.CoinAward;
        }

    }

    public void CheckRoomVoucher()
    {
        // With none of item 4601 in the bag, the player is offered an exchange. With the item, the
        // player goes straight to the create prompt.
        if (Singleton<Bag>.Instance().GetItemNum(4601) <= 0)
        {
            PopObj pop = new PopObj();
            pop.Type = PopType.Button2PopView;
            pop.TextKey = "TEXT_INVITEROOM_POP";
            // The popup argument is the cost count followed by the cost item's name.
            pop.args = new string[] { string.Format("{0}{1}", VoucherMallTemplate.CostItemNums, TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[VoucherMallTemplate.CostItemId].Name) };
            pop.okKey = "TEXT_INVITEROOM_POP_01";
            pop.cancelKey = "TEXT_INVITEROOM_POP_02";
            pop.CallBack = (o) =>
            {
                ExchangeVoucher();
            };

            Singleton<UIPopsMgr>.Instance().CreatePop(pop);
        }
        else
        {
            AskForCreateRoom();
        }
    }

    void AskForCreateRoom()
    {
        PopObj pop = new PopObj();
        pop.Type = PopType.Button2PopView;
        pop.TextKey = "TEXT_INVITEROOM_POP_03";
        pop.CallBack = (o) =>
        {
            OnRequestCreateRoom();
        };

        Singleton<UIPopsMgr>.Instance().CreatePop(pop);
    }

    void ExchangeVoucher()
    {
        // The purchase request runs only after StartExchange calls back, and a successful purchase
        // goes on to create the room.
        Singleton<ExchangeShop>.Instance().StartExchange(VoucherMallTemplate, () =>
        {
            JsonObject js = new JsonObject();
            js["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
            js["goodsId"] = VoucherMallTemplate.ID;
            MonoSingleton<Net>.Instance().Request(RequestPro.buyGoodsFromShop, js, (JsonObject jo) =>
            {
                buyGoodsFromShop bgfs = new buyGoodsFromShop(jo);
                if (bgfs.AnalysisDone && bgfs.result)
                {
                    OnRequestCreateRoom();
                }
                else
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_LACK_OF_ITEM", Localization.Get(bgfs.message));
                }
            });
        });
    }

    // 创建或重进已创建的房间
    void OnRequestCreateRoom()
    {
        JsonObject js = new JsonObject();
        // Sends an empty request body. On success the code and clock are stored, the page switches
        // to already-created, and the bag refreshes only when props come back.
        MonoSingleton<Net>.Instance().Request(RequestPro.CreateInviteTable, js, (JsonObject jo) =>
        {
            CreateInviteTable res = new CreateInviteTable(jo);
            if (res.result == 0)
            {
                InviteCode = res.inviteCode;
                ResetInviteRoomClock(res.leftSecond);
                Utils.Notify(UIGameMsgType.UINotify_Switch_InviteRoomCreate, UIInviteRoomCreate.PageType.ALREADY_CREATED);

                if (res.props != null)
                {
                    Singleton<Bag>.Instance().Refresh(res.props);
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Response_Success, null);
                }
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(res.message);
            }
        });
    }

    /// <summary>
    /// Looks up the player's own room. If found, the code and clock are stored. If not, voucher
    /// mode goes to the create prompt and otherwise the create-or-join page is shown.
    /// </summary>
    public void CheckRoomExist(bool isUseVoucher = false)
    {
        JsonObject js = new JsonObject();
        MonoSingleton<Net>.Instance().Request(RequestPro.FindInviteTableByUid, js, (JsonObject jo) =>
        {
            FindInviteTableByUid res = new FindInviteTableByUid(jo);
            if (res.result == 0)
            {
                InviteCode = res.inviteCode;
                ResetInviteRoomClock(res.leftSecond);
                Utils.Notify(UIGameMsgType.UINotify_Switch_InviteRoomCreate, UIInviteRoomCreate.PageType.ALREADY_CREATED);
            }
            else if (isUseVoucher)
            {
                AskForCreateRoom();
            }
            else
            {
                Utils.Notify(UIGameMsgType.UINotify_Switch_InviteRoomCreate, UIInviteRoomCreate.PageType.CREATE_OR_JOIN);
            }
        });
    }

    /// <summary>
    /// uid -1 means the local player's room and fills InviteCode, LeftTime and the own clock. Any
    /// other uid fills the Other* fields and their clock instead. The callback gets true when found
    /// and false otherwise.
    /// </summary>
    public void JustOwnRoomExist(Action<bool> at = null, int uid = -1)
    {
        JsonObject js = new JsonObject();
        if (uid != -1) js["uid"] = uid;

        MonoSingleton<Net>.Instance().Request(RequestPro.FindInviteTableByUid, js, (JsonObject jo) =>
        {
            FindInviteTableByUid res = new FindInviteTableByUid(jo);
            if (res.result == 0)
            {
                if (uid != -1)
                {
                    OtherLeftTime = res.leftSecond;
                    OtherInviteCode = res.inviteCode;
                    ResetOtherInviteRoomClock(res.leftSecond);
                }
                else
                {
                    InviteCode = res.inviteCode;
                    LeftTime = res.leftSecond;
                    ResetInviteRoomClock(res.leftSecond);
                }

                if (at != null)
                {
                    at(true);
                }
            }
            else if (at != null)
            {
                at(false);
            }
        });
    }

    void ResetInviteRoomClock(int leftSecond)
    {
        // A positive time restarts the countdown, and on expiry the own room's existence is
        // checked again. Zero or less stops the clock.
        if (leftSecond > 0)
        {
            Clock.CreateClock(EN_CLOCK_TYPE.INVITEROOM, leftSecond, null, (o) =>
            {
                 // 倒计时结束后尝试检测创建的房间是否存在
                 CheckRoomExist();
             });
        }
        else
        {
            Clock.StopClock(EN_CLOCK_TYPE.INVITEROOM);
        }
    }

    void ResetOtherInviteRoomClock(int leftSecond)
    {
        // When another player's room time runs out, the select-table view is rebuilt, but only if
        // it is currently shown.
        if (leftSecond > 0)
        {
            Clock.CreateClock(EN_CLOCK_TYPE.OTHERINVITEROOM, leftSecond, null, (o) =>
            {
                 // 倒计时结束后刷新正在显示的选桌界面
                 if (MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.NUCLEARWARSELECTTAB))
                {
                    Singleton<RoomMgr>.Instance().GetSelectRoomData(INVITE_ROOM_ID, tableDic =>
                    {
                        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.NUCLEARWARSELECTTAB).GetComponent<UINuclearWarSelectTab>().InitView(INVITE_ROOM_ID, tableDic, false);
                    });
                }
             });
        }
        else
        {
            Clock.StopClock(EN_CLOCK_TYPE.OTHERINVITEROOM);
        }
    }

    /// <summary>
    /// The server checks the stored InviteCode, not CheckCode, so InviteCode must be set first. A
    /// non-empty CheckCode must then equal InviteCode. ChairdId is passed straight to
    /// RequestSitdown.
    /// </summary>
    public void OnRequestJoinRoom(int ChairdId = 65535,string CheckCode="")
    {
        JsonObject js = new JsonObject();
        js["code"] = InviteCode;
        MonoSingleton<Net>.Instance().Request(RequestPro.VerifyInviteCode, js, (JsonObject jo) =>
        {
            // Sent before the result is checked, so it fires on failure too.
            Utils.Notify(UIGameMsgType.UINotify_Switch_SelectTable, null);
            VerifyInviteCode res = new VerifyInviteCode(jo);
            if (res.result == 0)
            {
                // 检测邀请码是否与当前房间匹配，若匹配是可以进入的
                if (!string.IsNullOrEmpty(CheckCode))
                {
                    // 不匹配则提示错误
                    if (InviteCode != CheckCode)
                    {
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop("邀请码错误");
                        return;
                    }
                }

                GameFrameId = res.gameFrameId;
                TabelId = res.tableID;
                
                // A player already in a room leaves it first and sits down in the callback.
                if (Singleton<GameMgr>.Instance().IsPlaying)
                {
                    MonoSingleton<NetMgr>.Instance().OnQuitFromRoom(() =>
                    {
                        MonoSingleton<NetMgr>.Instance().RequestSitdown(INVITE_ROOM_ID, null, TabelId, GameFrameId,-1, string.Empty, ChairdId);
                    });
                }
                else
                {
                    MonoSingleton<NetMgr>.Instance().RequestSitdown(INVITE_ROOM_ID, null, TabelId, GameFrameId, -1, string.Empty, ChairdId);
                }
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(res.message);
            }
        });
    }

    /// <summary>
    /// Keyed by uid. It is cleared at the start of each request, so readers see it empty until the
    /// response arrives.
    /// </summary>
    public Dictionary<int, InviteRoomRankingData> RankingDataDic = new Dictionary<int, InviteRoomRankingData>();
    public void OnRequestRankData(Action action = null)
    {
        RankingDataDic.Clear();

        JsonObject js = new JsonObject();
        js["roomID"] = INVITE_ROOM_ID;
        js["tableID"] = Singleton<GameMgr>.Instance().TableId;
        MonoSingleton<Net>.Instance().Request(RequestPro.RequestInviteRankData, js, (JsonObject jo) =>
        {
            RequestInviteRankData res = new RequestInviteRankData(jo);
            if (res.result == 0)
            {
                ulong totalScore = 0;
                int index = 0;
                // 添加数据
                res.rankData.ForEach(s =>
                {
                    JsonObject temp = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(s.ToString());
                    // Rows with a score of 0 are dropped before they are counted. index counts
                    // only kept rows, so totalScore sums the first four kept scores.
                    if (temp.GetULong("score", 0u) <= 0)
                        return;

                    InviteRoomRankingData tempData = new InviteRoomRankingData();

                    int uid = temp.GetInt("uid", -1);
                    tempData.nickName = temp.GetString("nickName");
                    tempData.score = temp.GetULong("score", 0u);
                    // The room owner starts with a 10 percent bonus and everyone else with 0.
                    tempData.percentage = Singleton<InviteRoomMgr>.Instance().OwnerUid == uid ? 10 : 0;
                    tempData.awardAmount = 0;

                    RankingDataDic.Add(temp.GetInt("uid", -1), tempData);
                    if (index++ < 4)
                    {
                        totalScore += temp.GetULong("score", 0u);
                    }

                });

                // 计算数据
                if (totalScore > 0)
                {
                    index = 0;
                    float lastValue = 100;
                    ulong lastAwardV = TotalAwardAmount;

                    // Only the first four enumerated entries get a share. Any later entries keep
                    // their base percentage and an award of 0.
                    foreach (int uid in RankingDataDic.Keys)
                    {
                        if (++index > 4)
                        {
                            break;
                        }

                        // Each row before the last of the four (or the last row, if there are
                        // fewer) gets score/total × 90, formatted to two decimals and added to its
                        // base, and an award of pool × percent / 100 rounded. Example: scores 600,
                        // 300, 100 with pool 1000 and no owner give 54 % / 540 and 27 % / 270.
                        if (index < RankingDataDic.Count && index < 4)
                        {
                            RankingDataDic[uid].percentage += Utils.TryParseFloat(string.Format("{0:F}", (float)RankingDataDic[uid].score / (float)totalScore * 100f * 0.9));
                            RankingDataDic[uid].awardAmount = Utils.TryParseUlong(string.Format("{0:0}", (float)TotalAwardAmount * RankingDataDic[uid].percentage * 0.01));

                            lastValue -= RankingDataDic[uid].percentage;
                            lastAwardV -= RankingDataDic[uid].awardAmount;
                        }
                        else
                        {
                            // The closing row gets whatever is left, so the shares add up to 100
                            // and the awards to the pool. In the example above, the third row gets
                            // 19 % and 190.
                            RankingDataDic[uid].percentage = lastValue;
                            RankingDataDic[uid].awardAmount = lastAwardV;
                        }
                    }
                }

                // The callback runs only after a successful response, even when all scores were 0.
                if (action != null)
                {
                    action();
                }
            }
            else
            {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(res.message);
            }
        });
    }
}
