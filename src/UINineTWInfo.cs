/*
 * Shows the player's current tower layer inside a room. It shows the layer number, a kill-progress
 * label and the target fish icon. On king layers it also shows a pooled row of reward icons, and
 * their description is visible only while the reward node is held down. InitView stores the room
 * info and picks the layer template. Two broadcasts keep the view current: the kill message
 * rewrites only the progress label, and the new-layer message reruns InitView with NineTowerMgr's
 * SelfNineInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using FrameWork;
using Object = UnityEngine.Object;
using System;

public class UINineTWInfo : MonoBehaviour {

    /// <summary>
    /// These fields are filled by NguiBuf.DeSerilize at the start of Awake, so they are null before
    /// that call.
    /// </summary>
    [NguiBufField(new int[] { 0 })] private UILabel m_labLayer;
    [NguiBufField(new int[] { 1 })] private UILabel m_labDes;
    [NguiBufField(new int[] { 2 })] private UILabel m_labFishNum;
    [NguiBufField(new int[] { 3 })] private UISprite m_spFishIcon;

    // 奖励节点
    [NguiBufField(new int[] { 4 })] private Transform m_tfAward;
    [NguiBufField(new int[] { 5 })] private UIGrid m_gridAward;
    [NguiBufField(new int[] { 6 })] private UISimpleItemIcon m_scriptAward;
    [NguiBufField(new int[] { 7 })] private Transform m_tfAwardDes;

    /// <summary>
    /// Icons are cloned from m_scriptAward's transform and kept by index, so DestoryAll clears them
    /// before each rebuild.
    /// </summary>
    Utils.SimplePool<UISimpleItemIcon> m_AwardPool;
    NineTwTemplate m_ntItem;
    NineRoomInfo m_nineRoomInfo;
    
    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);

        m_AwardPool = new Utils.SimplePool<UISimpleItemIcon>(m_scriptAward.transform);

        UIEventListener.Get(m_tfAward.gameObject).onPress = delegate(GameObject bt, bool b)
        {
            Utils.SetActive(m_tfAwardDes,b);
        };

        // 刷新击杀鱼数量
        Utils.Register(UIGameMsgType.UINotify_Refresh_NineTwKillF, this, RefreshFishNum);

        // 更新当前层数
        Utils.Register(UIGameMsgType.UINotify_Refresh_NewLayNineTw, this, RefreshNewLay);
    }

    //刷新
    void RefreshNewLay(object obj) {
        InitView(Singleton<NineTowerMgr>.Instance().SelfNineInfo);
    }

    // 刷新击杀鱼数量
    void RefreshFishNum(object obj)
    {
            // The count comes from the manager's latest info, but the total comes from the room
            // info stored by InitView, so InitView must run before the first kill message.
            m_labDes.text = string.Format("[24FF00FF]击杀[FFF000FF] {0}/{1} [24FF00FF]条",
            Singleton<NineTowerMgr>.Instance().SelfNineInfo.RemainedNum, m_nineRoomInfo.TotalNum);
                
    }

    public void InitView(NineRoomInfo _nineRoomInfo) {
        m_nineRoomInfo = _nineRoomInfo;
        // A CurLayer with no template falls back to template 1, and the label then shows layer 1.
        if (TemplateMgr<NineTwTemplateMgr, NineTwTemplate>.Dic.CheckID(m_nineRoomInfo.CurLayer)) {
            m_ntItem = TemplateMgr<NineTwTemplateMgr, NineTwTemplate>.Dic[m_nineRoomInfo.CurLayer];
        } else {
            m_ntItem = TemplateMgr<NineTwTemplateMgr, NineTwTemplate>.Dic[1];
        }
        
        string howLayer = string.Format("{0}层", m_ntItem.TemplateId);
        m_labLayer.text = howLayer;

        m_labDes.text = string.Format("[24FF00FF]击杀[FFF000FF] {0}/{1} [24FF00FF]条",
            m_nineRoomInfo.RemainedNum, m_nineRoomInfo.TotalNum);
        // The same fallback applies to the fish: an unknown CurFishType uses fish template 1.
        FishTemplate fish = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[TemplateMgr<FishTemplateMgr, FishTemplate>.Dic.CheckID(m_nineRoomInfo.CurFishType) ? m_nineRoomInfo.CurFishType : 1];

        Utils.SetActive(m_tfAward, m_ntItem.IsKingLevel);

        // King layers use the round head icon at 42x42, and other layers use the plain fish icon
        // at 34x34.
        if (m_ntItem.IsKingLevel)
        {
            InitAwardView(m_ntItem.Award);

            m_spFishIcon.spriteName = fish.HeadIconCir;
            Utils.ResizeSprit(m_spFishIcon, 42,42);
        }
        else {
            m_spFishIcon.spriteName = fish.FishIcon;
            Utils.ResizeSprit(m_spFishIcon, 34, 34);
        }

        // Hidden on every init, so it shows only while the award node is pressed.
        Utils.SetActive(m_tfAwardDes, false);
    }

    void InitAwardView(List<Item> award) {
        // Creates one icon for each award item, keyed and named by its index. An empty list leaves
        // the grid empty.
        m_AwardPool.DestoryAll();

        for (int i = 0; i < award.Count; i++)
        {
            UISimpleItemIcon item = m_AwardPool.Create(i, m_gridAward.transform, Vector3.zero, i.ToString());
            item.InitView(award[i], 37, 0, false);
        }
        m_gridAward.Reposition();
    }
}
