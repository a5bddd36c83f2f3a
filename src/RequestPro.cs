/*
 * Holds request route strings as static readonly fields with no methods. Every value has three
 * dot-separated parts: a first segment (gate, connector, gameFrame, plaza, guild or activity), a
 * handler name, and a method name. Field names and the method part often differ, and several
 * fields share one value, for example DragonNestVerifyCode and CheckDragonNestCode. When tracing
 * or changing a request, search by the whole string. Comments group entries only loosely, and some
 * entries sit in a group whose first segment differs from their own.
 */
using UnityEngine;
using SimpleJson;

/// <summary>
/// 请求接口
/// </summary>
public class RequestPro
{
	// 请求游客登录
	public readonly static string requsetNewEntry = "connector.entryHandler.newEntry";
	//重连
	public readonly static string reconnetEntry = "connector.entryHandler.reconnectEntry";
	/// <summary>
	/// This is the only value under the gate segment. Its two neighbours use
	/// connector.entryHandler, so the handler name entryHandler alone does not tell which first
	/// segment a route belongs to.
	/// </summary>
	public readonly static string entry = "gate.entryHandler.entry"; 

	// 测试用的送炮弹
	public readonly static string testForCharge = "gameFrame.frameHandler.testForCharge";
	//获取房间列表
	public readonly static string getRoomList = "gameFrame.frameHandler.getRoomList";
	/// <summary>
	/// Shares gameFrame.frameHandler with getRoomList and getRoomDetail. Here the field name and
	/// the method part match exactly, which many later entries do not.
	/// </summary>
	public readonly static string entryRoom = "gameFrame.frameHandler.entryRoom";
	//获取房间信息
	public readonly static string getRoomDetail = "gameFrame.frameHandler.getRoomDetail";

	public readonly static string enterPrizeRoomAgain = "gameFrame.frameHandler.enterPrizeRoomAgain";

	public readonly static string cancelRegistration = "gameFrame.frameHandler.cancelRegistration";

	/// <summary>
	/// NotifyPro.ON_SitDown holds the separate value sitDownSuccess. The two strings share no text,
	/// so searching for one will not turn up the other.
	/// </summary>
	public readonly static string requestSitDown = "gameFrame.frameHandler.requestSitDown";

	/// <summary>
	/// The field and the method part match. Compare gunSkill below, whose method part is
	/// releaseGunSkill, and buySkill, whose method part is buyGunSkill.
	/// </summary>
	public readonly static string gunShoot = "gameFrame.frameHandler.gunShoot";

	public readonly static string gunSkill = "gameFrame.frameHandler.releaseGunSkill";

	// 通知boss出现的位置
	public readonly static string NotifyBossPosition = "gameFrame.frameHandler.NotifyBossPosition";
	//伤害鱼
	public readonly static string hurtFish = "gameFrame.frameHandler.hurtFish";
	//使用能量炮 炸弹击中鱼
	public readonly static string hurtFishBySkill = "gameFrame.frameHandler.skillCal";
	//购买能量炮弹或炸弹
	public readonly static string buySkill = "gameFrame.frameHandler.buyGunSkill";
    //离开房间
    public readonly static string leaveRoom = "gameFrame.frameHandler.leaveRoom";
	//退出游戏
	public readonly static string leaveServer = "gameFrame.frameHandler.leaveServer";

	/// <summary>
	/// Pairs by name with cancelRegistration above. Both sit under gameFrame.frameHandler, so a
	/// change to that handler path has to be made in both strings.
	/// </summary>
	public readonly static string registration = "gameFrame.frameHandler.registration";
	// 获取流水充值
	public readonly static string getWaterMarginRecord = "gameFrame.frameHandler.getWaterMarginRecord";
	public readonly static string waterMarginStart = "gameFrame.frameHandler.waterMarginStart";
	//获取次日福利信息
	public readonly static string getWelfareAwardData = "gameFrame.frameHandler.getTomorrowGiftInfo";
	//领取次日福利
	public readonly static string getWelfareAward = "gameFrame.frameHandler.getTomorrowGiftAward";
	//领取月卡数据
	public readonly static string getMonthCardData = "gameFrame.frameHandler.getMonthCardInfo";
	//领取月卡奖励
	public readonly static string getMonthCardAward = "gameFrame.frameHandler.getAward";

