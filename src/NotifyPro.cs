/*
 * Holds named string values as static readonly fields with no methods, so the class only supplies
 * constants for other code to read. Most values are lower-camel words that begin with "on", but
 * "otherGunShoot", "sitDownSuccess", "bossFled", "antiIndulgence" and "enterSuccess" do not. Field
 * names often differ from their values, so trace an entry by its string rather than its field
 * name. No value appears twice in the class.
 */
using UnityEngine;
using SimpleJson;

/// <summary>
/// The fields are static readonly rather than const, so each value is set at type initialization.
/// None of them can serve as a switch case label or an attribute argument, which means code
/// comparing against them has to use if/else chains or a lookup table.
/// </summary>
public class NotifyPro {
	// 鱼游入事件
	public readonly static string ON_ADDFISH = "onAddFish";
	
	/// <summary>
	/// The value is the field name with ON_ replaced by on. Many entries follow this pattern, but
	/// ON_CreateBoss, ON_NewPlayerEnter, ON_PlayerUseSkill and ON_FreshMoney do not.
	/// </summary>
	public readonly static string ON_AdminRobot = "onAdminRobot";
	
	//对球出现之前，清除鱼
	public readonly static string ON_ClearFISH = "onClearFish";
	
	// boss出现的广播事件
	public readonly static string ON_CreateBoss = "onOutBoss";
	
	// 我自己的鱼被击中死亡
	public readonly static string ON_DELETEFISH = "onDeleteFish";
	
	//刷新鱼的血量
	public readonly static string ON_REFRESHFISH = "onFreshHealthPoint";
	
	// 玩家刚进入，广播给其他的在房间里的玩家
	public readonly static string ON_NewPlayerEnter = "onNewPlayerCome";
	
	//清除狂暴技能
	public readonly static string ON_NotifyRageSkill = "onNotifyRageSkill"; //停止技能
	
	// 其他人子弹射击的广播事件
	public readonly static string ON_OTHERSHOOT = "otherGunShoot";
	
	// 击中boss的一部分身体
	public readonly static string ON_ShootDownBossPart = "onShootDownBossPart";
	
	//入座的时候给用户
	public readonly static string ON_SitDown = "sitDownSuccess";
	
	//狂暴技能 增加属性
	public readonly static string ON_RageSkillFish = "onRageSkillFish";

	//返回玩家信息
	public readonly static string ON_RecievePlayerInfo = "onBackSelfUserInfo";
	
	//玩家离开房间
	public readonly static string ON_UserLeaveRoom = "onUserLeaveRoom";

	//boss消失
	public readonly static string ON_CatchBossPart = "onCatchBossPart";
	
	//其他人击破boss
	public readonly static string ON_CatchBoss = "onCatchBoss";
	
	//适用于boss房间获取B s的位置
	public readonly static string ON_GetBossPos = "onGetBossPos";
	
	//收到技能事件
	public readonly static string ON_Skill = "onSkill";
	
	//boss逃跑
	public readonly static string ON_bossFled = "bossFled";

	//改变boss房间的状态
	public readonly static string ON_ChangeBossRoomState = "onChangeBossRoomStatus";

	//改变奖励鱼比赛的状态
	public readonly static string ON_ChangePrizeRoomStatus = "onChangePrizeRoomStatus";
	
	//改变排名
	public readonly static string  ON_RefPrizeRankValue = "onRefPrizeRankValue";

	//服务器广播通知比赛人数
	public readonly static string ON_ChangePrizeRoomPeople = "onSysRegistrationNum";

	//服务器推送新的比赛开始
	public readonly static string ON_NewGameStart = "onNewGameStart";

	//更改大奖赛房间状态事件
	public readonly static string ON_GameOpenTime="onGameOpenTime";

