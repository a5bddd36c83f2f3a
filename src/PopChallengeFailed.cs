/*
 * The failure screen for a pop-game level. Awake binds UIPart slots 0–5 and 8–12, hooks the two
 * buttons and builds two pools from the public prefab fields. A caller fills the screen through
 * InitFailedPopView, which spawns one pooled goal entry per goal and one icon per award. It then
 * sets the title and the spend display from an optional JSON object and plays the lose sound.
 * OnDisable destroys everything the pools created, so each showing starts empty. Try again
 * re-enters the current level only after Utils.CheckLimitInPopGame approves its Cost, and continue
 * leaves the level.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJson;
using PopGame;

public class PopChallengeFailed : MonoBehaviour
{
    UIPart self;

    UIGrid mGoalGrid;

    Transform mAwardGrid;
    /// <summary>
    /// 重试
    /// </summary>
    Transform mTryAgain;
    /// <summary>
    /// 继续游戏
    /// </summary>
    Transform mContinue;
    /// <summary>
    /// 消耗品图标
    /// </summary>
    UISprite mExpendSp;
    /// <summary>
    /// 消耗品数量
    /// </summary>
    UILabel mExpendCount;
    /// <summary>
    /// 小球球关卡通关目标预设
    /// </summary>
    public Transform mItem;
    /// <summary>
    /// 重玩中的标題
    /// </summary>
    UILabel mTitle;
    /// <summary>
    /// 花费精力的图片
    /// </summary>
    UISprite mSpendSp;
    /// <summary>
    /// 花费精力的数量
    /// </summary>
    UILabel mSpendLb;
    /// <summary>
    /// 失败奖励奖励预设
    /// </summary>
    public Transform mAwardItem;

    Transform mParticleWT;

    Transform mParticleCL;
    /// <summary>
    /// Both pools are created in Awake from mItem and mAwardItem, so those prefab fields must be
    /// assigned before the object first wakes.
    /// </summary>
    Utils.SimplePool<PopGoalsItem> mGoalsPool;
    Utils.SimplePool<PopItemIcon> mAwardPool;

    // Use this for initialization
    void Awake()
    {
        self = transform.GetComponent<UIPart>();
        mGoalGrid = self.Get<UIGrid>(0);
        mAwardGrid = self.Get(1);
        mTryAgain = self.Get(2);
        mExpendSp = self.Get<UISprite>(3);
        mExpendCount = self.Get<UILabel>(4);
        mContinue = self.Get(5);
        mTitle = self.Get<UILabel>(8);
        mSpendSp = self.Get<UISprite>(9);
        mSpendLb = self.Get<UILabel>(10);
        mParticleWT = self.Get(11);
        mParticleCL = self.Get(12);
        Utils.OnClick(mTryAgain, OnTryAgain, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mContinue, OnContinue, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        mParticleWT.GetComponent<ParticleLayer>().Replay();
        mGoalsPool = new Utils.SimplePool<PopGoalsItem>(mItem);
        mAwardPool = new Utils.SimplePool<PopItemIcon>(mAwardItem);
    }


    void OnTryAgain(object obj)
    {
        // The level's Cost comes from the PopGameDataTemplate keyed by the current level. The
        // callback receives a CHARGE_TYPE, and only None re-enters that same level and hides this
        // screen, so any other value leaves the screen open.
        Utils.CheckLimitInPopGame(FrameWork.TemplateMgr<PopGameDataTemplateMgr, PopGameDataTemplate>.Dic[Singleton<PopGameMgr>.Instance().CurSelectLevel].Cost, true, (type) =>
        {
            if (type == FrameWork.CHARGE_TYPE.None)
            {
                Singleton<PopGameMgr>.Instance().EnterLevel(Singleton<PopGameMgr>.Instance().CurSelectLevel);
                Utils.SetActive(transform, false);
            }
        });
    }

    void OnContinue(object obj)
    {
        mParticleWT.GetComponent<ParticleLayer>().Replay();
        // The manager is told to leave the level before this screen deactivates, which also
        // triggers OnDisable's pool cleanup.
        Singleton<PopGameMgr>.Instance().LeavelLevel();
        transform.gameObject.SetActive(false);
    }



    /// <summary>
    /// 设置关卡目标
    /// </summary>
    public void InitFailedPopView(List<PopGoalsItem> goalsItem, List<Item> awards, SimpleJson.JsonObject obj = null)
    {
        // The grids are filled before SetOtherData, and the title is set even when obj is null.
        InitGoalGrid(goalsItem);
        InitAwardGrid(awards);
        SetOtherData(obj);
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_POPLOSE, false);
    }

    private void InitGoalGrid(List<PopGoalsItem> goalsItem)
    {
        int index = 0;
        Debuger.Log("GOLASITEMCOUNT==========" + goalsItem.Count);
        // The running index gives the pooled entries the names "0", "1", "2"… in list order.
        goalsItem.ForEach(go =>
        {
            mGoalsPool.Create((index++).ToString(), mGoalGrid.transform, Vector3.zero).InitPopGoalsItem(go.Goals, true);
        });
        // Reposition runs after every goal entry exists so the UIGrid lays out the full set at
        // once.
        mGoalGrid.Reposition();
    }

    void OnDisable()
    {
        // This pairs with the Create calls in InitFailedPopView, and without it a second showing
        // would append to the entries of the previous one.
        mGoalsPool.DestoryAll();
        mAwardPool.DestoryAll();
    }
    private void InitAwardGrid(List<Item> awards)
    {
        int index = 0;
        // mAwardGrid is a plain Transform and is never repositioned, so the icons keep whatever
        // placement Create gives them.
        awards.ForEach(go =>
        {
            mAwardPool.Create((index++).ToString(), mAwardGrid, Vector3.zero).Set(go, true);
        });
    }

    private void SetOtherData(JsonObject js)
    {
        //失败的标题
        mTitle.text = string.Format(Localization.Get("TEXT_POP_LEVEL"), Singleton<PopGameMgr>.Instance().CurSelectLevel);
        // With no JSON the spend icon and label keep their previous contents.
        if (js == null)
            return;

        foreach (var key in js)
        {
            // Each value goes through Convert.ToInt32, so a value of 0 never updates the display,
            // and a value Convert.ToInt32 cannot convert throws.
            if (System.Convert.ToInt32(key.Value) == 0)
            {
                continue;
            }

            switch (key.Key)
            {
                case "1001":
                case "1002":
                    Debuger.Log("Level_Min Or VipLevel_Min LIMIT");
                    break;
                case "1003":
                    break;

                case "1004":
                   break;

                case "1005":
                    break;

                case "2001":
                    break;

                case "2002":
                    break;

                case "2003":
                    break;

                // Both keys write the same sprite and label, so if both appear, the one enumerated
                // later wins.
                case "fatigue":
                case "1201":
                    mSpendSp.spriteName = "icon_tili";
                    mSpendLb.text = key.Value.ToString();
                    break;
                default:
                    break;
            }
        }
    }
}