	/// <summary>
	/// NotifyPro.ON_DealLateAction holds the same method name with an on prefix. The two strings
	/// are separate constants, and editing one leaves the other unchanged.
	/// </summary>
	public readonly static string dealLateAction = "gameFrame.frameHandler.dealLateAction";

	/// <summary>
	/// NotifyPro holds "onSendChatMsgNew" as a separate constant. SendPublicChatMsgNew two lines
	/// down follows the same pattern with "onSendPublicChatMsgNew".
	/// </summary>
	public readonly static string SendChatMsgNew = "gameFrame.frameHandler.sendChatMsgNew";

	public readonly static string FreeChatSetting = "gameFrame.frameHandler.freeChatSetting";

	public readonly static string SendPublicChatMsgNew = "gameFrame.frameHandler.sendPublicChatMsgNew";

	//邀请赛信息
	public readonly static string RequestInviteRankData = "gameFrame.frameHandler.requestInviteRankData";
	//核弹争霸赛请求状态
	public readonly static string GetMatchRoomStatus = "gameFrame.frameHandler.hRoomStatus";
	//每日礼包
	public readonly static string DailySupplyPackage = "gameFrame.frameHandler.dailySupplyPackage";
	/// <summary>
	/// The field name and the method part newPlayerCumulativeRecharge share almost no wording, so
	/// look this request up by its string rather than its field.
	/// </summary>
	public readonly static string GetNewPlayAccRechange = "gameFrame.frameHandler.newPlayerCumulativeRecharge";

	//修改玩家信息
	public readonly static string ModifyPlayerInfo = "gameFrame.playerHandler.modifyPlayerInfo";
	/// <summary>
	/// From here the handler part switches to playerHandler while the first segment stays
	/// gameFrame. Entries above it use frameHandler.
	/// </summary>
	public readonly static string GetLimitFaceInfo = "gameFrame.playerHandler.getLimitFaceInfo";
	public readonly static string GetPagePermission = "gameFrame.playerHandler.getPagePermission";
	//使用道具
	public readonly static string UseProp = "gameFrame.playerHandler.usePropOnTable";
	//购买鱼币
	public readonly static string buyBattery = "gameFrame.playerHandler.buyBattery";
	//改变炮台
	public readonly static string changeEquipment = "gameFrame.playerHandler.changeEquipment";
	//获取所有充值情况
	public readonly static string getAllChargeStatus = "gameFrame.playerHandler.getAllChargeStatus";
	//购买代币
	public readonly static string gianGoodsByCost = "gameFrame.playerHandler.gainGoodsByCost";
	/// <summary>
	/// The field name and the method part differ here (myAllGun), as they do on the next two lines
	/// with updateMyGun and updateMyGunLv.
	/// </summary>
	public readonly static string getEquipmentList = "gameFrame.playerHandler.myAllGun";
	/// <summary>
	/// gameFrame.playerHandler.updateMyGun has a twin field near the end, updateMyGun, which uses
	/// skillHandler with the same method name. The two route strings are distinct despite the
	/// shared last part.
	/// </summary>
	public readonly static string equipmentLevelUp = "gameFrame.playerHandler.updateMyGun";
	public readonly static string equipmentSkillLevelUp = "gameFrame.playerHandler.updateMyGunLv";
	//领取皮肤奖励
	public readonly static string equipmentSkillGetAward = "gameFrame.playerHandler.gunTechAward";

	/// <summary>
	/// The method part is gunAward, while the entry above uses gunTechAward, so the two award
	/// routes differ only in their method part.
	/// </summary>
	public readonly static string equipmentGunAward = "gameFrame.playerHandler.gunAward";

	/// <summary>
	/// SendChatMessage further down holds this exact string too, so both fields name one route.
	/// Changing one field's value does not change the other.
	/// </summary>
	public readonly static string playersBack = "gameFrame.playerHandler.playersBack";

