/*
 * Runs the bubble-elimination mini game's flow through server requests: joining its room, starting
 * a level, reporting a cleared level with its score, and asking for dropped props. EnterPopWorld
 * asks for the room list, and EnterPopGame takes the first room and sits down in it. EnterLevel
 * starts a level and, on success, builds the PopGameMain UI and hands it the server reply.
 * LevelVictory posts the score, and ShowPop opens the result panel, collects the awards and moves
 * CurSelectLevel and CurMaxLevel on. The singleton also holds state that other game scripts share,
 * such as the main UI reference and the IsChangingColor and IsBoomItem flags that PopToolsItem
 * sets and checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FrameWork;
using SimpleJson;
using UnityEngine;

namespace PopGame
{
    /// <summary>
    /// Plain value holder for one goal entry; PopGameMgr keeps a list of them in its PopGameGoal
    /// field.
    /// </summary>
    public struct PopGameGoal
    {
        public List<int> singlePopId;
        public string popPic;
        public int singlePopNum;
        public string PopAnotherPic;

        /// <summary>
        /// The arguments come in a different order from the fields: the count is second and the
        /// icon third, so (ids, 5, "a", "b") stores singlePopNum 5 and popPic "a".
        /// </summary>
        public PopGameGoal(List<int> id, int num, string icon, string popAnotherPic)
        {
            this.singlePopId = id;
            this.singlePopNum = num;
            this.popPic = icon;
            this.PopAnotherPic = popAnotherPic;
        }
    }

    public struct PopGameRank
    {
        public int rank;
        public string nickName;
        public int score;

        public PopGameRank(int _rank, string _nickName, int _score)
        {
            this.rank = _rank;
            this.nickName = _nickName;
            this.score = _score;
        }

        /// <summary>
        /// Marks the entry as empty with rank and score -1, which PopRank.InitPopRankData shows as
        /// unranked. Because this is a struct, only the copy it is called on changes.
        /// </summary>
        internal void Clear()
        {
            this.rank = -1;
            this.nickName = string.Empty;
            this.score = -1;
        }
    }

    public class PopGameMgr : Singleton<PopGameMgr>
    {
        public const int LINENUM = 7;
        public const int NONECATCH = 14;
        public const float CHECKTIME = 0.3f;
        public const int PICRANGE = 80;
        public const float SIDEHEIGHT = 92f;
        public const float MOVETIME = 0.08f;
        public const float TIPTIME = 5f;
        public const int LINERENDERCOUNT = 0;
        public const int ENMPTYPOPSINGLE = 100001;
        /// <summary>
        /// Null until the first successful EnterLevel creates the game UI; other scripts reach the
        /// running level through it.
        /// </summary>
        public PopGameMain main;
        /// <summary>
        /// The room GetRoomList picked; it stays null when the first listed room is not a Pop_Room.
        /// </summary>
        private Room mPopRoom;
        /// <summary>
        /// Reused buffer for the awards of the last finish reply; ShowPop clears it on every reply
        /// and passes it to the result panel.
        /// </summary>
        List<Item> mAwardItem = new List<Item>();
        public List<PopGameGoal> PopGameGoal = new List<PopGameGoal>();
        public int CurTotalScore = 0;
        public int CurMaxLevel;
        private int mCurSelectLevel;
        public int CurSelectLevel
        {
            get
            {
                return this.mCurSelectLevel;
            }
            set
            {
                // Clamped to the range from 1 to the number of level templates, so the increment
                // after clearing the last level keeps pointing at that level. With 10 templates,
                // setting 11 stores 10 and setting 0 stores 1.
                this.mCurSelectLevel = Mathf.Clamp(value, 1, TemplateMgr<PopGameDataTemplateMgr, PopGameDataTemplate>.Dic.Count);
            }
        }
        /// <summary>
        /// Best score for the selected level, taken from selfRank on entry; it is -1 when the reply
        /// lacks it.
        /// </summary>
        public int CurLevelMaxScore = 0;
        public int CurRewardLevel;

        /// <summary>
        /// 是否处于奇趣仙境变色状态
        /// </summary>
        public bool IsChangingColor;

        /// <summary>
        /// 是否处于爆炸泡泡状态
        /// </summary>
        public bool IsBoomItem;
        public const float GAMEENDSHOWTIME = 0.3f;
        #region 进入或者离开每关的消消乐
        /// <summary>
        /// Asks the server to start the given level. The level is stored in CurSelectLevel only
        /// after a result of 0, so a refused request keeps the previous selection and falls back to
        /// the select screen.
        /// </summary>
        public void EnterLevel(int level)
        {
            JsonObject js = new JsonObject();
            js["levelID"] = level;
            js["tableID"] = Singleton<GameMgr>.Instance().TableId;
            js["chairID"] = Singleton<GameMgr>.Instance().Self.ChairId;
            js["roomID"] = Singleton<GameMgr>.Instance().RoomId;
            Debuger.Log(js);
            MonoSingleton<Net>.Instance().Request(RequestPro.eliminationStartLevel, js, (JsonObject j) =>
            {
                Debuger.Log(j);
                if (Utils.GetInt(j, "result", -1) == 0)//进入成功
                {
                    CurSelectLevel = level;
                    Debuger.Log(j);
                    CurLevelMaxScore = Utils.GetInt(Utils.GetJson(j, "selfRank"), "score", -1);
                    ClosePopGameSelect();
                    MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_BG_POPGAMESTAR, true);
                    //创建游戏界面
                    main = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPOPGAMEMGR).GetComponent<PopGameMain>();
                    main.EnterLevel(level, j);
                    MonoSingleton<TalkingDataCommonApi>.Instance().PopGameTd(EventsCausation.连连消进入, CurSelectLevel);
                }
                else
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_ENTERROOM_ERROR");
                    // A failed entry also destroys any open game UI and restores the select music,
                    // as a normal exit does.
                    LeavelLevel();
                }
            }, true, true);
        }

        //退出游戏
        public void LeavelLevel()
        {
            // Reopens the level select before it destroys the game UI, then switches back to the
            // select screen music.
            OpenPopGameSelect();
            MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIPOPGAMEMGR);
            MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_BG_POPGAME, true);
        }

        //打开游戏选择界面
        public void OpenPopGameSelect()
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPOPGAMESELECT);
        }
        //关闭游戏选择界面
        public void ClosePopGameSelect()
        {
            MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIPOPGAMESELECT);
        }
        #endregion
        #region 奇趣仙境掉落道具
        /// <summary>
        /// Requests a prop drop for the current seat. Result 0 shows the returned items in an award
        /// pop, result 1 shows the server's error text, and any other nonzero result is ignored.
        /// </summary>
        public void DropItem()
        {
            JsonObject jsonObject = new JsonObject();
            jsonObject["tableID"] = Singleton<GameMgr>.Instance().TableId;
            jsonObject["chairID"] = Singleton<GameMgr>.Instance().Self.ChairId;
            jsonObject["roomID"] = Singleton<GameMgr>.Instance().RoomId;
            MonoSingleton<Net>.Instance().Request(RequestPro.eliminationDropProps, jsonObject, delegate (JsonObject j)
            {
                Debuger.Log(j);
                if (Utils.GetInt(j, "result", -1) != 0)
                {
                    if (Utils.GetInt(j, "result", -1) == 1)
                    {
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop(Utils.GetString(j, "error", string.Empty));
                    }
                }
                else
                {
                    Singleton<UIPopsMgr>.Instance().CreateAwardPop(Utils.GetJson(j, "items"));
                }
            }, false, true);
        }
        #endregion
        #region 结算奖励
        //通关回调
        public void LevelVictory(int score)
        {
            // Reports the cleared level and its score. CurSelectLevel must still be the level that
            // was played, because ShowPop later reads its cost and then advances it.
            JsonObject js = new JsonObject();
            js["levelID"] = CurSelectLevel;
            js["tableID"] = Singleton<GameMgr>.Instance().TableId;
            js["chairID"] = Singleton<GameMgr>.Instance().Self.ChairId;
            js["roomID"] = Singleton<GameMgr>.Instance().RoomId;
            js["score"] = score;
            Debuger.Log(js);
            MonoSingleton<TalkingDataCommonApi>.Instance().PopGameTd(EventsCausation.连连消进入, CurSelectLevel);
            MonoSingleton<Net>.Instance().Request(RequestPro.eliminationFinishLevel, js, (JsonObject j) =>
            {
                ShowPop(j, score);
            }, true, true);
        }

        /// <summary>
        /// Handles the finish reply. On result 0 it opens the success panel, turns every key/value
        /// pair of each award.propsArray entry into an Item, and moves progress on; any other
        /// result returns to the select screen.
        /// </summary>
        private void ShowPop(JsonObject js, int score)
        {
            Debuger.Log(js);
            mAwardItem.Clear();
            if (Utils.GetInt(js, "result", -1) == 0)
            {
                GameObject popPaseView = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.POPCHALLENGESUCCEED);

                Dictionary<string, string> AwardJson = new Dictionary<string, string>();
                JsonObject award = Utils.GetJson(js, "award");
                JsonArray jonArr = Utils.GetArray(award, "propsArray");

                foreach (object node in jonArr)
                {
                    // Each entry's keys become item template ids and its values become counts, so
                    // {"4015":"2"} turns into Item(4015, 2).
                    Utils.ForEach(node as JsonObject, (o, b) => { AwardJson.Add(o, b.ToString()); });
                }
                int[] keys = new int[AwardJson.Keys.Count];
                int count = 0;
                foreach (string key in AwardJson.Keys)
                {
                    keys[count] = Utils.TryParseInt(key);
                    mAwardItem.Add(new Item(keys[count], Utils.TryParseInt(AwardJson[keys[count].ToString()])));
                    count++;
                }

                // The best score shown is the larger of the stored best and this score. A best of
                // 500 with a score of 300 shows 500, a score of 700 shows 700, and a best of -1
                // always yields the score. The cost is read before CurSelectLevel moves on, so it
                // belongs to the level just played.
                popPaseView.GetComponent<PopChallengeSucceed>().InitPopSucceed(CurSelectLevel, score, CurLevelMaxScore - score > 0 ? CurLevelMaxScore : score, mAwardItem, TemplateMgr<PopGameDataTemplateMgr, PopGameDataTemplate>.Dic[Singleton<PopGameMgr>.Instance().CurSelectLevel].Cost);
                // CurMaxLevel moves on only when the frontier level itself is cleared; replaying
                // an earlier level leaves it unchanged.
                if (CurSelectLevel == CurMaxLevel)
                {
                    CurMaxLevel++;
                }
                // Selects the next level; the clamp holds it at the last level.
                CurSelectLevel++;

            }
            else
            {
                LeavelLevel();
            }
        }
        #endregion
        #region 进入奇趣仙境
        //预加载进入大厅场景之前的前置加载，点击奇趣仙境预加载
        public void EnterPopWorld()
        {
            // First step of joining: the room-list reply goes to EnterPopGame, which sits down in
            // the first room.
            MonoSingleton<NetMgr>.Instance().RequestEnterRoom(GameType.Pop_Room, delegate (JsonObject js)
            {
                EnterPopGame(new getRoomList(js).roomList);
            });
        }
        //预加载进入大厅场景之前的前置加载，点击奇趣仙境预加载
        public void EnterPopWorldSuccess()
        {
            // Only opens the level select; EnterPopWorld is what joins the room.
            OpenPopGameSelect();
        }

        /// <summary>
        /// 获取房间
        /// </summary>
        /// <param name="roomlist_msg"></param>
        private void GetRoomList(JsonArray roomlist_msg)
        {
            // Reads only the first room. Its gameKind is written to GameMgr.RoomKindId in every
            // case, and mPopRoom is built with its id only when that kind is Pop_Room.
            if (roomlist_msg == null) { return; }

            mPopRoom = null;
            GameType _kindid = GameType.None;
            JsonObject first_room = roomlist_msg[0] as JsonObject;
            _kindid = (GameType)Convert.ToInt32(first_room["gameKind"]);
            Singleton<GameMgr>.Instance().RoomKindId = _kindid;
            if (_kindid == GameType.Pop_Room)
            {
                mPopRoom = new Room();
                mPopRoom.KindID = (GameType)Utils.GetInt(first_room, "gameKind", -1);
                mPopRoom.RoomID = Convert.ToInt32(first_room["id"]);
            }
        }

        /// <summary>
        /// 加入房间
        /// </summary>
        /// <param name="roomlist_msg"></param>
        private void EnterPopGame(JsonArray roomlist_msg)
        {
            // Sits down in the room GetRoomList chose. The room list in the sitdown reply is
            // parsed again, so mPopRoom and RoomKindId follow the server's latest answer.
            if (roomlist_msg == null) { return; }

            mPopRoom = null;
            GetRoomList(roomlist_msg);
            MonoSingleton<NetMgr>.Instance().RequestSitdown(mPopRoom.RoomID, (JsonObject js) =>
            {
                JsonArray roomListEnter = new getRoomList(js).roomList;
                GetRoomList(roomListEnter);
            });
        }
        #endregion
        #region 挑战失败。

        public void ShowChallengeFailed()
        {
            // Hands the call to the game UI, so main must have been set by a successful
            // EnterLevel.
            main.ShowChallengeFailedView();
        }
        #endregion
    }
}
