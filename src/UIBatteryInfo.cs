/*
 * Shows one seat's player panel (name, title frame, avatar, VIP, money, diamonds, level, score,
 * chips, nuclear energy) and keeps it current from game messages. Awake finds the child widgets
 * and registers one handler per message. SetPlayer binds a Player, chooses which widgets are
 * visible for the current room kind, then refreshes every field through OnChangeInfo. Each field
 * handler returns without writing while no player is bound or while its widget is missing or
 * inactive, so visibility must be settled before a refresh for a newly shown widget to get its
 * value. OnEnable re-reads the room's gold limit into m_maxGold and refreshes again.
 */
using FrameWork;
using UnityEngine;

[AddComponentMenu("Game/UIBatteryInfo")]
public class UIBatteryInfo : MonoBehaviour
{
    /// <summary>
    /// The player whose values are shown; while it is null every field handler returns without
    /// writing.
    /// </summary>
    private Player mPlayer;

    private UILabel UserName;              //玩家昵称
    private UILabel AchieveName;           //玩家称号
    private UISprite AchieveIcon;          //成就图标(玩家头像)
    private UISprite Icon;                 //玩家头像
    private UILabel Vip;                   //VIP等级
    private UILabel Money;                 //玩家金币
    private UILabel Diamond;               //玩家钻石
    private UILabel Level;                 //玩家等级
    private UILabel Score;                 //玩家Boss模式
    private UILabel Chips;
    private UILabel NuclearEnergy;         //核能值
    private int m_chairId;
    //房间携带的金币限制
    private ulong m_maxGold;

    private void Awake()
    {
        // Paths are relative to this object; a missing child leaves its field null, which the
        // refresh handlers check for.
        UserName = this.GetChildComponent<UILabel>("userName");
        AchieveName = this.GetChildComponent<UILabel>("title");
        Icon = this.GetChildComponent<UISprite>("icon");
        // The achievement frame sprite sits under the avatar, so its path goes through "icon".
        AchieveIcon = this.GetChildComponent<UISprite>("icon/NormalBg");
        Vip = this.GetChildComponent<UILabel>("vip");
        Money = this.GetChildComponent<UILabel>("money");
        Diamond = this.GetChildComponent<UILabel>("diamond");
        Level = this.GetChildComponent<UILabel>("Level");
        Score = this.GetChildComponent<UILabel>("score");
        Chips = this.GetChildComponent<UILabel>("chips");
        NuclearEnergy = this.GetChildComponent<UILabel>("NuclearEnergy");
        // Clicking the avatar opens a dashboard for another seat's player, or sends the
        // open-own-info notification when IsPlayer marks the bound player as the local user.
        Utils.OnClickNoScale(Icon.transform, (go) =>
        {
            if (!mPlayer.IsPlayer)
            {
                OpenOtherPlayerInfoDashBoard();
            }
            else
            {
                Utils.Notify(UIGameMsgType.UINotify_Open_PlayerInfo_View, 0);
            }
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_Change_Info, this, OnChangeInfo);
        Utils.Register(UIGameMsgType.UINotify_Change_Money, this, OnChangeMoney);
        Utils.Register(UIGameMsgType.UINotify_Change_Chips, this, OnChangeChips);
        Utils.Register(UIGameMsgType.UINotify_Calculate_Score, this, OnChangeScore);
        Utils.Register(UIGameMsgType.UINotify_Change_level, this, OnChangelevel);
        // Experience changes reuse the level handler, so the level label is re-read on either
        // message.
        Utils.Register(UIGameMsgType.UINotify_Change_Exp, this, OnChangelevel);
        Utils.Register(UIGameMsgType.UINotify_VIP_LevelUp, this, OnChangeVIPlevel);
        Utils.Register(UIGameMsgType.UINotify_Change_Diamond, this, OnChangeDiamond);
        Utils.Register(UIGameMsgType.UINotify_ChangeAchievement_Success, this, OnChangeAhieve);
        Utils.Register(UIGameMsgType.UINotify_Change_Player_Icon, this, OnChangeIcon);
        Utils.Register(UIGameMsgType.UINotify_Change_NuclearEnergy, this, OnChangeNuclearEnergy);
    }

    void OpenOtherPlayerInfoDashBoard()
    {
        // Creates the dashboard UI and hands it the bound player to display.
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIOTHERPLAYERDASHBOARD).GetComponent<UIOtherPlayerDashBoard>().Set(mPlayer);
    }

    /// <summary>
    /// Returns the component of type T on the child at path, or default(T) (null for reference
    /// types) when the child is missing or T does not derive from Component.
    /// </summary>
    private T GetChildComponent<T>(string path)
    {
        Transform child = this.transform.Find(path);
        if (child != null)
        {

            if (typeof(T).IsSubclassOf(typeof(Component)))
            {
                return child.GetComponent<T>();
            }
        }
        return default(T);
    }