	public readonly static string packageCode = "gameFrame.playerHandler.packageCode";
	public readonly static string recommendHomePage = "gameFrame.playerHandler.recommendHomePage";
	public readonly static string getAchievementList = "gameFrame.playerHandler.getAchievementList";
	public readonly static string changeAchievement = "gameFrame.playerHandler.changeAchievement";
	public readonly static string achievementPlayed = "gameFrame.playerHandler.achievementPlayed";
	//推荐奖励
	public readonly static string recommendToFriends = "gameFrame.playerHandler.recommendToFriends";
	//推荐奖励
	public readonly static string beRecommend= "gameFrame.playerHandler.beRecommend";
	/// <summary>
	/// This is a playerHandler route. BuyIntimacyGoodsFromShop further down is a plaza route with a
	/// longer method part, so the two strings are not interchangeable.
	/// </summary>
	public readonly static string buyGoodsFromShop = "gameFrame.playerHandler.buyGoodsFromShop";
	public readonly static string donateByNickName = "gameFrame.playerHandler.donateByNickName";
	public readonly static string queryDailyChargeInfo = "gameFrame.playerHandler.queryDailyChargeInfo";
	/// <summary>
	/// The field says preventAddiction while the method part is realNameAuth.
	/// queryPreventAddictionInfo on the next line follows the same pattern with
	/// getRealNameAuthInfo, and GetAccountData further down uses getRealNameAuthFullInfo.
	/// </summary>
	public readonly static string preventAddiction = "gameFrame.playerHandler.realNameAuth";
	public readonly static string queryPreventAddictionInfo = "gameFrame.playerHandler.getRealNameAuthInfo";
	public readonly static string useMultiProps = "gameFrame.playerHandler.useMultiProps";
    public readonly static string getExchangeGoods = "gameFrame.playerHandler.getExchangeGoodsList";
    public readonly static string getExchangeRecord = "gameFrame.playerHandler.getExchangeGoodsRecord";
    public readonly static string getRookiePackageID = "gameFrame.playerHandler.getRookiePackageID";
    //炮台满级请求 
    public readonly static string checkVipLevel = "gameFrame.playerHandler.checkVipLevel";
    //画画 
    public readonly static string getImage = "gameFrame.playerHandler.getImage";
    public readonly static string clickImagePiece = "gameFrame.playerHandler.clickImagePiece";
    public readonly static string getImageAward = "gameFrame.playerHandler.getImageAward";
    public readonly static string checkPlayerNickName = "gameFrame.playerHandler.checkPlayerNickName";
    //踢人
    public readonly static string KickPlayer = "gameFrame.playerHandler.kickPlayer";
    //兑换
    public readonly static string NuclearCompose = "gameFrame.playerHandler.hComposeNuclear";
    //获取端午活动页面的领奖状态
    public readonly static string GetFiveYuanBill = "gameFrame.playerHandler.fetchFiveHfInfo";
    //领取端午授权奖励 5-10花费
    public readonly static string RequestGetRealHf = "gameFrame.playerHandler.requestGetRealHf";


    /// <summary>
    /// GameFrame
    /// </summary>
    public readonly static string gainAlms = "gameFrame.getRewardHandler.gainAlms";

	/// <summary>
	/// The first segment and handler stay gameFrame.getRewardHandler from gainAlms through
	/// panRewardBigHistory, and only the method part varies.
	/// </summary>
	public readonly static string gainDailyReward = "gameFrame.getRewardHandler.gainDailyReward";

    public readonly static string gainBoxReward = "gameFrame.getRewardHandler.gainBoxReward";

	public readonly static string gainOnLineReward = "gameFrame.getRewardHandler.gainOnLineReward";

	public readonly static string gainPanReward = "gameFrame.getRewardHandler.gainPanReward";

	public readonly static string panRewardBigHistory = "gameFrame.getRewardHandler.panRewardBigHistory";
	// 加载完之后判断是否是新手
	public readonly static string isXinShou = "gameFrame.getRewardHandler.isXinShou";
    //鱼王奖励
    public readonly static string FishKingGetAward = "gameFrame.getRewardHandler.getBonusAward";

	/// <summary>
	/// GameFrame.missionHandle
	/// </summary>
	public readonly static string getAllMissions = "gameFrame.missionHandler.getAllMissions";
	//简单的新手任务
	public readonly static string getRookieMissionId = "gameFrame.missionHandler.getRookieMissionId";
	
