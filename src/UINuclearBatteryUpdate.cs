/*
 * Gun-upgrade screen. On enable it shows the stone count, rebuilds one pooled UIBatteryUpdateItem
 * per gun template in a grid, and scrolls the list toward the current level. The level-up message
 * refreshes the stone count here, while the entries re-evaluate from the same message themselves.
 * The go-to-war button requests a seat when no game is playing; otherwise it just closes the
 * screen.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// 核炮升级
/// </summary>
public class UINuclearBatteryUpdate : UIPopView
{
    [NguiBufField(new int[] { 0 })]
    UILabel m_labStoneNum;//强化石

    [NguiBufField(new int[] { 1 })]
    Transform m_tfGoWar;//按钮
    [NguiBufField(new int[] { 2 })]
    UIGrid m_paoGrid;//滑动列表

    [NguiBufField(new int[] { 3 })]
    Transform m_tfPaoItem;//核炮预制

    [NguiBufField(new int[] { 4 })]
    Transform m_tfClose;//关闭按钮

    [NguiBufField(new int[] { 5 })]
    UIScrollView m_Scrollview;//滑动列表

    Utils.SimplePool<UIBatteryUpdateItem> m_NuclearUpdatePool;

    void Awake()
    {
        // Fills the NguiBufField-tagged fields before the pool and click handlers read them.
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_NuclearUpdatePool = new Utils.SimplePool<UIBatteryUpdateItem>(m_tfPaoItem);

        Utils.OnClick(m_tfClose, (GameObject go) =>
        {
            gameObject.SetActive(false);
        },EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_tfGoWar, OnGoNuclearRoom, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_On_NuclearGunLevelUp, this, OnChange);
    }

    private int SortNuclearUpdateRank(Transform a, Transform b)
    {
        if (Utils.TryParseInt(a.name) < Utils.TryParseInt(b.name))
            return -1;
        return 0;
    }
    /// <summary>
    /// 升级核炮
    /// </summary>
    /// <param name="obj"></param>
    private void OnChange(object obj)
    {
        m_labStoneNum.text = Singleton<Bag>.Instance().GetItemNum(4206).ToString();
    }

    /// <summary>
    /// 点击进入核战场
    /// </summary>
    /// <param name="obj"></param>
    private void OnGoNuclearRoom(UnityEngine.Object obj)
    {
        if (!Singleton<GameMgr>.Instance().IsPlaying)
            Singleton<NuclearWarMgr>.Instance().RequestSitdown(65535, 65535);
        else {
            // When a game is already in progress, closing this screen is all the button does.
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 启用
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        m_Scrollview.ResetPosition();
        InitView();
    }

    public void InitView()
    {
        NuclearWarMgr nuMgr = Singleton<NuclearWarMgr>.Instance();

        m_labStoneNum.text = Singleton<Bag>.Instance().GetItemNum(4206).ToString();
        // Old entries are destroyed before rebuilding, so every enable creates fresh items named
        // and keyed by their level.
        m_NuclearUpdatePool.DestoryAll();
        // Template ids are read as 1..Count, so they must run contiguously from 1 for each lookup
        // to succeed.
        for (int i = 1; i < TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic.GetTotalDic.Count + 1; i++)
        {
            UIBatteryUpdateItem item = m_NuclearUpdatePool.Create(i.ToString(), m_paoGrid.transform, Vector3.zero, i.ToString());
            NuclearGunTemplate tpl = TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic[i];
            //0 未开启 1已开启 2未解锁
            item.InitView(tpl, i>nuMgr.GunLevel?NuclearPaoStatus.Locked:NuclearPaoStatus.UnLock);
        }
        m_paoGrid.Reposition();
        m_Scrollview.ResetPosition();
        // The offset is 195 per level above the first, applied only when the level exceeds 2 and
        // capped at level 24. Example: level 5 gives x -780 and clipOffset 780, level 30 gives
        // -4485, and level 2 gives 0. Moving the transform and clipOffset by opposite amounts
        // shifts which part of the grid is visible.
        m_Scrollview.transform.localPosition = new Vector3(nuMgr.GunLevel>2 ? (-195) * ((nuMgr.GunLevel>24?24:nuMgr.GunLevel)-1) : 0, -26f, 0);
        m_Scrollview.panel.clipOffset = new Vector3(nuMgr.GunLevel>2 ? 195 * ((nuMgr.GunLevel>24?24:nuMgr.GunLevel)-1) : 0, 0, 0);
    }




}
