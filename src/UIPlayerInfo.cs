/*
 * Fills the player card: portrait, nickname, title badge, level number and VIP tier. Awake binds
 * fields, caches the Self player and the TweenPosition, hooks the title button and registers for
 * four messages. Start waits one frame and then fills the whole card. Level and exp messages
 * refresh only the level label, while info and new-achievement messages redo the whole card; all
 * of them are ignored while the card is inactive.
 */
using UnityEngine;
using System.Collections;
using FrameWork;
using System;
using System.Collections.Generic;

public class UIPlayerInfo : MonoBehaviour
{
    [NguiBufField]
    private UISprite m_icon;
    [NguiBufField]
    private UILabel m_name;
    [NguiBufField]
    private UISprite m_euipmentFaceIcon;
    [NguiBufField]
    private Transform m_vip;
    [NguiBufField]
    private UILabel m_vipLevelNum;
    [NguiBufField]
    private UISprite m_spVipIcon;
    //称号
    [NguiBufField]
    private Transform m_achieveBtn;
    [NguiBufField]
    private UIAchieveButton mSingleAchieve;
    [NguiBufField]
    private Transform m_achieveNew;

    [NguiBufField]
    private Transform m_tfBaiYinPar;
    [NguiBufField]
    private Transform m_tfGoldPar;
    [NguiBufField]
    private Transform m_tfTongPar;
    [NguiBufField]
    private Transform m_tfGoldPar1;
    [NguiBufField]
    private UILabel m_LevelNum;

    //星星
    List<Transform> m_achieveStarList = new List<Transform>();
    List<Transform> m_itemStarList = new List<Transform>();
    TweenPosition m_pushTween;

    Player m_player;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_player = Singleton<GameMgr>.Instance().Self;
        m_pushTween = transform.GetComponent<TweenPosition>();
        Utils.OnClick(m_achieveBtn, OnAchieve,EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Change_level, this, OnChangeLevel);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Change_Exp, this, OnChangeLevel);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Change_Info, this, OnChangeInfo);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_TipNewAchieve, this, OnChangeInfo);
    }

    IEnumerator Start()
    {
        // The first fill runs one frame after Start begins, not in the same frame as Awake.
        yield return null;
        InitPlayerMsg();
    }

    void OnChangeInfo(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        InitPlayerMsg();
    }

    void OnChangeLevel(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        InitLevel(m_player.Level);
        
    }

    void InitVip(Int32 Vip)
    {
        m_vipLevelNum.text = Vip.ToString();

        //激活的规则
        int targetVip = 2;
        // Maps the VIP level to a tier: 10 and above gives 0, 6 to 9 gives 1, and anything lower
        // gives 2. For example, VIP 7 gives 1: m_tfTongPar and m_tfBaiYinPar are shown, both gold
        // parents are hidden, and the sprite becomes "icon_vip_01".
        if (Vip >= 10)
        {
            targetVip = 0;
        }
        else if (Vip >= 6)
        {
            targetVip = 1;
        }
        else
        {
            targetVip = 2;
        }
        // The number label is already set; only the tier visuals are skipped when m_tfTongPar is
        // not bound.
        if (m_tfTongPar == null)
            return;
        // This condition covers all three tier values, so m_tfTongPar is shown at every tier.
        Utils.SetActive(m_tfTongPar, targetVip == 1 || targetVip == 0 || targetVip == 2);
        Utils.SetActive(m_tfBaiYinPar, targetVip == 1);
        Utils.SetActive(m_tfGoldPar, targetVip == 0);
        Utils.SetActive(m_tfGoldPar1, targetVip == 0);
        m_spVipIcon.spriteName = "icon_vip_0" + targetVip;
    }

    /// <summary>
    /// 初始化玩家信息
    /// </summary>
    void InitPlayerMsg()
    {
        if (m_player == null)
        {
            Debuger.Log("player is Null");
            return;
        }

        m_icon.spriteName = Utils.GetFaceId(m_player.Icon);
        m_name.text = m_player.NickName;
        InitAchieve(m_player.Title);
        InitLevel(m_player.Level);
        InitVip(m_player.VIP);
    }

    /// <summary>
    /// 初始化称号图标
    /// </summary>
    /// <param name="title"></param>
    void InitAchieve(Int32 title)
    {
        AchieveTemplate temp = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[title];
        // A null template hides the face icon. The new-achievement marker is updated in either
        // case and shows when the count is above zero.
        if (temp != null)
        {
            m_euipmentFaceIcon.spriteName = temp.FaceIcon;
            if (mSingleAchieve != null)
            {
                    mSingleAchieve.JustShow(title);
            }
        }
        else
        {
            Utils.SetActive(m_euipmentFaceIcon, false);
        }
        Utils.SetActive(m_achieveNew, Singleton<AchieveMgr>.Instance().newAchieveNum() > 0);
    }

    /// <summary>
    /// 初始化等级
    /// </summary>
    /// <param name="level"></param>
    void InitLevel(Int32 level)
    {
        LevelTemplate temp = TemplateMgr<LevelTemplateMgr, LevelTemplate>.Dic[level];
        // The label is left unchanged when the level has no template or the label is not bound.
        if (temp == null || m_LevelNum == null)
        {
            return;
        }
        m_LevelNum.text = level.ToString();
    }

    /// <summary>
    /// 打开成就界面
    /// </summary>
    void OnAchieve(GameObject obj)
    {
        MonoSingleton<NetMgr>.Instance().RequestGetAchievementList(true);
    }
}