	/// <summary>
	/// 领取任务奖励
	/// </summary>
	public readonly static string getMissionAward = "gameFrame.missionHandler.getMissionAward";

	/// <summary>
	/// 领取分享任務
	/// </summary>
	public readonly static string share = "gameFrame.missionHandler.share";

	/// <summary>
	/// GameFrame.mailHandle
	/// </summary>
	public readonly static string addPush = "gameFrame.mailHandler.addPush";

	/// <summary>
	/// Counterpart by name to addPush above; both sit under gameFrame.mailHandler.
	/// </summary>
	public readonly static string quitPush = "gameFrame.mailHandler.quitPush";

	/// <summary>
	/// GameFrame.eliminationHandler
	/// </summary>
	public readonly static string eliminationStartLevel = "gameFrame.eliminationHandler.eliminationStartLevel";
	/// <summary>
	/// All five elimination routes share gameFrame.eliminationHandler and repeat the word
	/// elimination in both the field and the method part, so field and value match throughout.
	/// </summary>
	public readonly static string eliminationFinishLevel = "gameFrame.eliminationHandler.eliminationFinishLevel";
	public readonly static string eliminationGetRankInfo = "gameFrame.eliminationHandler.eliminationGetRankInfo";
	public readonly static string eliminationDropProps = "gameFrame.eliminationHandler.eliminationDropProps";
	public readonly static string eliminationGainTotalScoreAward = "gameFrame.eliminationHandler.eliminationGainTotalScoreAward";
	
	/// <summary>
	/// getSkillInfo, changeSkill and upgradeSkill share gameFrame.skillHandler, which updateMyGun
	/// near the end also uses. gunSkill and buySkill above go to frameHandler instead.
	/// </summary>
	public readonly static string getSkillInfo = "gameFrame.skillHandler.getSkillInfo";
	public readonly static string changeSkill = "gameFrame.skillHandler.changeSkill";
	public readonly static string upgradeSkill = "gameFrame.skillHandler.upgradeSkill";
	/// <summary>
	/// plaza
	/// </summary>
	public readonly static string requestActiveRoll = "activity.activityHandler.rotatingDisk";
	
	/// <summary>
	/// Same string as ActivityExchange further down. requestActiveRoll above holds
	/// activity.activityHandler.rotatingDisk, a value that breakActiveEgg and ActivityRotatingDisk
	/// repeat.
	/// </summary>
	public readonly static string requestExchange = "activity.activityHandler.exchange";
	//获取福袋信息
	public readonly static string RequirLuckyPackets = "plaza.plazaHandler.getLuckyInfo";
	//领取福袋
	public readonly static string openLuckyAward = "plaza.plazaHandler.openLuckyAward";

	public readonly static string requestRank = "plaza.plazaHandler.requestRank";

	/// <summary>
	/// plaza.plazaHandler.rotatingDisk differs from activity.activityHandler.rotatingDisk only in
	/// its first two parts, so the method part alone does not pick the route.
	/// </summary>
	public readonly static string rotatingDisk = "plaza.plazaHandler.rotatingDisk";
	
	public readonly static string getGroundInfo = "plaza.plazaHandler.getGroundInfo";

	public readonly static string dealLuckyDraw = "plaza.plazaHandler.dealLuckyDraw";
	
	/// <summary>
	/// CreateInviteTable, VerifyInviteCode and FindInviteTableByUid use capitalised field names but
	/// lower-camel method parts. The letter case that goes out is whatever the string holds, not
	/// the field's case.
	/// </summary>
	public readonly static string CreateInviteTable="plaza.plazaHandler.createInviteTable";
	
	public readonly static string VerifyInviteCode="plaza.plazaHandler.verifyInviteCode";
	
	public readonly static string FindInviteTableByUid="plaza.plazaHandler.findInviteTableByUid";
	
	public readonly static string RiskControl = "plaza.plazaHandler.riskControl";
	/// <summary>
	/// The method part is requestFishKingTime. FishKingGetAward, by contrast, sits under
	/// gameFrame.getRewardHandler with the method part getBonusAward.
	/// </summary>
	public readonly static string FishKingNextTime="plaza.plazaHandler.requestFishKingTime";
	public readonly static string FishKingRoomInfo = "plaza.plazaHandler.requestFishKingRoomInfo";

