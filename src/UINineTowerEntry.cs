/*
 * Entry panel for the tower. It lists one toggle per layer template and shows the selected layer's
 * details, including the droppable boss fish on king layers. It also has buttons to close, open
 * the rank panel and start a challenge. InitView reads NineTowerInfoSelf and rebuilds the toggles,
 * then selects and scrolls to the player's layer. OnChangeContent fills the detail area from the
 * clicked toggle's name, or from selectLay when it is called directly. GoRoom uses m_selfInfo and
 * selectLay, so InitView must run before the challenge button works.
 */
using UnityEngine;
using FrameWork;
using System;
using Object = UnityEngine.Object;

public class UINineTowerEntry : MonoBehaviour
{
    [NguiBufField(new int[] { 0 })] private Transform m_tfClose;
    [NguiBufField(new int[] { 1 })] private Transform m_tfChallenge;
    [NguiBufField(new int[] { 2 })] private Transform m_tfRank;
    [NguiBufField(new int[] { 3 })] private UIGrid m_gridTower;
    [NguiBufField(new int[] { 4 })] private UIScrollView m_svTower;

    [NguiBufField(new int[] { 5 })] private UILabel m_labDes;

    [NguiBufField(new int[] { 6 })] private UILabel m_labInfoma;

    // 关卡节点
    [NguiBufField(new int[] { 7 })] private UINineTLevelItem m_levelItem;

    // 可掉落Boss鱼
    [NguiBufField(new int[] { 8 })] private Transform m_tfFace;
    [NguiBufField(new int[] { 9 })] private UIGrid m_gridFace;
    [NguiBufField(new int[] { 10 })] private UILabel m_labKingDes;

    // boss击杀则开启条件提示文字
    [NguiBufField(new int[] { 11 })] private Transform m_tfNoFish;
    [NguiBufField(new int[] { 12 })] private Transform m_tfHasFish;

    // 挑战状态文本
    [NguiBufField(new int[] { 13 })] private UILabel m_labChallengeStatus;

    Utils.SimplePool<UIBetterToggle> m_TowerTogglePool;
    Utils.SimplePool<Transform> m_FacePool;

    NineTowerSelfInfo m_selfInfo;