    private void OnEnable()
    {
        // The limit is read on every enable, so it follows the room that is current at that
        // moment.
        CheckRoomMaxValue();
        // Null is passed because no handler here reads its message argument.
        OnChangeInfo(null);
    }

    public void SetPlayer(Player plyaer)
    {
        mPlayer = plyaer;
        // This must run before the refresh: the refresh skips any widget that is inactive, so a
        // widget shown only now would otherwise keep stale text.
        ResetByRoomKind();
        OnChangeInfo(null);
    }

    private void CheckRoomMaxValue()
    {
        // Sets m_maxGold from the current room template's Limit entry "1003". A null template, a
        // missing entry, or any exception while looking up or parsing falls back to 2147483647,
        // which is int.MaxValue.
        try
        {
            int roomId = GameMgr.Instance().RoomId;

            RoomTemplate template = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[roomId];
            if (template != null)
            {
                if (template.Limit.ContainsKey("1003"))
                {
                    m_maxGold = Utils.GetULong(template.Limit, "1003");
                }
                else
                {
                    m_maxGold = 2147483647ul;
                }
            }
            else
            {
                m_maxGold = 2147483647ul;
            }
        }
        catch
        {
            m_maxGold = 2147483647ul;
        }
    }
    private void ResetByRoomKind()
    {
        // Shows or hides widgets by room kind, with IsPlayer splitting the local user's panel from
        // the others; in the regular-style rooms, for example, the own panel shows diamonds and
        // the other panels show level. Room kinds not listed, and widgets a case does not mention,
        // keep their current state.
        switch ((GameType)GameMgr.Instance().RoomKindId)
        {
            case GameType.Inivite_Room:
            case GameType.DragonNest_Room:
            case GameType.NineTw_Room:
            case GameType.Regular_Room:
                if (Money != null)
                {
                    Money.gameObject.SetActive(true);
                }
                if (Score != null)
                {
                    Score.gameObject.SetActive(false);
                }
                if (Diamond != null)
                {
                    Diamond.gameObject.SetActive(mPlayer.IsPlayer);
                }
                if (Level != null)
                {
                    Level.gameObject.SetActive(!mPlayer.IsPlayer);
                }
                if (Chips != null)
                {
                    Chips.gameObject.SetActive(false);
                }
                break;
            case GameType.Match_Room:
                if (Money != null)
                {
                    Money.gameObject.SetActive(mPlayer.IsPlayer);
                }
                if (Diamond != null)
                {
                    Diamond.gameObject.SetActive(mPlayer.IsPlayer);
                }
                if (Score != null)
                {
                    Score.gameObject.SetActive(!mPlayer.IsPlayer);
                }
                if (Chips != null)
                {
                    Chips.gameObject.SetActive(!mPlayer.IsPlayer);
                }
                if (Level != null)
                {
                    Level.gameObject.SetActive(false);
                }
                break;
            case GameType.Boss_room:
                if (Money != null)
                {
                    Money.gameObject.SetActive(true);
                }
                if (Score != null)
                {
                    Score.gameObject.SetActive(true);
                    // In Boss rooms the score label takes over the diamond label's position, and
                    // the diamond label is then hidden.
                    Score.transform.localPosition = Diamond.transform.localPosition;
                }
                if (Level != null)
                {
                    Level.gameObject.SetActive(false);
                }
                if (Diamond != null)
                {
                    Diamond.gameObject.SetActive(false);
                }
                if (Chips != null)
                {
                    Chips.gameObject.SetActive(false);
                }
                break;
            // Prize and free rooms show chips and score and hide money, diamonds and level for
            // every seat alike.
            case GameType.Prize_Room:
            case GameType.Free_Room:
                if (Level != null)
                {
                    Level.gameObject.SetActive(false);
                }
                if (Chips != null)
                {
                    Chips.gameObject.SetActive(true);
                }
                if (Diamond != null)
                {
                    Diamond.gameObject.SetActive(false);
                }
                if (Score != null)
                {
                    Score.gameObject.SetActive(true);
                }
                if (Money != null)
                {
                    Money.gameObject.SetActive(false);
                }
                break;
            // Only level and diamonds change here; money, score and chips keep whatever state they
            // had before.
            case GameType.Nuclear_War:
                if (Level != null)
                {
                    Level.gameObject.SetActive(!mPlayer.IsPlayer);
                }
                if (Diamond != null)
                {
                    Diamond.gameObject.SetActive(mPlayer.IsPlayer);
                }
                break;
        }
    }