	//核弹争霸赛日榜
	public readonly static string NuclearMatchRankDaily="plaza.plazaHandler.hDailyRaceRankList";
	//核弹争霸赛胜场榜
	public readonly static string NuclearMatchRankWeekly="plaza.plazaHandler.hWeeklyRaceRankList";
	//核弹争霸赛发奖
	public readonly static string NuclearMatchRankAwardList="plaza.plazaHandler.hRaceRankAwardList";
	/// <summary>
	/// hGainRaceRankAward keeps the h prefix that the race rank routes above it also carry; the
	/// field names leave it out.
	/// </summary>
	public readonly static string NuclearMatchGetRankAward="plaza.plazaHandler.hGainRaceRankAward";


	public readonly static string GetRandZone = "plaza.plazaHandler.hRandZone";
	
	/// <summary>
	/// Sits among plaza entries but resolves to gameFrame.frameHandler, as does GetUpdataVersion
	/// below it.
	/// </summary>
	public readonly static string GetGMMessage ="gameFrame.frameHandler.gmMessage";

    /// <summary>
    /// The field name and the value both spell updataVersion. NotifyPro's ON_UpdateVersion holds
    /// the separate value onUpdateVersion.
    /// </summary>
    public readonly static string GetUpdataVersion = "gameFrame.frameHandler.updataVersion";

	//公会信息
	public readonly static string GetSelfGuild = "guild.guildHandler.hGetSelfGuild";
	//创建公会
	public readonly static string CreateGuild = "guild.guildHandler.hCreateGuild";
	//公会成员信息
	public readonly static string GetMembersByGuild = "guild.guildHandler.hGetMembersByGuild";
	//申请加入公会
	public readonly static string GuildJoinApply = "guild.guildHandler.hGuildJoinApply";
	//推荐公会列表
	public readonly static string GuildRecommend = "guild.guildHandler.hGuildRecommend";
	//搜索公会
	public readonly static string SearchGuild = "guild.guildHandler.hSearchGuild";
	/// <summary>
	/// Every guild route uses guild.guildHandler with an h-prefixed method part. UpdateGuild here
	/// maps to hUpdateGuild, and UpgradeGuild below it differs by only two letters.
	/// </summary>
	public readonly static string UpdateGuild = "guild.guildHandler.hUpdateGuild";
	//升级公会
	public readonly static string UpgradeGuild = "guild.guildHandler.hUpgradeGuild";
	//退出公会
	public readonly static string QuitGuild = "guild.guildHandler.hQuitGuild";
	//加入列表
	public readonly static string GetJoinApplyByGuild = "guild.guildHandler.hGetJoinApplyByGuild";
	//同意加入或拒绝加入
	public readonly static string GuildApplyHandle = "guild.guildHandler.hGuildApplyHandle";
	//任命副会长
	public readonly static string ResetGuildAdmin = "guild.guildHandler.hResetGuildAdmin";
	//撤销副会长
	public readonly static string RemoveGuildAdmin = "guild.guildHandler.hRemoveGuildAdmin";
	//踢除公会
	public readonly static string KickGuilder = "guild.guildHandler.hKickGuilder";
	//任命会长
	public readonly static string ResetPresident = "guild.guildHandler.hResetPresident";
	//附魔会长技能
	public readonly static string GuildExtend = "guild.guildHandler.hGuildExtend";
	//获取红包信息
	public readonly static string GuildPacketInfo = "guild.guildHandler.hCurrentPacketInformation";
	//获取排行列表
	public readonly static string GuildPacketRankList = "guild.guildHandler.hGuildPacketRankList";
	//邀请玩家公会
	public readonly static string GuildInviteMessage = "guild.guildHandler.hInviteMessage";
	//推广
	public readonly static string GuildPromoteActive = "guild.guildHandler.hGuildPromoteActive";
	//转入
	public readonly static string GuildPourPacket = "guild.guildHandler.hPourGuildPacket";

