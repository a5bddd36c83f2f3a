/*
 * Drives the in-fight boss panel: the count of remaining parts, the fight timer with a countdown
 * in the last 30 seconds, and a four-slot score ranking. Handlers are registered with GameMgr in
 * Awake. Score changes, joins and quits all rebuild the ranking through OnCalculate, which sorts
 * GameMgr's PlayerList into the static playerScore list that UIBossRoomEndView clears after a win.
 * The room calls InitRankView on reset to read the boss template, fill the counter and open the
 * slide panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrameWork;


[AddComponentMenu("Game/UIBossRoomRank")]
public class UIBossRoomRank : MonoBehaviour
{
    #region fields
    public Transform m_countDown;
 
    Transform m_transform;
    Transform m_msg;
    UILabel m_partNum;
    UILabel m_leftTime;

    Transform m_ranks;
    /// <summary>
    /// Holds the rank_0 to rank_3 slot transforms in order; FreshRank indexes them from the end.
    /// </summary>
    ArrayList m_rankList = new ArrayList();

    Transform m_popButton;
    Transform m_pushButton;

    TweenPosition m_tweener;
    UILabel m_countLabel;

    /// <summary>
    /// Set by the boss-killed message to stop the countdown; cleared by OnInitTime or when the
    /// countdown reaches 0.
    /// </summary>
    bool m_isBossDie;
    bool m_isFresh;
    /// <summary>
    /// Parts left, shown as m_curPartNum/m_totlePart and lowered locally for each part shot down.
    /// </summary>
    int m_curPartNum;
    int m_totlePart;
    int m_totleLeftTime;
    #endregion

    void Awake()
    {
        
        m_transform = transform.Find("Tween");
        m_msg = m_transform.Find("PopView/BossMsg");
        m_leftTime = m_msg.Find("Time").GetComponent<UILabel>();
        m_partNum = m_msg.Find("componentNum").GetComponent<UILabel>();

        m_ranks = m_transform.Find("PopView/Rank");
        m_popButton = transform.Find("popButton");
        m_pushButton = m_transform.Find("pushButton");
        m_tweener = m_transform.GetComponent<TweenPosition>();

        m_countLabel = m_countDown.GetComponent<UILabel>();
        m_countDown.gameObject.SetActive(false);

        // Exactly four slots are looked up and hidden, so children rank_0 to rank_3 must exist
        // under PopView/Rank.
        for (int i = 0; i < 4; i++)
        {
            Transform _t = m_ranks.Find("rank_" + i);
            _t.gameObject.SetActive(false);
            m_rankList.Add(_t);
        }

        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Calculate_Score, this, OnCalculate);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Shoot_Down_Part, this, OnShootDownPart);
        // Joins and quits reuse OnCalculate because the ranking is rebuilt from the whole player
        // list each time.
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_New_Player_Enter, this, OnCalculate);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Player_Quit, this, OnCalculate);

        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Fresh_Time, this, OnFreshTime);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Init_Time, this, OnInitTime);

        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Init_BossMsg, this, OnInitBossMsg);
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Boss_Been_Killed, this, OnBossDie);

        EventListen();
    }

    void OnInitBossMsg(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        BossTemplate _template = TemplateMgr<BossTemplateMgr, BossTemplate>.Dic[Singleton<BossRoomMgr>.Instance().CurBossId];
        // A missing template only logs the boss id, and the counter keeps its old text.
        if (_template == null)
        {
            Debuger.Log(Singleton<BossRoomMgr>.Instance().CurBossId);
            return;
        }
        m_totlePart = _template.ShedNum;
        m_curPartNum = Singleton<BossRoomMgr>.Instance().PartNum;
        // Example: ShedNum 5 and PartNum 3 show "3/5".
        m_partNum.text = string.Format("{0}/{1}", m_curPartNum, m_totlePart);
    }

    void OnInitTime(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        Debuger.Log("OnInitTime===" + Singleton<BossRoomMgr>.Instance().BossRoomTime);
        m_curPartNum = Singleton<BossRoomMgr>.Instance().PartNum; 
        m_countDown.gameObject.SetActive(false);
        // A new timer lets the countdown show again for the next fight.
        m_isBossDie = false;
    }

    void OnFreshTime(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if (obj == null)
        {
            return;
        }

        Clock clock = (Clock)obj;
        // The refresh message carries any clock; only BOSSROOM updates this timer.
        if (clock.Key != EN_CLOCK_TYPE.BOSSROOM)
            return;

        OnchangeTime(Utils.FomatTime(clock.leftSecond));
        // The countdown shows only with 30 to 0 seconds left and the boss alive; each tick rewinds
        // both tweens so the number pulses again.
        if (clock.leftSecond <= 30 && clock.leftSecond >= 0 && m_isBossDie == false)
        {
            m_countDown.gameObject.SetActive(true);
            m_countDown.transform.position = new Vector3(0, 5.8f, 0);
            m_countDown.GetComponent<TweenAlpha>().ResetToBeginning();
            m_countDown.GetComponent<TweenScale>().ResetToBeginning(); 
            m_countDown.GetComponent<TweenAlpha>().PlayForward();
            m_countDown.GetComponent<TweenScale>().PlayForward();

            // Example: 12.7 seconds left shows "12".
            int seconds = Mathf.FloorToInt(clock.leftSecond);
            m_countLabel.text = seconds.ToString();
            OnchangeTime(Utils.FomatTime(clock.leftSecond));
            if (clock.leftSecond == 0 || m_isBossDie)
            {
                // At exactly 0 the countdown hides and the boss flag is cleared.
                m_countDown.gameObject.SetActive(false);
                m_isBossDie = false;

            }
        }
        else
        {
            m_countDown.gameObject.SetActive(false);
        }
    }

    void OnchangeTime(string time)
    {
        m_leftTime.text = time;
    }

    void OnShootDownPart(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // Counts down from the PartNum read at init, for example 5/5 becomes 4/5.
        m_curPartNum--;
        m_partNum.text = string.Format("{0}/{1}", m_curPartNum, m_totlePart);
    }

    void EventListen()
    {
        UIEventListener.Get(m_popButton.gameObject).onClick = OnPop;
        UIEventListener.Get(m_pushButton.gameObject).onClick = OnPush;
    }

    void ResetView()
    {
        foreach (Transform _t in m_rankList)
        {
            _t.gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        ResetView();
    }
    void OnPop(GameObject pop)
    {
        // Enabling the tween lets it run between its two positions; the buttons swap so only the
        // opposite action is offered.
        m_tweener.enabled = true;
        m_tweener.PlayForward();
        m_popButton.gameObject.SetActive(false);
        m_pushButton.gameObject.SetActive(true);
    }

    void OnPush(GameObject pop)
    {
        m_tweener.enabled = true;
        m_tweener.PlayReverse();
        m_popButton.gameObject.SetActive(true);
        m_pushButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// 初次进入房间
    /// </summary>
    /// <param name="bossId"></param>
    public void InitRankView(int bossId)
    {
        playerScore.Clear();
        // Looks up the template by BossRoomMgr.CurBossId, the same id UIBossRoom passes in.
        BossTemplate _template = TemplateMgr<BossTemplateMgr, BossTemplate>.Dic[Singleton<BossRoomMgr>.Instance().CurBossId];
        if (_template == null)
        {
            Debuger.Log(Singleton<BossRoomMgr>.Instance().CurBossId);
        }
        else
        {
            Debuger.Log("InitRankView===" + Singleton<BossRoomMgr>.Instance().BossRoomTime);
            m_totlePart = _template.ShedNum;
            m_curPartNum = Singleton<BossRoomMgr>.Instance().PartNum;
            m_partNum.text = string.Format("{0}/{1}", m_curPartNum, m_totlePart);

            //recalute
            OnCalculate(null);
            // OnPop does not use its argument, so the panel opens on entry through a direct call.
            OnPop(null);
        }
    }

    /// <summary>
    /// 玩家散开后重新计算服务
    /// </summary>
    /// <param name="obj"></param>
    void OnCalculate(System.Object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        playerScore = QustSort();
        FreshRank();
    }

    List<Player> QustSort()
    {
        List<Player> tempBossPlayers = new List<Player>();
        foreach (var player in Singleton<GameMgr>.Instance().PlayerList.Values)
        {
            tempBossPlayers.Add(player);
        }

        // Sorts ascending by score, comparing the difference of the two scores taken as long.
        tempBossPlayers.Sort((Player x, Player y) =>
        {
            long over = (long)x.Score - (long)y.Score;
            return (int)over;
        });

        return tempBossPlayers;
    }

    void FreshRank()
    {
        ResetView();
        int i = 0;
        m_partNum.text = string.Format("{0}/{1}", m_curPartNum, m_totlePart);
        foreach (Player _fp in playerScore)
        {
            // Sorted ascending, players fill slots from the end: scores 10, 30, 50 go to rank_2,
            // rank_1 and rank_0, so rank_0 holds the highest.
            Transform _uit = (Transform)m_rankList[playerScore.Count - i - 1];
            _uit.gameObject.SetActive(true);
            _uit.Find("username").GetComponent<UILabel>().text = _fp.NickName;
            _uit.Find("score").GetComponent<UILabel>().text = _fp.Score.ToString();
            _uit.Find("icon").GetComponent<UISprite>().spriteName = Utils.GetFaceId(_fp.Icon);
            i++;
        }
    }

    void OnBossDie(System.Object obj)
    {
        // No active check, so the flag is set even while the panel is hidden.
        m_isBossDie = true;
    }

    /// <summary>
    /// Static, so it is shared with UIBossRoomEndView, which clears it after a win; InitRankView
    /// also clears it on entry.
    /// </summary>
    public static List<Player> playerScore = new List<Player>();
}
