/*
 * Exposes the static members of RequestPro to Lua through xLua, plus a way to construct RequestPro
 * instances from Lua scripts. __Register runs once per Lua state: it registers an empty instance
 * side, then opens the class table, copies each listed static value into it under a fixed string
 * key, and closes the table. Every RegisterObject call relies on the stack layout
 * BeginClassRegister leaves behind, so the calls must stay between BeginClassRegister and
 * EndClassRegister. When Lua calls the class table as a function, __CreateInstance runs and
 * accepts only a call with no extra arguments, creating a new RequestPro and pushing it back.
 * Static values are copied into the table once, when __Register runs.
 */
using System;

namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    /// <summary>
    /// Holds only static members; xLua looks it up by type and calls __Register while loading the
    /// Lua bindings for RequestPro.
    /// </summary>
    public class RequestProWrap
    {
        private static XLua.LuaDLL.lua_CSFunction cpx;
        
        public RequestProWrap()
        {
        }
        
        /// <summary>
        /// Builds the Lua-side view of RequestPro on the state L. The instance metatable gets no
        /// members. The class table gets 227 named static values, and its constructor is
        /// __CreateInstance. It must run before Lua code touches RequestPro on that state, and it
        /// leaves the Lua stack as it found it once EndClassRegister has popped the tables pushed
        /// by BeginClassRegister.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            // Each Lua state has its own ObjectTranslator in the pool. Pushing values through the
            // translator of a different state would give userdata that L cannot resolve.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(RequestPro);
            // The zeros declare no metamethods, instance methods, getters or setters, so a
            // RequestPro userdata in Lua exposes no members through this wrap. The -1 passes no
            // explicit type id to the library.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
            
            // The null arguments leave the instance metatable without custom method, getter or
            // setter tables, or indexer fallbacks. This matches the zero counts passed to
            // BeginObjectRegister.
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // 228 only sizes the new class table up front. It is one more than the 227
            // RegisterObject calls below, and the extra slot covers the UnderlyingSystemType entry
            // xLua stores there itself. A mismatch after adding or removing entries costs a table
            // resize, not correctness. The two zero counts mean no static getters or setters, so
            // every name below is read by Lua as a plain table value.
            Utils.BeginClassRegister(type, L, __CreateInstance, 228, 0, 0);
            // After BeginClassRegister, xLua leaves four tables on the stack, and -4 is the class
            // table below its metatable, getter table and setter table. The string is the key Lua
            // scripts index, such as RequestPro.requsetNewEntry, and it is independent of the C#
            // member name. Renaming the member alone breaks the C# build, and changing the string
            // alone breaks every Lua script using the old key.
            Utils.RegisterObject(L, translator, -4, "requsetNewEntry", RequestPro.requsetNewEntry);
            // Each call pushes the key and the member's current value through the translator, then
            // stores them in the class table. The stored entry does not follow later reassignment
            // of the C# member, because no static getter is registered to read it again.
            Utils.RegisterObject(L, translator, -4, "reconnetEntry", RequestPro.reconnetEntry);
            Utils.RegisterObject(L, translator, -4, "entry", RequestPro.entry);
            Utils.RegisterObject(L, translator, -4, "testForCharge", RequestPro.testForCharge);
            Utils.RegisterObject(L, translator, -4, "getRoomList", RequestPro.getRoomList);
            Utils.RegisterObject(L, translator, -4, "entryRoom", RequestPro.entryRoom);
            Utils.RegisterObject(L, translator, -4, "getRoomDetail", RequestPro.getRoomDetail);
            Utils.RegisterObject(L, translator, -4, "enterPrizeRoomAgain", RequestPro.enterPrizeRoomAgain);
            Utils.RegisterObject(L, translator, -4, "cancelRegistration", RequestPro.cancelRegistration);
            Utils.RegisterObject(L, translator, -4, "requestSitDown", RequestPro.requestSitDown);
            // Each entry is self-contained, so the order of these calls has no effect on the
            // result. An entry can be added or removed on its own, as long as it stays before
            // EndClassRegister.
            Utils.RegisterObject(L, translator, -4, "gunShoot", RequestPro.gunShoot);
            Utils.RegisterObject(L, translator, -4, "gunSkill", RequestPro.gunSkill);
            Utils.RegisterObject(L, translator, -4, "NotifyBossPosition", RequestPro.NotifyBossPosition);
            Utils.RegisterObject(L, translator, -4, "hurtFish", RequestPro.hurtFish);
            Utils.RegisterObject(L, translator, -4, "hurtFishBySkill", RequestPro.hurtFishBySkill);
            Utils.RegisterObject(L, translator, -4, "buySkill", RequestPro.buySkill);
            Utils.RegisterObject(L, translator, -4, "leaveRoom", RequestPro.leaveRoom);
            Utils.RegisterObject(L, translator, -4, "leaveServer", RequestPro.leaveServer);
            Utils.RegisterObject(L, translator, -4, "registration", RequestPro.registration);
            Utils.RegisterObject(L, translator, -4, "getWaterMarginRecord", RequestPro.getWaterMarginRecord);
            Utils.RegisterObject(L, translator, -4, "waterMarginStart", RequestPro.waterMarginStart);
            Utils.RegisterObject(L, translator, -4, "getWelfareAwardData", RequestPro.getWelfareAwardData);
            Utils.RegisterObject(L, translator, -4, "getWelfareAward", RequestPro.getWelfareAward);
            Utils.RegisterObject(L, translator, -4, "getMonthCardData", RequestPro.getMonthCardData);
            Utils.RegisterObject(L, translator, -4, "getMonthCardAward", RequestPro.getMonthCardAward);
            Utils.RegisterObject(L, translator, -4, "dealLateAction", RequestPro.dealLateAction);
            // Lua table keys are compared exactly, so Lua scripts must match the capitalisation
            // shown here, for example SendChatMsgNew, to reach the value.
            Utils.RegisterObject(L, translator, -4, "SendChatMsgNew", RequestPro.SendChatMsgNew);
            Utils.RegisterObject(L, translator, -4, "FreeChatSetting", RequestPro.FreeChatSetting);
            Utils.RegisterObject(L, translator, -4, "SendPublicChatMsgNew", RequestPro.SendPublicChatMsgNew);
            Utils.RegisterObject(L, translator, -4, "RequestInviteRankData", RequestPro.RequestInviteRankData);
            Utils.RegisterObject(L, translator, -4, "GetMatchRoomStatus", RequestPro.GetMatchRoomStatus);
            Utils.RegisterObject(L, translator, -4, "DailySupplyPackage", RequestPro.DailySupplyPackage);
            Utils.RegisterObject(L, translator, -4, "GetNewPlayAccRechange", RequestPro.GetNewPlayAccRechange);
            Utils.RegisterObject(L, translator, -4, "ModifyPlayerInfo", RequestPro.ModifyPlayerInfo);
            Utils.RegisterObject(L, translator, -4, "GetLimitFaceInfo", RequestPro.GetLimitFaceInfo);
            Utils.RegisterObject(L, translator, -4, "GetPagePermission", RequestPro.GetPagePermission);
            Utils.RegisterObject(L, translator, -4, "UseProp", RequestPro.UseProp);
            Utils.RegisterObject(L, translator, -4, "buyBattery", RequestPro.buyBattery);
            Utils.RegisterObject(L, translator, -4, "changeEquipment", RequestPro.changeEquipment);
            Utils.RegisterObject(L, translator, -4, "getAllChargeStatus", RequestPro.getAllChargeStatus);
            Utils.RegisterObject(L, translator, -4, "gianGoodsByCost", RequestPro.gianGoodsByCost);
            Utils.RegisterObject(L, translator, -4, "getEquipmentList", RequestPro.getEquipmentList);
            Utils.RegisterObject(L, translator, -4, "equipmentLevelUp", RequestPro.equipmentLevelUp);
            Utils.RegisterObject(L, translator, -4, "equipmentSkillLevelUp", RequestPro.equipmentSkillLevelUp);
            Utils.RegisterObject(L, translator, -4, "equipmentSkillGetAward", RequestPro.equipmentSkillGetAward);
            Utils.RegisterObject(L, translator, -4, "equipmentGunAward", RequestPro.equipmentGunAward);
            Utils.RegisterObject(L, translator, -4, "playersBack", RequestPro.playersBack);
            Utils.RegisterObject(L, translator, -4, "packageCode", RequestPro.packageCode);
            Utils.RegisterObject(L, translator, -4, "recommendHomePage", RequestPro.recommendHomePage);
            Utils.RegisterObject(L, translator, -4, "getAchievementList", RequestPro.getAchievementList);
            Utils.RegisterObject(L, translator, -4, "changeAchievement", RequestPro.changeAchievement);
            Utils.RegisterObject(L, translator, -4, "achievementPlayed", RequestPro.achievementPlayed);
            Utils.RegisterObject(L, translator, -4, "recommendToFriends", RequestPro.recommendToFriends);
            Utils.RegisterObject(L, translator, -4, "beRecommend", RequestPro.beRecommend);
            Utils.RegisterObject(L, translator, -4, "buyGoodsFromShop", RequestPro.buyGoodsFromShop);
            Utils.RegisterObject(L, translator, -4, "donateByNickName", RequestPro.donateByNickName);
            Utils.RegisterObject(L, translator, -4, "queryDailyChargeInfo", RequestPro.queryDailyChargeInfo);
            Utils.RegisterObject(L, translator, -4, "preventAddiction", RequestPro.preventAddiction);
            Utils.RegisterObject(L, translator, -4, "queryPreventAddictionInfo", RequestPro.queryPreventAddictionInfo);
            Utils.RegisterObject(L, translator, -4, "useMultiProps", RequestPro.useMultiProps);
            Utils.RegisterObject(L, translator, -4, "getExchangeGoods", RequestPro.getExchangeGoods);
            Utils.RegisterObject(L, translator, -4, "getExchangeRecord", RequestPro.getExchangeRecord);
            Utils.RegisterObject(L, translator, -4, "getRookiePackageID", RequestPro.getRookiePackageID);
            Utils.RegisterObject(L, translator, -4, "checkVipLevel", RequestPro.checkVipLevel);
            Utils.RegisterObject(L, translator, -4, "getImage", RequestPro.getImage);
            Utils.RegisterObject(L, translator, -4, "clickImagePiece", RequestPro.clickImagePiece);
            Utils.RegisterObject(L, translator, -4, "getImageAward", RequestPro.getImageAward);
            Utils.RegisterObject(L, translator, -4, "checkPlayerNickName", RequestPro.checkPlayerNickName);
            Utils.RegisterObject(L, translator, -4, "KickPlayer", RequestPro.KickPlayer);
            Utils.RegisterObject(L, translator, -4, "NuclearCompose", RequestPro.NuclearCompose);
            Utils.RegisterObject(L, translator, -4, "GetFiveYuanBill", RequestPro.GetFiveYuanBill);
            Utils.RegisterObject(L, translator, -4, "RequestGetRealHf", RequestPro.RequestGetRealHf);
            Utils.RegisterObject(L, translator, -4, "gainAlms", RequestPro.gainAlms);
            Utils.RegisterObject(L, translator, -4, "gainDailyReward", RequestPro.gainDailyReward);
            Utils.RegisterObject(L, translator, -4, "gainBoxReward", RequestPro.gainBoxReward);
            Utils.RegisterObject(L, translator, -4, "gainOnLineReward", RequestPro.gainOnLineReward);
            Utils.RegisterObject(L, translator, -4, "gainPanReward", RequestPro.gainPanReward);
            Utils.RegisterObject(L, translator, -4, "panRewardBigHistory", RequestPro.panRewardBigHistory);
            Utils.RegisterObject(L, translator, -4, "isXinShou", RequestPro.isXinShou);
            Utils.RegisterObject(L, translator, -4, "FishKingGetAward", RequestPro.FishKingGetAward);
            Utils.RegisterObject(L, translator, -4, "getAllMissions", RequestPro.getAllMissions);
            Utils.RegisterObject(L, translator, -4, "getRookieMissionId", RequestPro.getRookieMissionId);
            // This key differs from the GetMissionAward entry further down only in case. Lua keys
            // are case-sensitive, so the two are separate entries holding separate member values,
            // and neither overwrites the other.
            Utils.RegisterObject(L, translator, -4, "getMissionAward", RequestPro.getMissionAward);
            Utils.RegisterObject(L, translator, -4, "share", RequestPro.share);
            Utils.RegisterObject(L, translator, -4, "addPush", RequestPro.addPush);
            Utils.RegisterObject(L, translator, -4, "quitPush", RequestPro.quitPush);
            Utils.RegisterObject(L, translator, -4, "eliminationStartLevel", RequestPro.eliminationStartLevel);
            Utils.RegisterObject(L, translator, -4, "eliminationFinishLevel", RequestPro.eliminationFinishLevel);
            Utils.RegisterObject(L, translator, -4, "eliminationGetRankInfo", RequestPro.eliminationGetRankInfo);
            Utils.RegisterObject(L, translator, -4, "eliminationDropProps", RequestPro.eliminationDropProps);
            Utils.RegisterObject(L, translator, -4, "eliminationGainTotalScoreAward", RequestPro.eliminationGainTotalScoreAward);
            Utils.RegisterObject(L, translator, -4, "getSkillInfo", RequestPro.getSkillInfo);
            Utils.RegisterObject(L, translator, -4, "changeSkill", RequestPro.changeSkill);
            Utils.RegisterObject(L, translator, -4, "upgradeSkill", RequestPro.upgradeSkill);
            Utils.RegisterObject(L, translator, -4, "requestActiveRoll", RequestPro.requestActiveRoll);
            Utils.RegisterObject(L, translator, -4, "requestExchange", RequestPro.requestExchange);
            Utils.RegisterObject(L, translator, -4, "RequirLuckyPackets", RequestPro.RequirLuckyPackets);
            Utils.RegisterObject(L, translator, -4, "openLuckyAward", RequestPro.openLuckyAward);
            Utils.RegisterObject(L, translator, -4, "requestRank", RequestPro.requestRank);
            Utils.RegisterObject(L, translator, -4, "rotatingDisk", RequestPro.rotatingDisk);
            Utils.RegisterObject(L, translator, -4, "getGroundInfo", RequestPro.getGroundInfo);
            Utils.RegisterObject(L, translator, -4, "dealLuckyDraw", RequestPro.dealLuckyDraw);
            Utils.RegisterObject(L, translator, -4, "CreateInviteTable", RequestPro.CreateInviteTable);
            Utils.RegisterObject(L, translator, -4, "VerifyInviteCode", RequestPro.VerifyInviteCode);
            Utils.RegisterObject(L, translator, -4, "FindInviteTableByUid", RequestPro.FindInviteTableByUid);
            Utils.RegisterObject(L, translator, -4, "RiskControl", RequestPro.RiskControl);
            Utils.RegisterObject(L, translator, -4, "FishKingNextTime", RequestPro.FishKingNextTime);
            Utils.RegisterObject(L, translator, -4, "FishKingRoomInfo", RequestPro.FishKingRoomInfo);
            Utils.RegisterObject(L, translator, -4, "NuclearMatchRankDaily", RequestPro.NuclearMatchRankDaily);
            Utils.RegisterObject(L, translator, -4, "NuclearMatchRankWeekly", RequestPro.NuclearMatchRankWeekly);
            Utils.RegisterObject(L, translator, -4, "NuclearMatchRankAwardList", RequestPro.NuclearMatchRankAwardList);
            Utils.RegisterObject(L, translator, -4, "NuclearMatchGetRankAward", RequestPro.NuclearMatchGetRankAward);
            Utils.RegisterObject(L, translator, -4, "GetRandZone", RequestPro.GetRandZone);
            Utils.RegisterObject(L, translator, -4, "GetGMMessage", RequestPro.GetGMMessage);
            Utils.RegisterObject(L, translator, -4, "GetUpdataVersion", RequestPro.GetUpdataVersion);
            // If the same key string were registered twice, the later call would silently replace
            // the earlier value in the class table. New keys therefore need to be checked against
            // the whole list.
            Utils.RegisterObject(L, translator, -4, "GetSelfGuild", RequestPro.GetSelfGuild);
            Utils.RegisterObject(L, translator, -4, "CreateGuild", RequestPro.CreateGuild);
            Utils.RegisterObject(L, translator, -4, "GetMembersByGuild", RequestPro.GetMembersByGuild);
            Utils.RegisterObject(L, translator, -4, "GuildJoinApply", RequestPro.GuildJoinApply);
            Utils.RegisterObject(L, translator, -4, "GuildRecommend", RequestPro.GuildRecommend);
            Utils.RegisterObject(L, translator, -4, "SearchGuild", RequestPro.SearchGuild);
            Utils.RegisterObject(L, translator, -4, "UpdateGuild", RequestPro.UpdateGuild);
            Utils.RegisterObject(L, translator, -4, "UpgradeGuild", RequestPro.UpgradeGuild);
            Utils.RegisterObject(L, translator, -4, "QuitGuild", RequestPro.QuitGuild);
            Utils.RegisterObject(L, translator, -4, "GetJoinApplyByGuild", RequestPro.GetJoinApplyByGuild);
            Utils.RegisterObject(L, translator, -4, "GuildApplyHandle", RequestPro.GuildApplyHandle);
            Utils.RegisterObject(L, translator, -4, "ResetGuildAdmin", RequestPro.ResetGuildAdmin);
            Utils.RegisterObject(L, translator, -4, "RemoveGuildAdmin", RequestPro.RemoveGuildAdmin);
            Utils.RegisterObject(L, translator, -4, "KickGuilder", RequestPro.KickGuilder);
            Utils.RegisterObject(L, translator, -4, "ResetPresident", RequestPro.ResetPresident);
            Utils.RegisterObject(L, translator, -4, "GuildExtend", RequestPro.GuildExtend);
            Utils.RegisterObject(L, translator, -4, "GuildPacketInfo", RequestPro.GuildPacketInfo);
            Utils.RegisterObject(L, translator, -4, "GuildPacketRankList", RequestPro.GuildPacketRankList);
            Utils.RegisterObject(L, translator, -4, "GuildInviteMessage", RequestPro.GuildInviteMessage);
            Utils.RegisterObject(L, translator, -4, "GuildPromoteActive", RequestPro.GuildPromoteActive);
            Utils.RegisterObject(L, translator, -4, "GuildPourPacket", RequestPro.GuildPourPacket);
            Utils.RegisterObject(L, translator, -4, "GuideLaunchDeal", RequestPro.GuideLaunchDeal);
            Utils.RegisterObject(L, translator, -4, "GuideReceiveDeal", RequestPro.GuideReceiveDeal);
            Utils.RegisterObject(L, translator, -4, "GuideDealRecord", RequestPro.GuideDealRecord);
            Utils.RegisterObject(L, translator, -4, "CheckDealStatus", RequestPro.CheckDealStatus);
            Utils.RegisterObject(L, translator, -4, "GuildFetchMessage", RequestPro.GuildFetchMessage);
            Utils.RegisterObject(L, translator, -4, "GetMissionList", RequestPro.GetMissionList);
            // Distinct from getMissionAward above because Lua string keys are case-sensitive. Lua
            // scripts get this member only through the capitalised key.
            Utils.RegisterObject(L, translator, -4, "GetMissionAward", RequestPro.GetMissionAward);
            Utils.RegisterObject(L, translator, -4, "GetMissionBoxAward", RequestPro.GetMissionBoxAward);
            Utils.RegisterObject(L, translator, -4, "NuclearWarConvert", RequestPro.NuclearWarConvert);
            Utils.RegisterObject(L, translator, -4, "NuclearWarUpdate", RequestPro.NuclearWarUpdate);
            Utils.RegisterObject(L, translator, -4, "LimitEnergy", RequestPro.LimitEnergy);
            Utils.RegisterObject(L, translator, -4, "GetNuclearFuDai", RequestPro.GetNuclearFuDai);
            Utils.RegisterObject(L, translator, -4, "FifteenHfMission", RequestPro.FifteenHfMission);
            Utils.RegisterObject(L, translator, -4, "GetFifteenHf", RequestPro.GetFifteenHf);
            Utils.RegisterObject(L, translator, -4, "GetNuclearTableInfo", RequestPro.GetNuclearTableInfo);
            Utils.RegisterObject(L, translator, -4, "GetCashCowTableInfo", RequestPro.GetCashCowTableInfo);
            Utils.RegisterObject(L, translator, -4, "GetPublicNestInfo", RequestPro.GetPublicNestInfo);
            Utils.RegisterObject(L, translator, -4, "DragonNestVerifyCode", RequestPro.DragonNestVerifyCode);
            Utils.RegisterObject(L, translator, -4, "CreateDragonNestTable", RequestPro.CreateDragonNestTable);
            Utils.RegisterObject(L, translator, -4, "CheckDragonNestCode", RequestPro.CheckDragonNestCode);
            Utils.RegisterObject(L, translator, -4, "GetDragonNestRank", RequestPro.GetDragonNestRank);
            Utils.RegisterObject(L, translator, -4, "GetSelfCreateNest", RequestPro.GetSelfCreateNest);
            Utils.RegisterObject(L, translator, -4, "GetIntimacyConfig", RequestPro.GetIntimacyConfig);
            Utils.RegisterObject(L, translator, -4, "GetIntimacyGoodsList", RequestPro.GetIntimacyGoodsList);
            Utils.RegisterObject(L, translator, -4, "GetIntimacyInfo", RequestPro.GetIntimacyInfo);
            Utils.RegisterObject(L, translator, -4, "GetFriendClosingData", RequestPro.GetFriendClosingData);
            Utils.RegisterObject(L, translator, -4, "GetExchangeIntimacyGoodsRecord", RequestPro.GetExchangeIntimacyGoodsRecord);
            Utils.RegisterObject(L, translator, -4, "BuyIntimacyGoodsFromShop", RequestPro.BuyIntimacyGoodsFromShop);
            Utils.RegisterObject(L, translator, -4, "loadSceneDone", RequestPro.loadSceneDone);
            Utils.RegisterObject(L, translator, -4, "RequestChatHistory", RequestPro.RequestChatHistory);
            Utils.RegisterObject(L, translator, -4, "SendChatMessage", RequestPro.SendChatMessage);
            Utils.RegisterObject(L, translator, -4, "GetBroadcastRecord", RequestPro.GetBroadcastRecord);
            Utils.RegisterObject(L, translator, -4, "FetchHuaFeiPackage", RequestPro.FetchHuaFeiPackage);
            Utils.RegisterObject(L, translator, -4, "GetDailySuperGiftInfo", RequestPro.GetDailySuperGiftInfo);
            Utils.RegisterObject(L, translator, -4, "GetGreatRank", RequestPro.GetGreatRank);
            Utils.RegisterObject(L, translator, -4, "RespectMogul", RequestPro.RespectMogul);
            Utils.RegisterObject(L, translator, -4, "GetRespectMogulReco", RequestPro.GetRespectMogulReco);
            Utils.RegisterObject(L, translator, -4, "GetGreatRankConfig", RequestPro.GetGreatRankConfig);
            Utils.RegisterObject(L, translator, -4, "GetNineTwRank", RequestPro.GetNineTwRank);
            Utils.RegisterObject(L, translator, -4, "GetNineTwRankSelfInfo", RequestPro.GetNineTwRankSelfInfo);
            Utils.RegisterObject(L, translator, -4, "GetNineTwAward", RequestPro.GetNineTwAward);
            Utils.RegisterObject(L, translator, -4, "NineInviteOther", RequestPro.NineInviteOther);
            Utils.RegisterObject(L, translator, -4, "GetDirectorGiftInfo", RequestPro.GetDirectorGiftInfo);
            Utils.RegisterObject(L, translator, -4, "GetDirectorGiftVipUpAward", RequestPro.GetDirectorGiftVipUpAward);
            Utils.RegisterObject(L, translator, -4, "GetMainHallTabInfo", RequestPro.GetMainHallTabInfo);
            Utils.RegisterObject(L, translator, -4, "SelectRandomNuclearRoom", RequestPro.SelectRandomNuclearRoom);
            // Like every entry here, the value is read from RequestPro while __Register runs. Any
            // static initialisation it depends on must already have happened by the time the
            // bindings are loaded.
            Utils.RegisterObject(L, translator, -4, "GetRedPacketData", RequestPro.GetRedPacketData);
            Utils.RegisterObject(L, translator, -4, "ModifyRedPacketMissionState", RequestPro.ModifyRedPacketMissionState);
            Utils.RegisterObject(L, translator, -4, "GetRedPacketForNew", RequestPro.GetRedPacketForNew);
            Utils.RegisterObject(L, translator, -4, "GetRedPacketForNewTableList", RequestPro.GetRedPacketForNewTableList);
            Utils.RegisterObject(L, translator, -4, "GetRedPacketForNewUInviteUrl", RequestPro.GetRedPacketForNewUInviteUrl);
            Utils.RegisterObject(L, translator, -4, "GetRedPacketForNewUInviteNum", RequestPro.GetRedPacketForNewUInviteNum);
            Utils.RegisterObject(L, translator, -4, "GetRedPacketForNewUInviteMoney", RequestPro.GetRedPacketForNewUInviteMoney);
            Utils.RegisterObject(L, translator, -4, "SetRedPacketForNewBindPhoneNum", RequestPro.SetRedPacketForNewBindPhoneNum);
            Utils.RegisterObject(L, translator, -4, "GetRedPacketForNewWeChatNum", RequestPro.GetRedPacketForNewWeChatNum);
            Utils.RegisterObject(L, translator, -4, "NotifyServePlayerAge", RequestPro.NotifyServePlayerAge);
            Utils.RegisterObject(L, translator, -4, "GetPlayerMonthCharge", RequestPro.GetPlayerMonthCharge);
            Utils.RegisterObject(L, translator, -4, "GetGuideStatus", RequestPro.GetGuideStatus);
            Utils.RegisterObject(L, translator, -4, "SetGuideStatus", RequestPro.SetGuideStatus);
            Utils.RegisterObject(L, translator, -4, "NotifyServeTouristLogin", RequestPro.NotifyServeTouristLogin);
            Utils.RegisterObject(L, translator, -4, "ChangeTab", RequestPro.ChangeTab);
            Utils.RegisterObject(L, translator, -4, "PrivateMessageSetting", RequestPro.PrivateMessageSetting);
            Utils.RegisterObject(L, translator, -4, "SendPrivateMessage", RequestPro.SendPrivateMessage);
            Utils.RegisterObject(L, translator, -4, "GetInteractiveInfo", RequestPro.GetInteractiveInfo);
            Utils.RegisterObject(L, translator, -4, "GetTableListByRoomID", RequestPro.GetTableListByRoomID);
            Utils.RegisterObject(L, translator, -4, "SendInteraction", RequestPro.SendInteraction);
            Utils.RegisterObject(L, translator, -4, "getExchangeInfo", RequestPro.getExchangeInfo);
            Utils.RegisterObject(L, translator, -4, "getAutoGmMessage", RequestPro.getAutoGmMessage);
            Utils.RegisterObject(L, translator, -4, "getOpenActivityList", RequestPro.getOpenActivityList);
            Utils.RegisterObject(L, translator, -4, "getActivityInfo", RequestPro.getActivityInfo);
            Utils.RegisterObject(L, translator, -4, "gainActivityAward", RequestPro.gainActivityAward);
            Utils.RegisterObject(L, translator, -4, "breakActiveEgg", RequestPro.breakActiveEgg);
            Utils.RegisterObject(L, translator, -4, "ActivityRotatingDisk", RequestPro.ActivityRotatingDisk);
            Utils.RegisterObject(L, translator, -4, "ActivityExchange", RequestPro.ActivityExchange);
            Utils.RegisterObject(L, translator, -4, "RefreshActivity", RequestPro.RefreshActivity);
            Utils.RegisterObject(L, translator, -4, "getActivityRankList", RequestPro.getActivityRankList);
            Utils.RegisterObject(L, translator, -4, "pearlLuckDraw", RequestPro.pearlLuckDraw);
            Utils.RegisterObject(L, translator, -4, "getSmallGifts", RequestPro.getSmallGifts);
            Utils.RegisterObject(L, translator, -4, "ChangeGunValue", RequestPro.ChangeGunValue);
            Utils.RegisterObject(L, translator, -4, "CheckWelfareChannel", RequestPro.CheckWelfareChannel);
            Utils.RegisterObject(L, translator, -4, "SetAccountFreeze", RequestPro.SetAccountFreeze);
            Utils.RegisterObject(L, translator, -4, "GetAccountData", RequestPro.GetAccountData);
            Utils.RegisterObject(L, translator, -4, "getGameConfig", RequestPro.getGameConfig);
            Utils.RegisterObject(L, translator, -4, "getPlayerBagInfo", RequestPro.getPlayerBagInfo);
            Utils.RegisterObject(L, translator, -4, "updateMyGun", RequestPro.updateMyGun);
            Utils.RegisterObject(L, translator, -4, "getActivityAward", RequestPro.getActivityAward);
            Utils.RegisterObject(L, translator, -4, "getActivityList", RequestPro.getActivityList);
            Utils.RegisterObject(L, translator, -4, "checkRankList", RequestPro.checkRankList);
            Utils.RegisterObject(L, translator, -4, "getInitInfo", RequestPro.getInitInfo);
            Utils.RegisterObject(L, translator, -4, "getAlmsAward", RequestPro.getAlmsAward);
            // This is the last value added while the class table is still at stack index -4. Any
            // new entries must go above EndClassRegister, or they would address a different stack
            // slot.
            Utils.RegisterObject(L, translator, -4, "getShareMissions", RequestPro.getShareMissions);
            
            // Finishes the class metatable from the (empty) getter and setter tables and pops the
            // four tables BeginClassRegister pushed. It must come after every RegisterObject call,
            // because those calls depend on that stack layout.
            Utils.EndClassRegister(type, L, translator);
        }
        
        /// <summary>
        /// The attribute marks the method as a native callback, which ahead-of-time compiled builds
        /// need so that the Lua runtime can call this static method through a function pointer.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            // Any managed exception is caught here and turned into a Lua error, so no C# exception
            // unwinds through the native Lua frames that invoked the constructor.
            try {
                // The translator for this state is looked up on every call rather than cached,
                // because one constructor function can serve several Lua states.
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// When Lua calls the class table, for example RequestPro(), the class table itself
				// arrives as argument 1. A stack top of exactly 1 therefore means a call with no
				// user arguments. Any other count, such as RequestPro(5) giving a top of 2, skips
				// this block and reaches the invalid-arguments error below.
				if(XLua.LuaDLL.Lua.lua_gettop(L) == 1)
				{
					// Only the parameterless constructor is reachable from Lua, because no other
					// argument count is accepted above.
					RequestPro gen_ret = new RequestPro();
					// The translator wraps the new object as userdata carrying the instance
					// metatable set up in __Register. Because that metatable has no members, Lua
					// can hold and pass the object back to C# but cannot call anything on it
					// through this wrap.
					translator.Push(L, gen_ret);
                    // Tells Lua that one value, the new instance, is returned on the stack.
                    return 1;
				}
            }
            catch(System.Exception gen_e) {
                // The message joins the prefix with the exception's string form, including its
                // type and message, so Lua sees what failed inside the constructor.
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count check fails without an exception, so callers
            // get a Lua error naming the RequestPro constructor instead of a nil result.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to RequestPro constructor!");
        }
    }
}