	//通知DIMOND
	public readonly static string ON_GetGoldByShootBOSS = "onGetGoldByShootBOSS";			// 射击BOSS胜利
	/// <summary>
	/// The value begins with the same text as "onCatchBoss" and "onCatchBossPart", so the three
	/// stay apart only under whole-string equality, not a prefix test.
	/// </summary>
	public readonly static string ON_CatchBossFish = "onCatchBossFish";						// boss鱼死亡
	/// <summary>
	/// The upper-case BOSS is part of the value, as in ON_GetGoldByShootBOSS above. Default string
	/// equality in C# is case-sensitive, so "onGetBossAward" would not be equal to it.
	/// </summary>
	public readonly static string ON_GetBOSSAward = "onGetBOSSAward";						// 获得击破奖励
	public readonly static string ON_PrizeRoomRankPlayers = "onPrizeRoomRankPlayers";		// 奖励鱼房间击杀玩家分数
	public readonly static string ON_SysMatchTime = "onSysMatchTime";						// 比赛开始前还有多长时间
	public readonly static string ON_PrizeRoomLastRank = "onPrizeRoomLastRank";				// 比赛名次
	public readonly static string ON_NotifyNewMail = "onNotifyNewMail";						// 新邮件通知
	/// <summary>
	/// onModifyBag, onModifyPlayers and onModifyPlayersOnTable all begin with onModify.
	/// </summary>
	public readonly static string ON_ModifyBag = "onModifyBag";								//改变背包
	public readonly static string ON_ModifyPlayers = "onModifyPlayers";						//改变玩家信息（月卡）
	/// <summary>
	/// The value extends onModifyPlayers from the line above, so only an exact comparison keeps the
	/// two apart.
	/// </summary>
	public readonly static string ON_ModifyPlayersOnTable = "onModifyPlayersOnTable";		//改变房间里的玩家信息
	public readonly static string ON_ResetDailyInfo = "onResetDailyInfo";					//重置每日信息
	
	//通知大厅的玩家 跑马灯
	public readonly static string ON_LoopMessage = "onLoopMsg";

	public readonly static string ON_RefreshMatch = "onRefreshMatch";		//通知客户端刷新通告
	public readonly static string ON_SysChargeResult = "onSysChargeResult";	//充值结果通知
	/// <summary>
	/// The capital L in OffLine is part of the value.
	/// </summary>
	public readonly static string ON_OffLine = "onOffLine";					//异地登陆
	public readonly static string ON_KickByServer = "onKickByServer";		//服务器踢人
	/// <summary>
	/// The field says PlayerLevelUp but the value is onOtherUpgrade, so a search for the field
	/// wording will not find the string.
	/// </summary>
	public readonly static string ON_OtherPlayerLevelUp = "onOtherUpgrade";	//通知其他玩家改变信息
	/// <summary>
	/// Distinct from "onChangeUserGold", which ON_FreshMoney holds; the two values differ only by
	/// the word User.
	/// </summary>
	public readonly static string ON_ChangeGold = "onChangeGold";			//数据库检测玩家问题，强行修改
	public readonly static string ON_Mission = "onMission";					//任务通知
	/// <summary>
	/// The field name ends in Infor while its value ends in Info.
	/// </summary>
	public readonly static string ON_ResetMissionInfor = "onResetMissionInfo"; //重置任务
	/// <summary>
	/// onAddAchieve, onModAchieve and onDelAchieve differ only in their three-letter verb.
	/// </summary>
	public readonly static string ON_AddAchieve = "onAddAchieve";			//增加成就
	public readonly static string ON_ModAchieve = "onModAchieve";			//完成成就
	public readonly static string ON_DelAchieve = "onDelAchieve";			//删除成就
	public readonly static string ON_RecommendChange = "onRecommendChange";	//推荐奖励领取
	public readonly static string ON_UseProps = "onUseProps";				//添加道具
	public readonly static string ON_GetSpecialItem = "onGetSpecialItem";	//获得点券数
	public readonly static string ON_QuitGame = "onQuitGame";				// 金币不足，退出游戏
	public readonly static string ON_RefreshAwardPool = "onRefreshAwardPool";//刷新奖池
	public readonly static string ON_ModifyEquipment = "onModifyEquipment";			//刷新炮台属性
	public readonly static string ON_RefLuckyAward = "onRefLuckyAward";		//获取幸运大礼
	public readonly static string ON_SpecialOnLine = "onSpecialOnLine";		//限时在线奖励
	public readonly static string ON_ActivityTitleOnline = "onActivityTitleOnline";		// 活动头衔在线奖励领取
	public readonly static string ON_ActivityTitleSitDown = "onActivityTitleSitDown";		// 活动头衔坐下领取
	/// <summary>
	/// This value and the next differ only by the word Public. RequestPro keeps the matching
	/// sendChatMsgNew route strings as separate constants without the on prefix.
	/// </summary>
	public readonly static string ON_SendChatMsgNew = "onSendChatMsgNew";		//聊天
	public readonly static string ON_SendPublicChatMsgNew = "onSendPublicChatMsgNew";		//聊天
	public readonly static string ON_BuyFiveHfSuccess = "onBuyFiveHfSuccess";

	//使用技能返回
	public readonly static string ON_PlayerUseSkill = "onReleaseSkill";

	/// <summary>
	/// RequestPro.dealLateAction holds gameFrame.frameHandler.dealLateAction. This value is that
	/// method name with on in front, kept as an independent constant.
	/// </summary>
	public readonly static string ON_DealLateAction = "onDealLateAction";