	//发起交易
	public readonly static string GuideLaunchDeal = "guild.guildHandler.hProposeDeal";
	//响应交易
	public readonly static string GuideReceiveDeal = "guild.guildHandler.hReceiveDeal";
	//交易流水
	public readonly static string GuideDealRecord = "guild.guildHandler.hFetchPlayerDeal";
	//检查交易状态
	public readonly static string CheckDealStatus = "guild.guildHandler.hDealStatus";
	//系统消息
	public readonly static string GuildFetchMessage = "guild.guildHandler.hFetchGuildMessage";
	//获取公会任务
	public readonly static string GetMissionList = "guild.guildHandler.hGuildTaskList";
	//领取公会任务奖励
	public readonly static string GetMissionAward = "guild.guildHandler.hGuildTaskAward";
	//领取公会宝箱礼物
	public readonly static string GetMissionBoxAward = "guild.guildHandler.hGuildTaskBox";


	//炮台兑换 切换核弹
	public readonly static string NuclearWarConvert = "gameFrame.playerHandler.hSwitchNuclear";
	//炮台兑换 升级核弹
	public readonly static string NuclearWarUpdate = "gameFrame.playerHandler.updateNuclearGun";
	//限时在线能量兑换 
	public readonly static string LimitEnergy = "plaza.plazaHandler.propChanger";
	//获取核弹福袋
	public readonly static string GetNuclearFuDai = "gameFrame.playerHandler.nuclearLuckyBag";
	//获取宝箱状态
	public readonly static string FifteenHfMission = "gameFrame.getRewardHandler.fifteenHfMission";
	
	//领取宝箱奖励
	public readonly static string GetFifteenHf = "gameFrame.getRewardHandler.getFifteenHf";
	//大厅核弹台展示
	public readonly static string GetNuclearTableInfo = "plaza.plazaHandler.getAllNuclearTableInfo";
	//大厅现金牛展示
	public readonly static string GetCashCowTableInfo = "plaza.plazaHandler.getAllCashCowTableInfo";

	// 大厅龙鳞巢 展示
	public readonly static string GetPublicNestInfo = "plaza.plazaHandler.getPublicDragonNest";
	//输入密码养龙
	public readonly static string DragonNestVerifyCode = "plaza.plazaHandler.verifyDragonNestCode";
	//创建龙鳞巢台子
	public readonly static string CreateDragonNestTable = "plaza.plazaHandler.createDragonNestTable";
	//自己建台子 id
	public readonly static string CheckDragonNestCode = "plaza.plazaHandler.verifyDragonNestCode";

	//龙鳞巢排行榜
	public readonly static string GetDragonNestRank = "plaza.plazaHandler.getWeeklyFrontRank";
	//自建 台子
	public readonly static string GetSelfCreateNest = "plaza.plazaHandler.userTableInfo";


	//亲密度相关
	public readonly static string GetIntimacyConfig = "plaza.plazaHandler.getIntimacyConfig";
	/// <summary>
	/// These six plaza routes match their field names except for the case of the first letter. That
	/// makes them easier to find than most entries here.
	/// </summary>
	public readonly static string GetIntimacyGoodsList = "plaza.plazaHandler.getIntimacyGoodsList";
	public readonly static string GetIntimacyInfo = "plaza.plazaHandler.getIntimacyInfo";
	public readonly static string GetFriendClosingData = "plaza.plazaHandler.getFriendClosingData";
	public readonly static string GetExchangeIntimacyGoodsRecord = "plaza.plazaHandler.getExchangeIntimacyGoodsRecord";
	public readonly static string BuyIntimacyGoodsFromShop = "plaza.plazaHandler.buyIntimacyGoodsFromShop";

	//加载场景完成通知
	public readonly static string loadSceneDone = "gameFrame.playerHandler.loadSceneDone";
	//请求聊天记录
	public readonly static string RequestChatHistory = "plaza.plazaHandler.requestCustomerServiceChat";
	//发送聊天消息
	public readonly static string SendChatMessage = "gameFrame.playerHandler.playersBack";

	//领取历史广播
	public readonly static string GetBroadcastRecord ="plaza.plazaHandler.fullServiceBroadcast";

	//核弹礼包
	public readonly static string FetchHuaFeiPackage = "gameFrame.getRewardHandler.fetchHuaFeiPackage";

	//每日超值礼包
	public readonly static string GetDailySuperGiftInfo = "gameFrame.playerHandler.dailyValueBag";

