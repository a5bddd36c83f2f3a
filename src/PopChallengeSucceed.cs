/*
 * Shows the result panel after a challenge level is cleared: InitPopSucceed fills the level title,
 * both scores and a grid of reward icons, and reads an optional JSON object whose nonzero
 * "fatigue" or "1201" value is shown as a stamina cost on the next-level button. Awake must run
 * first, since it resolves every UIPart slot and builds the icon pool that InitPopSucceed uses.
 * The retry and next-level buttons pass the level's template Cost to Utils.CheckLimitInPopGame and
 * only enter a level and hide the panel when the callback reports CHARGE_TYPE.None. The back
 * button leaves the level through PopGameMgr and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJson;
using PopGame;

public class PopChallengeSucceed : MonoBehaviour
{
    UIPart self;
    /// <summary>
    /// 物品预设
    /// </summary>
    public Transform mItem;
    /// <summary>
    /// 关卡难度
    /// </summary>
    UILabel mRankName;
    /// <summary>
    /// 游戏分数
    /// </summary>
    UILabel mGameScore;
    /// <summary>
    /// 当前分数
    /// </summary>
    UILabel mCurScore;
    /// <summary>
    /// 再来一次
    /// </summary>
    Transform mTryAgain;
    /// <summary>
    /// 下一关
    /// </summary>
    Transform mNextLevel;
    /// <summary>
    /// 返回
    /// </summary>
    Transform mBcak;
    /// <summary>
    /// 物品GRID
    /// </summary>
    Transform mGrid;
    UISprite mAgainSP;
    UILabel mAgainLb;
    UISprite mNextSp;
    UILabel mNextLb;


    /// <summary>
    /// Pool of reward icons cloned from the mItem template.
    /// </summary>
    Utils.SimplePool<PopItemIcon> mSimplePool;
    int mPassGameIntegral;
    int mCurAllIntegral;
    /// <summary>
    /// 刚通过的关卡
    /// </summary>
    int mLevel;



    // Use this for initialization
    void Awake()
    {
        // The numeric slots follow the child order configured on the UIPart, so reordering those
        // children breaks every lookup below.
        self = transform.GetComponent<UIPart>();
        mRankName = self.Get<UILabel>(0);
        mGameScore = self.Get<UILabel>(1);
        mCurScore = self.Get<UILabel>(2);
        mTryAgain = self.Get(3);
        mNextLevel = self.Get(4);
        mGrid = self.Get(5);
        mBcak = self.Get(6);
        mAgainSP = self.Get<UISprite>(7);
        mNextSp = self.Get<UISprite>(8);
        mNextLb = self.Get<UILabel>(9);
        Utils.OnClick(mTryAgain, OnBackGame, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mNextLevel, OnNextLevelGame, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(mBcak, OnBackToSelect, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // mItem has to be assigned on the component before Awake runs, because the pool is built
        // from it here.
        mSimplePool = new Utils.SimplePool<PopItemIcon>(mItem);
    }

    /// <summary>
    /// 打开时设置
    /// </summary>
    public void InitPopSucceed(int Level, int CurScore, int GameTotalScore, List<Item> itemList, SimpleJson.JsonObject obj = null)
    {
        // Kept so that the retry button can re-enter the same level later.
        mLevel = Level;
        mRankName.text = string.Format(Localization.Get("TEXT_POP_LEVEL"), Level);
        mGameScore.text = CurScore.ToString();
        mCurScore.text = GameTotalScore.ToString();
        initAwardList(itemList);
        initGameScore();
        InitOtherData(obj);
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_POPWIN, false);
    }

    private void initGameScore()
    {
    }

    private void InitOtherData(JsonObject js)
    {
        if (js == null)
            return;

        foreach (var key in js)
        {
            // Entries whose value converts to 0 are skipped, so a zero stamina cost leaves the
            // next-level sprite and label as they were.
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

                // Either key sets the stamina icon and shows the raw value; for example
                // {"fatigue": 5} makes the label read "5".
                case "fatigue":
                case "1201":
                    mNextSp.spriteName = "icon_tili";
                    mNextLb.text = key.Value.ToString();
                    break;
                default:
                    break;
            }
        }
    }

    private void OnBackGame(object obj)
    {
        // The cost is looked up by the stored level, and the callback only acts on
        // CHARGE_TYPE.None, so any other result leaves this panel open.
        Utils.CheckLimitInPopGame(FrameWork.TemplateMgr<PopGameDataTemplateMgr, PopGameDataTemplate>.Dic[mLevel].Cost, true, (type) =>
        {
            if (type == FrameWork.CHARGE_TYPE.None)
            {
                Singleton<PopGameMgr>.Instance().EnterLevel(mLevel);
                Utils.SetActive(transform, false);
            }
        });
    }

    private void OnNextLevelGame(object obj)
    {
        // The next level comes from PopGameMgr's CurSelectLevel at click time, not from mLevel.
        Utils.CheckLimitInPopGame(FrameWork.TemplateMgr<PopGameDataTemplateMgr, PopGameDataTemplate>.Dic[Singleton<PopGameMgr>.Instance().CurSelectLevel].Cost, true, (type) =>
        {
            if (type == FrameWork.CHARGE_TYPE.None)
            {
                Singleton<PopGameMgr>.Instance().EnterLevel(Singleton<PopGameMgr>.Instance().CurSelectLevel);
                Utils.SetActive(transform, false);
            }
        });
    }

    private void OnBackToSelect(object obj)
    {
        // Hides the panel after leaving the level, with no cost check.
        Singleton<PopGameMgr>.Instance().LeavelLevel();
        Utils.SetActive(transform, false);
    }

    private void initAwardList(List<Item> itemList)
    {

        // Each icon is named by its position, so three rewards get the names "0", "1" and "2"
        // under mGrid.
        int index = 0;
        itemList.ForEach(go => {
            mSimplePool.Create((index++).ToString(), mGrid, Vector3.zero).Set(go, true);
        });
    }
}