    /// <summary>
    /// Runs every field handler in turn; each checks only its own widget, so one missing widget
    /// does not stop the others from updating.
    /// </summary>
    private void OnChangeInfo(object obj)
    {
        OnChangeName(obj);
        OnChangeScore(obj);
        OnChangeMoney(obj);
        OnChangeChips(obj);
        OnChangeDiamond(obj);
        OnChangeAhieve(obj);
        OnChangeVIPlevel(obj);
        OnChangelevel(obj);
        OnChangeIcon(obj);
        OnChangeNuclearEnergy(obj);
    }

    private void OnChangeIcon(object obj)
    {
        if (mPlayer == null || Icon == null || !Icon.gameObject.activeInHierarchy)
        {
            return;
        }
        // Maps the player's icon id to a sprite name through Utils.GetFaceId.
        Icon.spriteName = Utils.GetFaceId(mPlayer.Icon);
    }

    private void OnChangeAhieve(object obj)
    {
        // Only the frame sprite's activity is checked; AchieveName is toggled below with
        // Utils.SetActive.
        if (mPlayer == null || AchieveIcon == null || !AchieveIcon.gameObject.activeInHierarchy)
        {
            return;
        }
        // A title id found in the achievement templates shows its name and its frame at 116x116;
        // otherwise the name is hidden and the default frame is used at 90x90.
        if (TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic.CheckID(mPlayer.Title))
        {
            AchieveTemplate mAchieveTemplate = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[mPlayer.Title];
            Utils.SetActive(AchieveName, true);
            AchieveName.text = mAchieveTemplate.Name;
            AchieveIcon.spriteName = mAchieveTemplate.FaceIcon;
            Utils.ResizeSprit(AchieveIcon, 116, 116);
        }
        else
        {
            Utils.SetActive(AchieveName, false);
            AchieveIcon.spriteName = "TouXiangKuan_1";
            Utils.ResizeSprit(AchieveIcon, 90, 90);
        }
    }

    private void OnChangeName(object obj)
    {
        if (mPlayer == null || UserName == null || !UserName.gameObject.activeInHierarchy)
        {
            return;
        }
        // Room 1100 shows a name; any other room shows a seat label counted from one, e.g. ChairId
        // 0 gives "1号机".
        if (GameMgr.Instance().RoomId == 1100)
        {
            string str = string.Empty;
            // The real nickname shows on the local user's own panel, or on every panel when
            // Utils.CheckTextVip is true; other panels get a localized text built from the
            // player's Uid.
            if (Utils.CheckTextVip() || mPlayer.IsPlayer)
            {
                str = mPlayer.NickName.ToString();
            }
            else
            {
                str = Localization.Get("TEXT_PLAYERNICKNAME", mPlayer.Uid);
            }

            // The chosen text is passed through Utils.LimitLenString with 5 before display.
            UserName.text = Utils.LimitLenString(5, str);
        }
        else
        {
            UserName.text = string.Format("{0}号机", mPlayer.ChairId + 1);
        }
    }

    private void OnChangeScore(object obj)
    {
        if (mPlayer == null || Score == null || !Score.gameObject.activeInHierarchy)
        {
            return;
        }
        Score.text = mPlayer.Score.ToString();
    }

    private void OnChangeMoney(object obj)
    {
        if (mPlayer == null || Money == null || !Money.gameObject.activeInHierarchy)
        {
            return;
        }
        Money.text = mPlayer.Money.ToString();
    }

    private void OnChangeChips(object obj)
    {
        if (mPlayer == null || Chips == null || !Chips.gameObject.activeInHierarchy)
        {
            return;
        }
        Chips.text = mPlayer.Chips.ToString();
    }

    private void OnChangeDiamond(object obj)
    {
        if (mPlayer == null || Diamond == null || !Diamond.gameObject.activeInHierarchy)
        {
            return;
        }
        Diamond.text = mPlayer.Diamond.ToString();
    }

    private void OnChangeVIPlevel(object obj)
    {
        if (mPlayer == null || Vip == null || !Vip.gameObject.activeInHierarchy)
        {
            return;
        }
        Vip.text = mPlayer.VIP.ToString();
    }

    private void OnChangelevel(object obj)
    {
        if (mPlayer == null || Level == null || !Level.gameObject.activeInHierarchy)
        {
            return;
        }
        Level.text = mPlayer.Level.ToString();
    }

    private void OnChangeNuclearEnergy(object obj)
    {
        if (mPlayer == null || NuclearEnergy == null || !NuclearEnergy.gameObject.activeInHierarchy)
        {
            return;
        }
        NuclearEnergy.text = mPlayer.NuclearEnergy.ToString();
    }

}
