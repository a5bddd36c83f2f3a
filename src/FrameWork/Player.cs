/*
 * Holds one player's profile and in-game state, whether the local user or another player, and
 * broadcasts UI notifications when key values change. SetPlayerData is the usual entry point: it
 * takes a server JSON object and routes each present key through the matching property setter, so
 * side effects such as notifications, the SDK level report and the clock start all fire during
 * parsing. Many setters notify only when m_isPlayer is true, so IsPlayer must be set before
 * SetPlayerData for the local user's UI and equipment handling to apply. Some setters fire only on
 * a real change, others on every assignment.
 */
using UnityEngine;
using System;
using SimpleJson;
//extra

namespace FrameWork
{
    public class Player
    {
        private int m_playeruId = 0;
        /// <summary>
        /// Marks the local user; it gates most UI notifications, the SDK level report, the face
        /// clock and the equipment lookup in SetPlayerData.
        /// </summary>
        private bool m_isPlayer = false;
        private bool m_isRobot = false;
        private string m_nickName = null;
        private int m_sex = 0;
        private int m_icon = 0;
        private ulong m_money = 0;
        private ulong m_diamod = 0;
        private ulong m_score = 0;
        private int m_level = 0;
        private ulong m_Exp = 0;
        private int m_title = 0;
        private int m_VIPlevel = 0;
        private int m_vipExp = 0;
        private int m_championPoint = 0;
        private int m_exchangePoint = 0;
        private int m_fatigue = 0;
        private bool m_isActivityCharge = false;
        private int m_trailTimes;
        private int m_almsTimes;
        private int m_chairId = 0;
        private int m_curGunRate = 0;
        private int m_chips = 0;
        private string m_nuclearGunId;
        private int m_nuclearGunLevel = 0;
        private ulong m_nuclearEnergy = 0;
        private int m_isGetReward = 0;
        private int m_loginDays = 0;
        /// <summary>
        /// Starts at 1, the lower bound the BoxRewardId getter clamps to.
        /// </summary>
        private int m_boxRewardId = 1;
        private int m_getOnLineReward = 0;
        private int m_lastWeekRankAward = 0;
        private string m_BindPhone = null;
        private int m_UserPanTimes = 0;
        /// <summary>
        /// These public fields back NestArrowValue, NestArrowRank, BombNum, NuBombNum and Intimacy;
        /// writing them directly skips the notifications those setters send.
        /// </summary>
        public int m_NestValue = 0;
        public int m_NestRank = 0;
        public int m_bombNum = 0;
        public int m_NuclearBombNum = 0;
        public ulong m_Intimacy = 0;
        private int m_faceRemainingTime = 0;
        private Equipment m_equipment = null;
        private SinglRageSkill m_CurRageSkill;
        public Equipment DragonAgoGunType;
        public int DragonAgoGunValue;

        /// <summary>
        /// Starts with a fresh instance, so CurSkill is non-null until something assigns null to
        /// it.
        /// </summary>
        BulletSkillMessage m_skill = new BulletSkillMessage();
        public SinglRageSkill CurRageSkill
        {
            get {return m_CurRageSkill;}
            set { m_CurRageSkill = value; }
        }

        public BulletSkillMessage CurSkill
        {
            get 
            {
                return m_skill;
            }
            set
            {
                m_skill = value;
            }
        }

        public Equipment Equipment
        {
            get 
            {
                return m_equipment;
            }

            set 
            {
                m_equipment = value;
            }
        }

        public int AlmsTimes
        {
            get
            {
                return m_almsTimes;
            }
            set
            {
                m_almsTimes = value;
            }
        }

        public int UserPanTimes
        {
            get
            {
                return m_UserPanTimes;
            }
            set
            {
                m_UserPanTimes = value;
            }
        }

        public bool FirstAcitivity
        {
            get
            {
                return this.m_isActivityCharge;
            }
            set
            {
                // Only a real change is stored, and the charge-button notification goes out only
                // for the local user.
                if (this.m_isActivityCharge != value)
                {
                    this.m_isActivityCharge = value;
                    if (this.m_isPlayer)
                    {
                        Utils.Notify(UIGameMsgType.UINotify_ShowChargeBtn, true);
                    }
                }
            }
        }