	//维护通知
	public readonly static string ON_NotifyMaintainTime = "onNotifyMaintainTime";

	//时间
	public readonly static string ON_TableExpire = "onTableExpire";
	//公会信息通知
	public readonly static string ON_GuildMessage = "onGuildMessage";
	//公会事件通知
	public readonly static string ON_GuildEvent = "onGuildEvent";
	//公会任务信息通知
	public readonly static string ON_GuildTask = "onGuildTask";

	//核弹争霸赛请求状态完成
	public readonly static string ON_MatchRoomStatus = "onRaceRoomStatus";
	//核弹争霸赛核算通知
	public readonly static string ON_MatchRoomSettle = "onRaceCalculate";


	//改变巢的状态
	public readonly static string ON_DragonStstusChange = "onStageChange";

	//改变装甲值
	public readonly static string ON_NestArrowVChange = "onArmorBreakScore";

	//奖励Rank 改变
	public readonly static string ON_NestArrowRChange = "onDragonNestRank";

	//龙鳞巢结算
	public readonly static string ON_NestSettle = "onDragonNestGameOver";

	//领取奖励 一龙1,2,3名
	public readonly static string ON_DragonAward = "onDrainGold";
	//刷新龙鳞巢信息
	public readonly static string ON_RefresgDragonInfo = "onTableStage";

	//聊天
	public readonly static string ON_NewChatMessage = "onUserBackMsg";

	//每日超值礼包成功
	public readonly static string ON_DaySuperGiftSuc = "onDealDailyValueBag";
	//九级塔进度
	public readonly static string ON_NineInvite = "onInvitingInTower";
    //九级塔第二阶段开始
    public readonly static string ON_NineTwStageSwitch = "onTowerLayerStageSwitch";
    //新手核弹福袋
    public readonly static string ON_DealNuclearLuckyBag = "onDealNuclearLuckyBag";
	//gm给客户端发信息
	public readonly static string ON_GMMessage = "onGmMessage";

	//返回防沉迷验证状态
	public readonly static string ON_GetAntiIndulgence = "antiIndulgence";

	//玩家展示新的互动道具
	public readonly static string ON_PlayerInteractiveAnimation = "onPlayAnimation";
	
	//强制 热更新提示
	public readonly static string ON_UpdateVersion = "onUpdateVersion";


	//通知台子上玩家 GM对台子发送信息
	public readonly static string ON_AutoNotifyGMMessage = "onAutoMessage";


	/// <summary>
	/// The value follows the field name with ON_ replaced by on; the pearl oyster pair two lines
	/// down shares a prefix in the same way.
	/// </summary>
	public readonly static string ON_FreshTableList = "onFreshTableList";

	public readonly static string ON_LuckPearlOyster = "onLuckPearlOyster";

	public readonly static string ON_GetAwards = "onGetAwards";

	/// <summary>
	/// onLuckPearlOysterState extends onLuckPearlOyster from two lines up, so the two separate only
	/// under whole-string comparison.
	/// </summary>
	public readonly static string ON_LuckPearlOysterState = "onLuckPearlOysterState";


	//战场场景 清泡之前，告诉客户端 停止捕鱼3分钟
	public readonly static string ON_ClearFishBefore = "onClearFishBefore";
	
	//服务器同步时间-startGame 村子
	public readonly static string ON_SyncServerTime = "onSyncServerTime"; 
	
	//服务器广播  其他用户进入; jsonString = 额度 头像等信息 (用户信息) PlayerInfo[0.userid; 1.nickname;2.faceid;3.gold; 4.exp; 5.egid; 6.glevel; 7.vip; 8.cehst;]
	public readonly static string ON_USERENTER = "enterSuccess";
	
	//ON_BossSpeedUp===通知boss加速
	public readonly static string ON_BossSpeedUp = "onBossSpeedUp";
	
	//刷新玩家金币
	public  readonly static string ON_FreshMoney = "onChangeUserGold";
	
	//活动信息 删除
	public readonly static string ON_DelActivity = "onDelActivity";
	
	//击杀活动鱼
	public readonly static string ON_KillAwardFish = "onKillAwardFish";
	
	//活动信息修改
	public readonly static string ON_ModActivity = "onModActivity";
	
	//活动信息 增加
	public readonly static string ON_NewActivity = "onNewActivity";
	
	//活动信息 活动开启
	public readonly static string ON_RefActivity = "onRefActivity";
	
	//刷新客户端显示信息
	public readonly static string ON_RefreshClientStatus = "onRefreshClientStatus";

	//有新的用户进入
	public readonly static string ON_USERCOME = "onUserCome";
}