	//查看土豪榜
	public readonly static string GetGreatRank = "gameFrame.playerHandler.getMogulRank";
	//膜拜土豪
	public readonly static string RespectMogul = "gameFrame.playerHandler.respectMogul";
	//膜拜记录
	public readonly static string GetRespectMogulReco = "gameFrame.playerHandler.respectedRecord";
	//土豪榜膜拜配置
	public readonly static string GetGreatRankConfig = "gameFrame.playerHandler.getMogulConfiguration";

	//九级塔的相关
	public readonly static string GetNineTwRank = "plaza.plazaHandler.getTowerWeeklyFrontRank";
	//自己的过关数
	public readonly static string GetNineTwRankSelfInfo = "plaza.plazaHandler.getSelfTowerStatus";
	//领取奖励
	public readonly static string GetNineTwAward = "plaza.plazaHandler.getClearanceAward";
	//邀请好友
	public readonly static string NineInviteOther = "gameFrame.frameHandler.inviteFriendInTowerTable";

	//董事长礼包信息
	public readonly static string GetDirectorGiftInfo = "gameFrame.playerHandler.fetchDirectorGift";
	//董事长礼包vip等级提升领取
	public readonly static string GetDirectorGiftVipUpAward = "gameFrame.playerHandler.directorGiftVipUpAward";
	//获取标签信息
	public readonly static string GetMainHallTabInfo = "plaza.plazaHandler.getTabsSetting";
	//随机选择核弹台
	public readonly static string SelectRandomNuclearRoom = "plaza.plazaHandler.selectSuitNuclearTable";

	//新用户红包
	public readonly static string GetRedPacketData = "gameFrame.playerHandler.newComerStatus";
	/// <summary>
	/// From here to GetRedPacketForNewWeChatNum, the field names share the RedPacket wording while
	/// the method parts (updateNewComerStatus, receiveAward, wheelConfig, recruitUrl and so on) do
	/// not. Search by the string when tracing one.
	/// </summary>
	public readonly static string ModifyRedPacketMissionState = "gameFrame.playerHandler.updateNewComerStatus";
	public readonly static string GetRedPacketForNew = "gameFrame.playerHandler.receiveAward";
	public readonly static string GetRedPacketForNewTableList = "gameFrame.playerHandler.wheelConfig";
	public readonly static string GetRedPacketForNewUInviteUrl = "gameFrame.playerHandler.recruitUrl";
	public readonly static string GetRedPacketForNewUInviteNum = "gameFrame.playerHandler.recruitNum";
	public readonly static string GetRedPacketForNewUInviteMoney = "gameFrame.playerHandler.receiveRecruitLuckyMoney";
	public readonly static string SetRedPacketForNewBindPhoneNum = "gameFrame.playerHandler.bindMobileNumber";
	public readonly static string GetRedPacketForNewWeChatNum = "gameFrame.playerHandler.weChatPublicAddress";

	//请求是否成年人
	public readonly static string NotifyServePlayerAge = "plaza.plazaHandler.dealUnderAgeUser";
	//查询符合条件的充值情况
	public readonly static string GetPlayerMonthCharge = "plaza.plazaHandler.getMonthlyTotalRecharge";
	//touchGuideStatus
	public readonly static string GetGuideStatus = "gameFrame.playerHandler.queryNewComerGuideStatus";
	/// <summary>
	/// Pairs with GetGuideStatus above: queryNewComerGuideStatus and saveNewComerGuideStatus, both
	/// under playerHandler.
	/// </summary>
	public readonly static string SetGuideStatus = "gameFrame.playerHandler.saveNewComerGuideStatus";
	//温馨提示
	public readonly static string NotifyServeTouristLogin = "plaza.plazaHandler.dealTouristUser";
	
	//切台子
	public readonly static string ChangeTab = "plaza.plazaHandler.requestChangeTable";

	//邮件
	public readonly static string PrivateMessageSetting = "gameFrame.mailHandler.personalMailSetting";
	/// <summary>
	/// sendPersonalMail sits under gameFrame.mailHandler beside personalMailSetting. The field says
	/// PrivateMessage while the method part says PersonalMail.
	/// </summary>
	public readonly static string SendPrivateMessage = "gameFrame.mailHandler.sendPersonalMail";