        public int VipExp
        {
            get
            {
                return this.m_vipExp;
            }

            set
            {
                if (value != this.m_vipExp)
                {
                    this.m_vipExp = value;
                    Utils.Notify(UIGameMsgType.UINotify_Change_VIPExp);
                }
            }
        }

        public int GetReward
        {   
            get
            {
                return this.m_isGetReward;
            }

            set
            {
                // A value of 0 also resets AccountMgr's AuthenTime before storing; unlike the
                // change-checked setters, this one sends the SignView status notification on every
                // assignment.
                if(value == 0)
                    Singleton<AccountMgr>.Instance().AuthenTime = 0;
                this.m_isGetReward = value;
                Utils.Notify(UIGameMsgType.UINotify_SignView_Status);
            }
        }


        public int LoginDays
        {
            get
            {
                return this.m_loginDays;
            }
            set
            {
                this.m_loginDays = value;
            }
        }

        public int BoxRewardId
        {
            get
            {
                // The stored value stays raw and only reads are clamped; for example, a stored 0
                // or -1 reads as 1, and a stored 12 reads as 8.
                return Mathf.Clamp(m_boxRewardId, 1, 8);//配置里模板配置最大的数量是8个
            }
            set
            {
                this.m_boxRewardId = value;
            }
        }

        public int GetOnLineReward
        {
            get
            {
                return this.m_getOnLineReward;
            }
            set
            {
                this.m_getOnLineReward = value;
            }
        }

        public int Chips
        {
            get
            {
                return this.m_chips;
            }
            set
            {
                // Notifies on every assignment, for any player, even when the value is unchanged.
                this.m_chips = value;
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_Chips);
            }
        }

        public string NuclearGunId
        {
            get
            {
                return this.m_nuclearGunId;
            }
            set
            {
                this.m_nuclearGunId = value;
            }
        }

        public int NuclearGunLevel
        {
            get
            {
                return this.m_nuclearGunLevel;
            }
            set
            {
                this.m_nuclearGunLevel = value;
            }
        }

        public ulong NuclearEnergy
        {
            get
            {
                return this.m_nuclearEnergy;
            }
            set
            {
                this.m_nuclearEnergy = value;
                Utils.Notify(UIGameMsgType.UINotify_Change_NuclearEnergy);
            }
        }

        public int CurGunRate
        {
            get
            {
                return this.m_curGunRate;
            }
            set
            {
                this.m_curGunRate = value;
            }
        }

        public int Sex
        {
            get
            {
                return this.m_sex;
            }

            set
            {
                m_sex = value;
            }
        }

        public int MatchPoint
        {
            get
            {
                return this.m_championPoint;
            }
            set
            {
                this.m_championPoint = value;
            }
        }

