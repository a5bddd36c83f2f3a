/*
 * Popup listing public dragon nests. Awake fills the tagged fields through NguiBuf, builds an item
 * pool from the template and hooks up the close and code-entry buttons. Every OnEnable asks
 * DragonNestMgr for the public tables again. InitView then clears the pool and builds one
 * clickable row per nest, showing its number and occupancy. Clicking a row asks DragonNestMgr to
 * check limits and join that nest by its code.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 进入龙穴: 公开龙穴列表, 点击进入; 输入口令进私人龙穴
/// </summary>
public class UIDragonNestList : UIPopView
{
    [NguiBufField(0)]
    Transform m_tfClose;

    /// <summary>
    /// 龙穴列表
    /// </summary>
    [NguiBufField(1)]
    UIGrid m_gridNest;

    /// <summary>
    /// 龙穴模板 (龙穴号, 挑战人数)
    /// </summary>
    [NguiBufField(2)]
    Transform m_tfNestItem;

    /// <summary>
    /// 输入口令按钮
    /// </summary>
    [NguiBufField(3)]
    Transform m_tfInputNum;

    /// <summary>
    /// 输入口令界面
    /// </summary>
    [NguiBufField(4)]
    UIDragonNestInputNum m_inputNum;

    Utils.SimplePool<Transform> m_nestPool;

    void Awake()
    {
        // The tagged fields have no other assignment here, so this call must run before the pool
        // below reads m_tfNestItem.
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_nestPool = new Utils.SimplePool<Transform>(m_tfNestItem);
        Utils.OnClick(m_tfClose, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_tfInputNum, go => { Utils.SetActive(m_inputNum, true); }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        Singleton<DragonNestMgr>.Instance().GetPublicTableInfo(InitView);
    }

    void InitView(List<DragonNestInfo> nestList)
    {
        // Old rows are cleared first, so reopening the popup never duplicates entries.
        m_nestPool.DestoryAll();
        for (int i = 0; i < nestList.Count; i++)
        {
            DragonNestInfo info = nestList[i];
            Transform item = m_nestPool.Create(i, m_gridNest.transform, Vector3.zero, info.NestNum.ToString());
            item.Find("NestNum").GetComponent<UILabel>().text = info.NestNum.ToString();
            // Occupancy is the count of tables in use out of 4, e.g. 3 in use shows "3/4".
            item.Find("People").GetComponent<UILabel>().text = info.TableUseList.Count + "/4";
            Utils.OnClick(item, go =>
            {
                // info is declared inside the loop, so each row's handler keeps its own nest's
                // code.
                Singleton<DragonNestMgr>.Instance().CheckLimit(info.Code, DragonNestType.Public, CheckRoomMeth.JoinRoom);
            }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }
        m_gridNest.Reposition();
    }
}