	//互动道具
	public readonly static string GetInteractiveInfo = "gameFrame.frameHandler.animationSetting";
	//查看别人的台子
	public readonly static string GetTableListByRoomID = "plaza.plazaHandler.requestTableListByRoomID";
	//发送互动道具
	public readonly static string SendInteraction = "gameFrame.playerHandler.playAnimation";
	
	//充值 申请地址接口
	public readonly static string getExchangeInfo = "gameFrame.playerHandler.dealUserAddr";
	/// <summary>
	/// NotifyPro.ON_AutoNotifyGMMessage holds onAutoMessage, a separate constant from this
	/// autoMessage route.
	/// </summary>
	public readonly static string getAutoGmMessage = "gameFrame.frameHandler.autoMessage";

	//获取开启的活动列表
	public readonly static string getOpenActivityList = "activity.activityHandler.getActivityIdAndName";
	//获取活动信息
	public readonly static string getActivityInfo = "activity.activityHandler.getPageActivityInfo";

	public readonly static string gainActivityAward = "activity.activityHandler.gainActivityAward";
	/// <summary>
	/// This value, ActivityRotatingDisk on the next line, and requestActiveRoll all hold the same
	/// string, so any of the three fields yields an identical route.
	/// </summary>
	public readonly static string breakActiveEgg = "activity.activityHandler.rotatingDisk";
	public readonly static string ActivityRotatingDisk = "activity.activityHandler.rotatingDisk";
	/// <summary>
	/// Same string as requestExchange in the plaza group above.
	/// </summary>
	public readonly static string ActivityExchange = "activity.activityHandler.exchange";
	public readonly static string RefreshActivity = "activity.activityHandler.refreshActivity";
	public readonly static string getActivityRankList = "activity.activityHandler.getActivityRankList";
	/// <summary>
	/// Sits among activity routes but uses plaza.plazaHandler.
	/// </summary>
	public readonly static string pearlLuckDraw = "plaza.plazaHandler.pearlLuckDraw";
	public readonly static string getSmallGifts = "gameFrame.getRewardHandler.getSmallGifts";
	public readonly static string ChangeGunValue = "gameFrame.frameHandler.changeGunValue";
	public readonly static string CheckWelfareChannel = "gameFrame.playerHandler.checkWelfareChannel";
	//冻结账户
	public readonly static string SetAccountFreeze = "plaza.plazaHandler.frozenAccount";
	public readonly static string GetAccountData = "gameFrame.playerHandler.getRealNameAuthFullInfo";
	public readonly static string GetFiveHfFromJDKM = "gameFrame.playerHandler.getFiveHfFromJDKM";
	public readonly static string getGameConfig = "gameFrame.playerHandler.getGameConfig";
	public readonly static string getPlayerBagInfo = "gameFrame.playerHandler.getPlayerBagInfo";

	/// <summary>
	/// This is the skillHandler version of updateMyGun; equipmentLevelUp holds the playerHandler
	/// version. The method name here exists under two handlers.
	/// </summary>
	public readonly static string updateMyGun  = "gameFrame.skillHandler.updateMyGun";
	//使用幸运鱼卡
	public readonly static string getActivityAward = "plaza.plazaHandler.getActivityAward";

	/// <summary>
	/// This plaza route is distinct from getOpenActivityList, which is
	/// activity.activityHandler.getActivityIdAndName. Likewise, getActivityAward above differs from
	/// gainActivityAward.
	/// </summary>
	public readonly static string getActivityList = "plaza.plazaHandler.getActivityList";
	//检查排行榜的开启时间
	public readonly static string checkRankList = "plaza.plazaHandler.checkRankList";
	public readonly static string getInitInfo = "plaza.plazaHandler.getInitInfo";

	/// <summary>
	/// Sits under gameFrame.missionHandler like getMissionAward. GetMissionAward, with a capital G,
	/// is a separate guild route, and C# keeps the two field names apart by case alone.
	/// </summary>
	public readonly static string getAlmsAward = "gameFrame.missionHandler.getAlmsAward";

	/// <summary>
	/// Another missionHandler route. share, earlier in the mission group, is a separate route whose
	/// method part is a single word.
	/// </summary>
	public readonly static string getShareMissions = "gameFrame.missionHandler.getShareMissions";
}