        public int ExchangePoint
        {
            get
            {
                return this.m_exchangePoint;
            }
            set
            {
                // Notifies only on a real change, but for any player, not just the local user.
                if (value != this.m_exchangePoint)
                {
                    this.m_exchangePoint = value;
                    Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Lottery_CanGet);
                }
            }
        }

        public int Fatigue
        {
            get
            {
                return this.m_fatigue;
            }
            set
            {
                // Stored and announced only when the value actually changes, and announced only
                // for the local user; the Diamond setter below follows the same pattern.
                if (value != this.m_fatigue)
                {
                    this.m_fatigue = value;
                    if (this.m_isPlayer)
                    {
                        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_Fatigue);
                    }
                }
            }
        }

        public ulong Diamond
        {
            get
            {
                return this.m_diamod;
            }

            set
            {
                if (value != this.m_diamod)
                {
                    this.m_diamod = value;
                    if (this.m_isPlayer)
                    {
                        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_Diamond);
                    }
                }
            }
        }

        public int Level
        {
            get
            {
                return this.m_level;
            }

            set
            {
                // A change counts as a level-up only when the new value is higher and the old
                // level was above 0. In that case the level is stored, the SDK gets a LEVELUP
                // report for the local user only, and the level notification carries whether this
                // is the local user. For example, 5 to 6 reports and notifies, while 0 to 6 on
                // first load and 6 to 5 are stored silently.
                int lvl = value - this.m_level;
                if (lvl > 0 && this.m_level > 0)
                {
                    this.m_level = value;
                    if (this.m_isPlayer)
                        MonoSingleton<SDKManager>.Instance().Report(SDKReportType.LEVELUP);
            		Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_level, this.m_isPlayer);
                }
                else
                {
                    this.m_level = value;
                }
            }
        }

        public int NestArrowValue
        {
            get
            {
                return this.m_NestValue;
            }

            set
            {
                this.m_NestValue = value;
                // These counter notifications carry the uid so listeners can tell which player
                // changed. NestArrowValue, NestArrowRank and BombNum notify for every player,
                // while NuBombNum and Intimacy notify only for the local user.
                Utils.Notify(UIGameMsgType.UINotify_Change_NestArrowV, this.m_playeruId);
            }
        }

        public int NestArrowRank
        {
            get
            {
                return this.m_NestRank;
            }

            set
            {
                this.m_NestRank = value;
                Utils.Notify(UIGameMsgType.UINotify_Change_NestArrowR, this.m_playeruId);
            }
        }

        public int BombNum
        {
            get
            {
                return this.m_bombNum;
            }

            set
            {
                this.m_bombNum = value;
                Utils.Notify(UIGameMsgType.UINotify_Change_BombNum, this.m_playeruId);
            }
        }

        public int NuBombNum
        {
            get
            {
                return this.m_NuclearBombNum;
            }

            set
            {
                this.m_NuclearBombNum = value;
                if (m_isPlayer)
                    Utils.Notify(UIGameMsgType.UINotify_Change_NuBombNum, this.m_playeruId);
            }
        }

        public ulong Intimacy
        {
            get
            {
                return this.m_Intimacy;
            }

            set
            {
                this.m_Intimacy = value;
                if(m_isPlayer)
                    Utils.Notify(UIGameMsgType.UINotify_Change_Intimacy, this.m_playeruId);
            }
        }

        public int FaceRemainingTime
        {
            get
            {
                return this.m_faceRemainingTime;
            }

            set
            {
                this.m_faceRemainingTime = value;
                if (m_isPlayer)
                {
                    Utils.Notify(UIGameMsgType.UINotify_Change_LimitFaceTime, this.m_playeruId);
                    // A positive time starts a GOLDFACE clock for that duration, and its
                    // completion callback asks RechargeCommonApi for fresh limit-face info. Zero
                    // or less stops a running GOLDFACE clock if one exists. For other players the
                    // value is stored with no clock and no notification.
                    if (this.m_faceRemainingTime > 0)
                    {
                        Clock.CreateClock(EN_CLOCK_TYPE.GOLDFACE, this.m_faceRemainingTime, null, delegate(Clock over)
                        {
                            MonoSingleton<RechargeCommonApi>.Instance().GetLimitFaceInfo();
                        });
                    }
                    else if (Clock.CheckClock(EN_CLOCK_TYPE.GOLDFACE))
                    {
                        Clock.StopClock(EN_CLOCK_TYPE.GOLDFACE);
                    }
                }
            }
        }

        public ulong Exp
        {
            get
            {
                return this.m_Exp;
            }

            set
            {
                this.m_Exp = value;
                // Notifies on every assignment for any player, passing false as the extra
                // argument.
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_Exp, false);
            }
        }

        public int Title
        {
            get 
            {
                return m_title;
            }

            set
            {
                this.m_title = value;
            }
        }

        public int VIP
        {
            get 
            {
                return m_VIPlevel;
            }

            set 
            {
                // Only increases are stored; an equal or lower value is ignored, so VIP cannot
                // drop through this setter. For example, 3 to 5 stores and, for the local user,
                // notifies, while 5 to 3 leaves 5.
                int viplvl = value - m_VIPlevel;
                if (viplvl > 0) 
                {
                    m_VIPlevel = value;
                    if (this.m_isPlayer)
                    {
                        Utils.Notify(UIGameMsgType.UINotify_ChangeVipLevel);
                    }
                }
            }
        }



        public string NickName
        {
            get
            {
                return m_nickName;
            }

            set
            {
                m_nickName = value;
            }
        }

        public int ChairId
        {
            get
            {
                return m_chairId;
            }

            set
            {
                m_chairId = value;
            }
        }

        

        public bool IsPlayer
        {
            get 
            {
                return m_isPlayer;
            }

            set
			{
				m_isPlayer = value;
			}
        }

        public int Icon
        {
            get
            {
                return m_icon;
            }

            set
			{
				m_icon = value;
			}
        }

        public ulong Money
        {
            get
            {
                return m_money;
            }
            set
            {
                if (value > ulong.MaxValue)
                {
                    this.m_money = ulong.MaxValue;
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("Too_Much_Gold");
                }
                else
                {
                    this.m_money = value;
                }
                // The notification goes out on every assignment, changed or not, for every player.
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_Money);
            }
        }

        public ulong Score
        {  
			get 
			{
				return m_score;
			}
			set 
			{
                this.m_score = value;
                // Like Money, this notifies on every assignment regardless of change or player.
                Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Calculate_Score);
			}
        }

        public int Uid 
        {
        	get 
			{
				return m_playeruId;
			}
        	set 
			{
				m_playeruId = value;
			}
        }

        public bool IsRobot
        {
            get
            {
                return m_isRobot;
            }
            set
            {
                m_isRobot = value;
            }
        }

        public int LastWeekRankAward
        {
            get
            {
                return this.m_lastWeekRankAward;
            }
            set
            {
                this.m_lastWeekRankAward = value;
            }
        }
        /// <summary>
        /// Each key is applied only when present, so a partial update leaves the other fields as
        /// they were. Values go through the properties, so their notifications fire one key at a
        /// time in the order below.
        /// </summary>
        public void SetPlayerData(JsonObject js)
        {
            Debuger.Log("Set Player Data <color=orange>" + js + "</color>");
            if (js.ContainsKey("chairID"))
            {
                ChairId = Utils.GetInt(js, "chairID", -1);
            }
            if (js.ContainsKey("uid"))
            {
                Uid = Utils.GetInt(js, "uid", -1);
            }

            if (js.ContainsKey("nickName"))
            {
                NickName = Utils.GetString(js, "nickName", string.Empty);
            }

            if (js.ContainsKey("sex"))
            {
                Sex = Utils.GetInt(js, "sex", -1);
            }

            if (js.ContainsKey("diamond"))
            {
                Diamond = Utils.GetULong(js, "diamond", 0);
            }

            if (js.ContainsKey("matchScore"))
            {
                MatchPoint = Utils.GetInt(js, "matchScore", -1);
            }

            if (js.ContainsKey("entityScore"))
            {
                ExchangePoint = Utils.GetInt(js, "entityScore", -1);
            }

            if (js.ContainsKey("score"))
            {
                Score = Utils.GetULong(js, "score", 0);
            }
            
            if (js.ContainsKey("faceID"))
            {
                Icon = Utils.GetInt(js, "faceID", -1);
            }

            if (js.ContainsKey("level"))
            {
                Level = Utils.GetInt(js, "level", -1);
            }

            if (js.ContainsKey("exp"))
            {
                Exp = Utils.GetULong(js, "exp", 0);
            }

            if (js.ContainsKey("achievementID"))
            {
                Title = Utils.GetInt(js, "achievementID", -1);
            }

            if (js.ContainsKey("vip_level"))
            {
                VIP = Utils.GetInt(js, "vip_level", -1);
            }

            if (js.ContainsKey("vip_exp"))
            {
                VipExp = Utils.GetInt(js, "vip_exp", -1);
            }

            if (js.ContainsKey("fatigue"))
            {
                Fatigue = Utils.GetInt(js, "fatigue", -1);
            }

            if (js.ContainsKey("isFirstCharged"))
            {
                // Any nonzero number counts as true; Convert.ToInt32 throws if the value cannot be
                // converted.
                FirstAcitivity = Convert.ToInt32(js["isFirstCharged"]) != 0;
            }

            if(js.ContainsKey("isGetReward"))
            {
                GetReward = Utils.GetInt(js, "isGetReward", -1);
            }

            if (js.ContainsKey("newUserPanTimes"))
            {
                UserPanTimes = Utils.GetInt(js, "newUserPanTimes", -1);
            }

            if(js.ContainsKey("loginDays"))
            {
                LoginDays = Utils.GetInt(js, "loginDays", -1);
            }

            if (js.ContainsKey("onLineRewardID"))
            {
                GetOnLineReward = Utils.GetInt(js, "onLineRewardID", -1);
            }

            if (js.ContainsKey("token"))
            {
                Chips = Utils.GetInt(js, "token", -1);
            }

            if (js.ContainsKey("newRankAward"))
            {
                LastWeekRankAward = Utils.GetInt(js, "newRankAward", -1);
            }

            if (js.ContainsKey("money"))
            {
                Money = Utils.GetULong(js, "money", 0);
            }

            if(js.ContainsKey("almsTimes"))
            {
                AlmsTimes = Utils.GetInt(js, "almsTimes", -1);
            }

            if (js.ContainsKey("boxRewardId"))
            {
                BoxRewardId = Utils.GetInt(js, "boxRewardId", -1);
            }

            // Handled after token and money, so it takes precedence where it applies. In Prize and
            // Free rooms, gold feeds Chips only when the same object has no token key, so token
            // wins. In any other room, gold replaces Money even if money was also sent.
            if (js.ContainsKey("gold"))
            {
                if (Singleton<GameMgr>.Instance().RoomKindId == GameType.Prize_Room || Singleton<GameMgr>.Instance().RoomKindId == GameType.Free_Room) 
                {
                    if(!js.ContainsKey("token"))
                        Chips = Utils.GetInt(js, "gold", -1);
                }
                else
                {           
                    Money = Utils.GetULong(js, "gold", 0);
                }
            }

            if (js.ContainsKey("equipment"))
            {
                // 6001 is the gun id used when no entry in the equipment object qualifies.
                int equipment = 6001;
                // Each entry whose key is a known gun template id and whose value parses to 1
                // overwrites equipment, so with several such entries the last one iterated wins.
                Utils.ForEach(Utils.GetJson(js, "equipment"), new Action<string, object>((k, v) =>
                {
                    if (TemplateMgr<GunTemplateMgr, GunTemplate>.Dic.CheckID(Utils.TryParseInt(k)) && Utils.TryParseInt(v) == 1)
                    {
                        equipment = Utils.TryParseInt(k);
                    }
                }));

                // The local user gets the shared entry from Equipments.Data, marked equipped in
                // place, while other players get a new Equipment object that is not shared.
                if (IsPlayer)
                {
                    Equipment = Singleton<Equipments>.Instance().Data[equipment];
                    Equipment.EquipmentState = EquipmentState.Equipped;
                }
                else
                {
                    Equipment = new Equipment(equipment, EquipmentState.Equipped);
                }
            }

            if (js.ContainsKey("nuclear"))
            {
                NuclearEnergy = Utils.GetULong(js, "nuclear", 0);
            }

            if (js.ContainsKey("batteryID"))
            {
                NuclearGunId = Utils.GetString(js, "batteryID", string.Empty);
            }

            if (js.ContainsKey("batteryLv"))
            {
                NuclearGunLevel = Utils.GetInt(js, "batteryLv", -1);
            }

            if (js.ContainsKey("rank"))
            {
                NestArrowRank = Utils.GetInt(js, "rank", -1);
            }

            if (js.ContainsKey("armorBreakScore"))
            {
                NestArrowValue = Utils.GetInt(js, "armorBreakScore", -1);
            }

            if (js.ContainsKey("fullScreenBomb"))
            {
                BombNum = Utils.GetInt(js, "fullScreenBomb", -1);
            }

            if (js.ContainsKey("nuclearBomb"))
            {
                NuBombNum = Utils.GetInt(js, "nuclearBomb", -1);
            }

            if (js.ContainsKey("intimacy"))
            {
                Intimacy = Utils.GetULong(js, "intimacy", 0);
            }

            if (js.ContainsKey("faceRemainingTime"))
            {
                FaceRemainingTime = Utils.GetInt(js, "faceRemainingTime", -1);
            }
        }
    }
}
