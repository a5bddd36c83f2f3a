/*
 * Level-up popup: SetUpType shows the new level, replays the particle and scale effects, reports
 * the level through TalkingDataCommonApi and fills the grid with that level's award icons from
 * LevelTemplate. The confirm button and the end of the scale tween both close it through
 * OnCloseView.
 */
using UnityEngine;
using FrameWork;
using System;

public class UIGradeUpView : UIPopBase
{
    Transform m_frame;
    UILabel m_level;
    ParticleLayer m_pl;
    public Transform m_item;
    UIGrid m_grid;
    Transform m_sure;
    LevelTemplate m_template;
    Transform m_awardBg;
    Utils.SimplePool<UIItemIcon> mItems;
    TweenScale m_ts;
    int m_levelTemp;
    void Awake()
    {
        // The pool is built from m_item, so m_item must be assigned in the inspector before Awake
        // runs.
        mItems = new Utils.SimplePool<UIItemIcon>(m_item);
        m_frame = transform.Find("ShowFrame");
        m_ts = m_frame.GetComponent<TweenScale>();
        m_level = m_frame.Find("CircleImage/Label").GetComponent<UILabel>();
        m_grid = transform.Find("AwardList/Grid").GetComponent<UIGrid>();
        m_awardBg = transform.Find("BgFrame/AwardBg");
        m_sure = m_frame.Find("SureButton");
        m_pl = transform.Find("Particle").GetComponent<ParticleLayer>();

        Utils.OnClick(m_sure, delegate (GameObject g)
        {
            OnCloseView(null);

        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        m_ts.SetOnFinished(delegate ()
        {
            OnCloseView(null);

        });

    }

    void OnCloseView(GameObject o)
    {
        gameObject.transform.localScale = Vector3.one;
        //切换到每日礼物
        if (m_levelTemp == 2 && Singleton<UITommorrowMgr>.Instance().mTommorrowAward.AwardStatus == WelFareAwardStatus.NOTCAN)
        {
            // Reaching level 2 while the tomorrow award is still NOTCAN queues, through UIPopBase,
            // a notification that switches to the tomorrow-gift action.
            UIPopBase.AddAction(delegate
            {
                Utils.Notify(UIGameMsgType.UINotify_Switch_TomorrowGiftAction, true);

            });
        }
        OnClose(3f);

    }

    public void SetUpType(int level)
    {
        m_levelTemp = level;
        isPlaying = true;
        m_pl.Replay();
        m_ts.Replay();
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_022_SHENGJI);
        // Reports the player's current Level from GameMgr, not the level argument.
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerlevelEvents(Singleton<GameMgr>.Instance().Self.Level);
        // Clears the icons of an earlier level-up before adding new ones, named by index 0, 1, 2
        // and so on.
        mItems.DestoryAll();
        m_level.text = level.ToString();
        m_template = TemplateMgr<LevelTemplateMgr, LevelTemplate>.Dic[level];
        if (m_template.AwardList.Count != 0)
        {
            m_awardBg.gameObject.SetActive(true);
            Utils.ForEach(m_template.AwardList.Count, delegate (int i)
            {
                mItems.Create(i.ToString(), m_grid.transform, Vector3.zero).Set(m_template.AwardList[i]);

            });
        }
        else
        {
            m_awardBg.gameObject.SetActive(false);
        }

        m_grid.Reposition();
    }
}
