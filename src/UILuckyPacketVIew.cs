/*
 * Shows a round of lucky packets as a fan of cells, together with a countdown to the end of the
 * current round or the start of the next. InitView clears the old cells, starts the countdown
 * timer and creates one UIPacketCell per packet, all sharing the target transform. It then sorts
 * the cells by Id and opens the fan one cell at a time, with each iTween rotation calling Rotation
 * for the next index. Disabling the view destroys the cells and stops the timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;
using FrameWork;
using System.Timers;

[AddComponentMenu("Game/UIView")]
public class UILuckyPacketVIew : MonoBehaviour {
    #region
    public int m_redus = 2000;

    public Transform m_pakcetPref;
    
    //设置每个红包之间的角度
    public float m_angle = 2.0f;
    /// <summary>
    /// 存放所有红包的容器
    /// </summary>
    Dictionary<uint, LuckyPacket> m_allPackets = new Dictionary<uint, LuckyPacket>();
    /// <summary>
    /// 生成所有红包后, 子节点排列的方式是随机分布的, 所以先把红包放到列表中，进行排序后设置每个红包的角度
    /// </summary>
    List<Transform> m_packetsTrans = new List<Transform>();
    #endregion
    #region
    Transform m_transform;
    Transform m_packetsRoot;
    

    /// <summary>
    /// 红包移动的目的地
    /// </summary>
    Transform m_moveTtarget;
    Transform m_cancel;
    /// <summary>
    /// 下轮开启时间
    /// </summary>
    Transform m_nextRoundTime;
    Transform m_curRoundTime;
    UILabel m_h;
    UILabel m_m;
    UILabel m_s;

    public float time = 0.08f;

    long m_millSecond;

    System.Timers.Timer m_timer = new System.Timers.Timer(1000);

    TimeSpan ts = default(TimeSpan);
    #endregion
    #region unity interface
    private void Awake() {
        m_transform = transform;
        m_packetsRoot = m_transform.Find("Packets");
        m_nextRoundTime = m_transform.Find("nextRound");
        m_curRoundTime = m_transform.Find("currentRound");
        m_moveTtarget = m_transform.Find("target");
        m_cancel = m_transform.Find("Frame/cancel");
        // Pushes this view and OnBackEvent onto BackEventMgr's stack once per instance; the cancel
        // button uses the same handler.
        MonoSingleton<BackEventMgr>.Instance().PushStack(transform, OnBackEvent);
    }

    private void Start() {
        Utils.OnClick(m_cancel, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
    #endregion
    #region self function
    /// <summary>
    /// 初始化红包界面
    /// </summary>
    /// <param name="packets"></param>
    public void InitView(Dictionary<uint, LuckyPacket> map) {
        // A null or empty map shows an error popup and hides the view without touching the timer
        // or the existing cells.
        if (map == null || map.Count <= 0) {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Get_Some_Strange");
            transform.gameObject.SetActive(false);
            return;
        }
        m_packetsTrans.Clear();
        m_allPackets = map;
        SetTime();
        //移除以前的红包
        for (int i = 0; i < m_packetsRoot.childCount; i++) {
            GameObject.DestroyObject(m_packetsRoot.GetChild(i).gameObject);
        }
        //移除上轮中奖后的红包图标
        for (int i = 0; i < m_moveTtarget.childCount; i++) {
            GameObject.DestroyObject(m_moveTtarget.GetChild(i).gameObject);
        }
        foreach (LuckyPacket lpItem in map.Values) {
            CreatePackets(lpItem);
        }
        RepositionPackets();
    }


    protected virtual void OnBackEvent(object obj) {
        Utils.SetActive(transform, false);
    }

    private void SetTime() {
        m_curRoundTime.gameObject.SetActive(Singleton<LuckyPaketMgr>.Instance().HasPacket);
        m_nextRoundTime.gameObject.SetActive(!Singleton<LuckyPaketMgr>.Instance().HasPacket);
        // While a packet is open the countdown runs to NetCloseTime; otherwise it runs to
        // NextOpenTime. Each is shown on the time child of its matching panel.
        if (Singleton<LuckyPaketMgr>.Instance().HasPacket) {
            m_millSecond = Singleton<LuckyPaketMgr>.Instance().NetCloseTime;
            m_h = m_curRoundTime.transform.Find("time").GetComponent<UILabel>();
        }
        else {
            m_millSecond = Singleton<LuckyPaketMgr>.Instance().NextOpenTime;
            m_h = m_nextRoundTime.transform.Find("time").GetComponent<UILabel>();
        }

        if (m_millSecond <= 0) {
            m_millSecond = 0;
        }
        ts = TimeSpan.FromMilliseconds(m_millSecond);
        // Hours leave out whole days and the parts are not padded, so 3725000 ms reads 1 : 2 : 5.
        m_h.text = string.Format("{0} : {1} : {2}", ts.Hours, ts.Minutes, ts.Seconds); 
        // A new one-second timer is created on each call, and its Elapsed handler CutTime ticks
        // the countdown.
        m_timer = new System.Timers.Timer(1000);
        m_timer.Elapsed += new System.Timers.ElapsedEventHandler(CutTime);

        m_timer.Start();
        m_timer.AutoReset = true;
    }

    private void CutTime(object sender, ElapsedEventArgs args) {
        // System.Timers.Timer raises Elapsed on a thread-pool thread, so the label update is
        // passed through Loom.CallInForeground instead of running there.
        Loom.CallInForeground((data) => {
            // Each tick removes 1000 ms, and a remainder under 1000 ends the count. For example,
            // 2500 goes to 1500, then 500, then 0, where the timer is stopped and disposed.
            if (m_millSecond < 1000) {
                m_millSecond = 0;
                m_timer.Stop();
                m_timer.Close();
                m_timer.Dispose();
            }
            else {
                m_millSecond -= 1000;
            }
            ts = TimeSpan.FromMilliseconds(m_millSecond);
            m_h.text = string.Format("{0} : {1} : {2}", ts.Hours, ts.Minutes, ts.Seconds);
        });
    }

    protected void OnDisable() {
        
        //移除以前的红包
        for (int i = 0; i < m_packetsRoot.childCount; i++) {
            GameObject.DestroyObject(m_packetsRoot.GetChild(i).gameObject);
        }
        //移除上轮中奖后的红包图标
        for (int i = 0; i < m_moveTtarget.childCount; i++) {
            GameObject.DestroyObject(m_moveTtarget.GetChild(i).gameObject);
        }
        m_millSecond = 0;
        m_timer.Stop();
        m_timer.Close();
        m_timer.Dispose();
    }

    /// <summary>
    /// 生成红包, 并且加入红包list
    /// </summary>
    /// <param name="packet"></param>
    private void CreatePackets(LuckyPacket packet) {

        var go = GameObject.Instantiate(m_pakcetPref.gameObject);
        go.transform.parent = m_packetsRoot;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.name = packet.Id.ToString();
        go.GetComponent<UIPacketCell>().Target = m_moveTtarget;
        go.GetComponent<UIPacketCell>().InitPacket(packet);
        m_packetsTrans.Add(go.transform);
        // Sorting by the numeric name after every add keeps the list in ascending packet Id order,
        // so each Id must parse as an int.
        m_packetsTrans.Sort((a, b) => {
            int ida = int.Parse(a.name);
            int idb = int.Parse(b.name);
            return ida.CompareTo(idb);
        });
    }

    /// <summary>
    /// 给列表中的红包排序
    /// </summary>
    private void RepositionPackets() {
        float way;
        // Half the fan width is the start angle. With m_angle 2, four packets give (4 - 1) * 2 *
        // 0.5 = 3, and five give 5 * 2 * 0.5 = 5.
        if ((m_packetsTrans.Count & 1) == 0) { // 如果是偶数个
            way = (m_packetsTrans.Count - 1) * m_angle;
        }
        else { // 如果是奇数个
            way = (m_packetsTrans.Count) * m_angle;
        }
        way *= 0.5f;
        for (int i = 0; i < m_packetsTrans.Count; i++) {
            m_packetsTrans[i].localEulerAngles = new Vector3(0, 0, way);
            m_packetsTrans[i].gameObject.SetActive(false);
        }
        Rotation(0);
    }

    /// <summary>
    /// 红包旋转
    /// </summary>
    /// <param name="i"></param>
    void Rotation(int i = 0) {
        if (i < 0 || i >= m_packetsTrans.Count) {
            return;
        }
        m_packetsTrans[i].gameObject.SetActive(true);
        if (i == 0) {
            float way;
            if ((m_packetsTrans.Count & 1) == 0) { // 如果是偶数个
                way = (m_packetsTrans.Count - 1) * m_angle;
            }
            else { // 如果是奇数个
                way = (m_packetsTrans.Count) * m_angle;
            }
            way *= 0.5f;
            // For index 0 the tween targets the angle the cell already has, so it only spends time
            // seconds before calling Rotation(1). iTween calls oncomplete by method name on
            // oncompletetarget, so renaming Rotation breaks the chain.
            iTween.RotateTo(m_packetsTrans[i].gameObject, iTween.Hash("z", way, "islocal", true, "time", time, "oncomplete", "Rotation", "oncompletetarget", this.gameObject, "oncompleteparams", ++i, "easetype", iTween.EaseType.linear));

        }
        else {
            // Each later cell starts from the previous cell's final angle, which also becomes the
            // angle of every cell not yet shown, and then rotates m_angle lower. With four cells
            // and m_angle 2, the fan ends at 3, 1, -1 and -3.
            float way = m_packetsTrans[i - 1].localEulerAngles.z;
            for (int j = i; j < m_packetsTrans.Count; j++) {
                m_packetsTrans[j].localEulerAngles = new Vector3(0, 0, way);
            }
            iTween.RotateTo(m_packetsTrans[i].gameObject, iTween.Hash("z", way - m_angle, "islocal", true, "time", time, "oncomplete", "Rotation", "oncompletetarget", this.gameObject, "oncompleteparams", (i >= m_packetsTrans.Count) ? -1 : ++i, "easetype", iTween.EaseType.linear));
        }
    }
    #endregion

}
