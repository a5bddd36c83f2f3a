/*
 * Plays the full-screen VIP "glory" banner animation, either directly for a VIP level or through a
 * per-seat queue. PlayGlory records a UIPlayerGloryMessage per chair and calls StartMove, which
 * sorts the list and starts the banner for the head entry. UIGlory.Init sets GloryMgr.IsPlay while
 * a queued banner runs. When that banner finishes, UIGlory marks the entry done, clears IsPlay and
 * calls StartMove again, so queued banners play one after another. PlayGloryByVipLevel uses the
 * same IsPlay flag but bypasses the queue.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using FrameWork;
using System.IO;

/// <summary>
/// One queue entry per chair id. canPlay means it is still waiting to be shown, and dateTime and
/// uId drive the 60-second repeat throttle in PlayGlory.
/// </summary>
public class UIPlayerGloryMessage : IComparer<UIPlayerGloryMessage>, IComparable<UIPlayerGloryMessage>
{
    public bool canPlay;
    public int VipLevel;
    public int chairId;
    public float dateTime;
    public int uId;

    public UIGlory CurGloryAnim;

    /// <summary>
    /// Orders by VipLevel alone and ignores canPlay; List.Sort() with no arguments goes through
    /// CompareTo instead.
    /// </summary>
    public int Compare(UIPlayerGloryMessage x, UIPlayerGloryMessage y)
    {
        return x.VipLevel.CompareTo(y.VipLevel);
    }

    /// <summary>
    /// Entries with canPlay true sort before those with false, and within each group lower VipLevel
    /// comes first. For example, (true,5), (false,1), (true,3) sorts to (true,3), (true,5),
    /// (false,1).
    /// </summary>
    public int CompareTo(UIPlayerGloryMessage other)
    {
        if (this.canPlay == other.canPlay)
        {
            return this.VipLevel.CompareTo(other.VipLevel);
        }
        else
        {
            // bool.CompareTo ranks false below true, so negating it puts playable entries first.
            return -this.canPlay.CompareTo(other.canPlay);
        }
    }
}

public class GloryMgr : Singleton<GloryMgr>
{
    bool isplay = false;
    private List<UIPlayerGloryMessage> m_vipGloryTweenList = new List<UIPlayerGloryMessage>();

    /// <summary>
    /// Destroys any live banner objects and resets the busy flag. The entries stay in the list and
    /// keep their timestamps.
    /// </summary>
    public void Clear()
    {
        foreach (UIPlayerGloryMessage item in m_vipGloryTweenList)
        {
            if (item.CurGloryAnim != null)
            {
                UnityEngine.MonoBehaviour.DestroyImmediate(item.CurGloryAnim.gameObject);
            }
        }
        IsPlay = false;
    }

    public bool IsPlay
    {
        get
        {
            return isplay;
        }
        set
        {
            isplay = value;
        }
    }

    /// <summary>
    /// Shows a banner for a bare VIP level without player info and without queuing. While another
    /// banner is playing it shows a popup instead.
    /// </summary>
    public void PlayGloryByVipLevel(int vipLevel, int depth)
    {
        if (isplay)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_UIVIPSHOW_01");
            return;
        }

        // The flag is set before the template lookup, so each early return below has to clear it
        // again.
        isplay = true;
        VipTemplate info = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic[vipLevel];

        if(info == null || string.IsNullOrEmpty(info.vipAnimPath))
        {
            isplay = false;
            return;
        }

        var o1 = ResLoadManager<EN_PREFAB_TYPE,Transform>.Create(info.vipAnimPath);
        // The clone starts at x = -1100, which matches the tween start position in UIGlory.Init.
        UIGlory uiGlory = Utils.Clone<UIGlory>(o1, UIMgr.UIRoot, new Vector3(-1100f, 0f, 0f));
        uiGlory.Init(info,depth);
    }

    /// <summary>
    /// m_id is used as the chair id both for GameMgr lookups and as the queue key.
    /// </summary>
    public void PlayGlory(int m_id)
    {
        if(Singleton<GameMgr>.Instance().RoomId == 1100)
        {
            return;
        }

        if(!Singleton<GameMgr>.Instance().HasPlayer(m_id))
        {
            return;
        }

        var player = Singleton<GameMgr>.Instance().GetPlayer(m_id);

        VipTemplate info = null;
        if (!TemplateMgr<VipTemplateMgr, VipTemplate>.Dic.CheckAndGet(player.VIP, out info))
        {
            return;
        }

        if (string.IsNullOrEmpty(info.vipAnimPath)) {
            return;    
        }
        // A chair gets its entry on first use, and that entry is reused for every later call from
        // the same chair.
        UIPlayerGloryMessage msg = GetInfoById(m_id);
        if(msg == null)
        {
            msg =new UIPlayerGloryMessage();
            m_vipGloryTweenList.Add(msg);
            msg.chairId = m_id;
        }
        // Only non-local players are throttled. If the same uid on this chair asks again within 60
        // s of the last accepted request, it is dropped. For example, a request at t=100 followed
        // by one at t=150 (50 ≤ 60) is dropped, while one at t=170 is accepted. A new entry has
        // dateTime 0, so its first request always passes.
        if (!player.IsPlayer && msg.uId == player.Uid && msg.dateTime > 0f && Time.time - msg.dateTime <= 60f)
        {
            msg.canPlay = false;
            return;
        }
        // The time is stamped when the request is queued, not when it plays.
        msg.dateTime = Time.time;
        msg.uId = player.Uid;
        msg.VipLevel = player.VIP;
        msg.canPlay = true;
        StartMove();
    }

    /// <summary>
    /// 列表里没有，就返回null
    /// </summary>
    public UIPlayerGloryMessage GetInfoById(int chairId)
    {
        if (m_vipGloryTweenList.Count == 0)
        {
            return null;
        }
        for (int i = 0; i < m_vipGloryTweenList.Count; i++)
        {
            if (m_vipGloryTweenList[i].chairId == chairId)
            {
                return m_vipGloryTweenList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 外部列表调用开始入口
    /// </summary>
    public void StartMove()
    {
        // Only one banner runs at a time. The finishing banner calls this method again.
        if (IsPlay)
        {
            return;
        }
        if (m_vipGloryTweenList != null && m_vipGloryTweenList.Count > 0)
        {
            // After sorting, index 0 is the lowest-VIP playable entry if one exists.
            m_vipGloryTweenList.Sort();

            UIPlayerGloryMessage curPlayerInfo = m_vipGloryTweenList[0];
            // Playable entries sort first, so a non-playable head means nothing is waiting.
            if (!curPlayerInfo.canPlay)
            {
                return;
            }

            // When the player has left, the entry is retired and the method runs again. Each pass
            // sets one more entry to false, so the recursion stops within the list's length.
            if (!Singleton<GameMgr>.Instance().HasPlayer(curPlayerInfo.chairId))
            {
                curPlayerInfo.canPlay = false;
                StartMove();
                return;
            }

            FrameWork.Player player = Singleton<GameMgr>.Instance().GetPlayer(curPlayerInfo.chairId);
            // The banner uses the player's current VIP from GameMgr, not the VipLevel stored in
            // the entry.
            VipTemplate vipTemplate = TemplateMgr<VipTemplateMgr, VipTemplate>.Dic[player.VIP];

            var o1 = ResLoadManager<EN_PREFAB_TYPE,Transform>.Create(vipTemplate.vipAnimPath);
            UIGlory uiGlory = Utils.Clone<UIGlory>(o1, UIMgr.UIRoot, new Vector3(-1100f, 0f, 0f));

            // Any leftover banner from this entry's earlier run is destroyed before it is
            // replaced.
            if (curPlayerInfo.CurGloryAnim != null)
            {
                MonoBehaviour.DestroyImmediate(curPlayerInfo.CurGloryAnim.gameObject);
            }
            curPlayerInfo.CurGloryAnim = uiGlory;
            uiGlory.Init(player,vipTemplate.vipSoundPath, curPlayerInfo);
        }
    }
}