    /// <summary>
    /// The layer id now shown. InitView sets it, and so does each toggle click.
    /// </summary>
    int selectLay;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        Utils.OnClick(m_tfRank, delegate(GameObject go)
        {
            Utils.Notify(UIGameMsgType.UINotify_Open_NineTwRank, true);
        },EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_tfChallenge, GoRoom, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        m_TowerTogglePool = new Utils.SimplePool<UIBetterToggle>(m_levelItem.transform);
        m_FacePool = new Utils.SimplePool<Transform>(m_tfFace);

        Utils.OnClick(m_tfClose, delegate(GameObject go)
        {
            Utils.SetActive(transform, false);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void GoRoom(System.Object obj)
    {
        // If the room-limit check fails, nothing else happens.
        if (Singleton<RoomMgr>.Instance().CheckRoomLimits(GameType.NineTw_Room, true)) {
            if (m_selfInfo.challengeStatus == ChallengeStatus.NoChallenge) {
                // 弹出提示
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NINETWOER_TIP_001");
                return;
            }

            // For a new challenge, a Finish award status triggers a refetch of the self info. The
            // one-button popup appears only if a Finish status is still there after the refetch;
            // otherwise the player sits down. Either way, selectLay is ignored.
            if (m_selfInfo.challengeStatus == ChallengeStatus.NewChallenge) {
                if (Singleton<NineTowerMgr>.Instance().NineTowerInfoSelf.AwardStatus.ContainsValue(NineAwardStatus.Finish)) {
                    Singleton<NineTowerMgr>.Instance().GetNineTwSelfInfo(delegate {
                        if (Singleton<NineTowerMgr>.Instance().NineTowerInfoSelf.AwardStatus.ContainsValue(NineAwardStatus.Finish)) {
                            PopObj popobj = new PopObj();
                            popobj.Type = PopType.Button1PopView;
                            popobj.TextKey = Localization.Get("TEXT_NINETWOER_TIP_002");
                            Singleton<UIPopsMgr>.Instance().CreatePop(popobj);
                        }
                    });
                } else {
                    Singleton<NineTowerMgr>.Instance().RequestSitdownOwn();
                }
                return;
            }

            // Otherwise only the current layer can be entered. With CurrenLayer 3, selecting 2
            // shows TIP_003, 5 shows TIP_004 with the layer in words, and 3 sits down. With
            // CurrenLayer -1, every selection sits down.
            if (selectLay < m_selfInfo.CurrenLayer) {
                // 弹出提示
                Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NINETWOER_TIP_003");
            } else if (selectLay > m_selfInfo.CurrenLayer && m_selfInfo.CurrenLayer != -1) {
                Singleton<UIPopsMgr>.Instance().CreateNormalPop(string.Format(Localization.Get("TEXT_NINETWOER_TIP_004"), Utils.NumToChina(m_selfInfo.CurrenLayer)));
            } else {
                Singleton<NineTowerMgr>.Instance().RequestSitdownOwn();
            }
        }
    }

    void OnEnable()
    {
        // Pressing back hides this panel through the back-event stack.
        MonoSingleton<BackEventMgr>.Instance().PushStack(transform, delegate(object go)
        {
            Utils.SetActive(transform, false);
        });
    }

    void OnDisable()
    {
        if (m_TowerTogglePool.Dic.ContainsKey(0)) {
            m_TowerTogglePool.Dic[0].state = EN_BETTER_TOGGLE_STATE.SELECT;
            OnChangeContent();
        }
    }

    public void InitView()
    {
        m_selfInfo = Singleton<NineTowerMgr>.Instance().NineTowerInfoSelf;

        m_TowerTogglePool.DestoryAll();

        // This key is used when the room check fails or the status matches no case.
        string status = "TEXT_NINETWOER_ENTRY_002";

        if (Singleton<RoomMgr>.Instance().CheckRoomLimits(GameType.NineTw_Room, false)) {
            switch (m_selfInfo.challengeStatus) {
                case ChallengeStatus.Challenging:
                    status = "TEXT_NINETWOER_ENTRY_002";
                    break;
                case ChallengeStatus.NoChallenge:
                    status = "TEXT_NINETWOER_ENTRY_003";
                    break;
                case ChallengeStatus.NewChallenge:
                    status = "TEXT_NINETWOER_ENTRY_004";
                    break;
            }
        }

        // 挑战状态
        m_labChallengeStatus.text = status;

        // Toggles are looked up as Dic[1] to Dic[Count], so template ids must run from 1 to Count
        // with no gaps. Each toggle is named by its id, which OnChangeContent parses.
        for (int i = 1; i <= TemplateMgr<NineTwTemplateMgr, NineTwTemplate>.Dic.Count; i++) {
            UIBetterToggle tog = m_TowerTogglePool.Create(i, m_gridTower.transform, Vector3.zero, i.ToString());
            tog.transform.GetComponent<UINineTLevelItem>().InitView(TemplateMgr<NineTwTemplateMgr, NineTwTemplate>.Dic[i]);

            // 层节点选择点击
            Utils.OnClickNoScale(tog.transform, OnChangeContent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }
        m_gridTower.Reposition();
        m_svTower.ResetPosition();

        // 打开玩家当前挑战层级，如果没有击杀过鱼则默认第一层
        m_gridTower.GetComponent<UIBetterToggleGroup>().RefreshToggle();
        // A null self info or a layer of -1 gives 1, a known layer is kept, and an unknown layer
        // gives the last one; for example, with 9 templates, layer 12 gives 9.
        int flag = m_selfInfo == null || m_selfInfo.CurrenLayer == -1 ? 1 : TemplateMgr<NineTwTemplateMgr, NineTwTemplate>.Dic.CheckID(m_selfInfo.CurrenLayer) ? m_selfInfo.CurrenLayer : TemplateMgr<NineTwTemplateMgr, NineTwTemplate>.Dic.Count;

        selectLay = flag;
        // OnChangeContent is called without an argument here, so it uses selectLay, which is set
        // to flag just above.
        if (m_TowerTogglePool.Dic.ContainsKey(flag)) {
            m_TowerTogglePool.Dic[flag].state = EN_BETTER_TOGGLE_STATE.SELECT;
            OnChangeContent();
        }

        // 初始化位置
        m_svTower.transform.localPosition = new Vector3(0, flag > 2 ? 108 * ((flag > 6 ? 6 : flag) - 2) + 221 : 221, 0);
        m_svTower.panel.clipOffset = new Vector3(0, flag > 2 ? -108 * ((flag > 6 ? 6 : flag) - 2) - 221 : -221, 0);
    }

    void OnChangeContent(GameObject obj = null)
    {
        string str;
        if (obj == null) {
            str = selectLay.ToString();
        } else {
            str = obj.name;
            // A click stores the parsed toggle name as the selected layer.
            selectLay = Utils.TryParseInt(str);
        }

        int id = Utils.TryParseInt(str);
        NineTwTemplate temp = TemplateMgr<NineTwTemplateMgr, NineTwTemplate>.Dic[id];

        m_labDes.text = string.Format(Localization.Get(temp.Desc), temp.MissionNum);
        m_labInfoma.text = temp.Infoma;

        // 是否是boss鱼层
        Utils.SetActive(m_tfNoFish, !temp.IsKingLevel);
        Utils.SetActive(m_tfHasFish, temp.IsKingLevel);

        Utils.SetActive(m_labKingDes, temp.IsKingLevel);
        // Non-king layers stop here, and the face pool is not rebuilt.
        if (!temp.IsKingLevel) {
            return;
        }
        m_labKingDes.text = string.Format(Localization.Get("TEXT_NINETWOER_ENTRY_001"), 1);

        // 掉落boss鱼及信息显示
        m_FacePool.DestoryAll();
        for (int i = 0; i < temp.FishGroup.Count; i++) {
            Transform item = m_FacePool.Create(i, m_gridFace.transform, Vector3.zero, i.ToString());

            FishTemplate fish = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[temp.FishGroup[i]];
            // A null fish template ends the method at once: that item stays unfilled, no later
            // items are created, and the grid is not repositioned.
            if (fish == null) {
                return;
            }

            item.transform.Find("Label").GetComponent<UILabel>().text = string.Format(Localization.Get("TEXT_NINETWOER_ENTRY_005"), fish.FishExpMax);
            item.transform.Find("Sprite").GetComponent<UISprite>().spriteName = fish.HeadIconCir;
        }
        m_gridFace.Reposition();
    }
}
