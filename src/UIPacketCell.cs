/*
 * Renders one lucky packet and handles opening it. InitPacket shows the top_ child named after the
 * packet's status. The first click on an unopened packet tweens its Units child over to the shared
 * target, and then MoveEnd asks LuckyPaketMgr to open the packet; later clicks go straight to
 * MoveEnd. A refresh message re-reads the packet from LuckyPaketMgr by Id.
 */
using FrameWork;
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;

public class UIPacketCell : MonoBehaviour {
    #region
    /// <summary>
    /// 移动的目的地
    /// </summary>
    Transform m_target;
    Transform m_transform;

    LuckyPacket m_packet;

    Transform m_unit;

    ParticleSystem m_nothing;
    #endregion
    #region 判断是否处于中心
    /// <summary>
    /// 红包是否处于中心位置
    /// </summary>
    bool m_isCenter = false;
    /// <summary>
    /// 点击的次数
    /// </summary>
    int m_clickTimes = 0;
    #endregion

    #region interface
    public Transform Target { set {
            m_target = value;
            // The setter reads m_unit, so Target can only be set after Awake has run.
            m_unit.GetComponent<TweenTransform>().to = m_target;
        } }
    #endregion
    #region  Unity Function
    void Awake() {
        m_transform = transform;
        m_unit = m_transform.Find("Units");
        m_nothing = m_unit.Find("nothing").GetComponent<ParticleSystem>();
        UIEventListener.Get(m_unit.gameObject).onClick = OnOpen;
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_RefLuckyPacket, this, OnRef);
    }

    void OnRef(object obj) {
        if (!gameObject.activeInHierarchy) {
            return;
        }
        // This needs InitPacket to have run first, because m_packet supplies the Id.
        LuckyPacket packet = Singleton<LuckyPaketMgr>.Instance().Get(m_packet.Id);
        if (packet == null) {
            return;
        }
        InitPacket(packet);
    }
    #endregion
    #region init state 
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitPacket(LuckyPacket packet) {
        m_packet = packet;
        // Every child whose name contains top is hidden first, so only the child for the current
        // status stays visible.
        for (int i = m_unit.childCount, j = 0; j < i; j++) {
            if (m_unit.GetChild(j).name.Contains("top")) {
                m_unit.GetChild(j).gameObject.SetActive(false);
            }
        }

        // The child name comes from the PacketStatus name, so the children must be named top_
        // followed by each status exactly as the enum spells it.
        var item = m_unit.Find("top_" + packet.Status.ToString());
        if (packet.Status == PacketStatus.Gained)
        {
            item.Find("Big").gameObject.SetActive(packet.Temp.Type == 1? true : false);
        }

        if (packet.Status == PacketStatus.NotOpen) {
            item.Find("Big").gameObject.SetActive(packet.Temp.Type == 1 ? true : false);
            item.Find("take").gameObject.SetActive(packet.Temp.Type == 1 ? false : true);
        }
        item.gameObject.SetActive(true);
        UILabel time = item.Find("time").GetComponent<UILabel>();
        time.text = packet.Temp.StartTime;
        // The idle position tween plays only for the Gain status, which is a separate value from
        // Gained.
        m_unit.GetComponent<TweenPosition>().enabled = packet.Status == PacketStatus.Gain;
        
    }
    #endregion

    #region 控制移动与点击
    /// <summary>
    /// 点击打开红包
    /// </summary>
    /// <param name="go"></param>
    void OnOpen(GameObject go) {
        if (m_packet.Status != PacketStatus.NotOpen) {
            return;
        }
        MonoSingleton<TalkingDataCommonApi>.Instance().PlayerLuckyPacketEvents("定点红包之【每轮红包】", 0);
        // m_isCenter is set in MoveEnd and never cleared, so after one move a failed open can be
        // retried without repeating the tween.
        if (!m_isCenter) { // 1.0 判断是否已经打开了
            m_unit.GetComponent<TweenPosition>().enabled = false;
            m_unit.parent = m_target;
            m_unit.localScale = Vector3.one;
              m_target.gameObject.SetActive(false);
            m_target.gameObject.SetActive(true);
            TweenTransform tt = m_unit.GetComponent<TweenTransform>();
            tt.enabled = true;
            tt.SetOnFinished(MoveEnd);
            m_unit.GetComponent<TweenTransform>().PlayForward();
        }
        else { // 2.0 打开了
            MoveEnd();
        }
    }

    void MoveEnd() {
        m_isCenter = true;
        Singleton<LuckyPaketMgr>.Instance().OnOpenPacket(m_packet.Id, (args) => {
            if (args.result) {
                // On success the local copy is marked Gained and redrawn, which swaps in the
                // top_Gained child and stops the position tween.
                m_packet.Status = PacketStatus.Gained;
                InitPacket(m_packet);
                OnShowEnd(args.awards);
                Singleton<LuckyPaketMgr>.Instance().HasPacket = false;
            }
            else {
                if (args.code == -1) { // vip limit
                    Singleton<UIPopsMgr>.Instance().ShowVipLimitPop();
                }
                else {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Get_Some_Strange");
                    m_nothing.gameObject.SetActive(true);
                    // Failures other than -1 show a generic popup and emit one particle from the
                    // nothing effect.
                    m_nothing.Emit(1);
                }
            }
        });
    }

    void OnShowEnd(List<Item> awards = null) {
        #region 显示奖励
        if (awards != null && awards.Count > 0) {
            // Analytics record the packet Id and the first award's Num only when there are awards.
            // The award popup and the message that closes the view are sent either way.
            MonoSingleton<TalkingDataCommonApi>.Instance().PlayerLuckyPacketEvents(m_packet.Id.ToString(), awards[0].Num);
        }
        Singleton<UIPopsMgr>.Instance().CreateAwardPop(awards, null);
        Utils.Notify(UIGameMsgType.UINotify_LuckyPacketView_Toggle,false);
        #endregion
    }
    #endregion

}
