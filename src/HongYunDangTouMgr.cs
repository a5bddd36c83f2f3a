/*
 * Decides eligibility by comparing a power value with two thresholds: the lowest limitPowerMin
 * across all loaded limit templates, and the current room's own limit. It also plays award
 * animations from a pool of UIItemAnimation objects, created on first use.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;

public class HongYunDangTouMgr : Singleton<HongYunDangTouMgr>
{
    public HongYunDangTouMgr()
    {
    }

    /// <summary>
    /// The result is cached in powerLimitMin, where -1 means not computed. For example, limits 500,
    /// 200 and 800 give 200. If no templates are loaded, it stays -1 and the scan repeats on each
    /// read.
    /// </summary>
    public int PowerLimitMin
    {
        get
        {
            bool flag = this.powerLimitMin == -1;
            if (flag)
            {
                foreach (HongYunDangTouLimitTemplate template in TemplateMgr<HongYunDangTouLimitTemplateMgr, HongYunDangTouLimitTemplate>.Dic.GetTotalDic)
                {
                    bool flag2 = this.powerLimitMin == -1 || this.powerLimitMin > template.limitPowerMin;
                    if (flag2)
                    {
                        this.powerLimitMin = template.limitPowerMin;
                    }
                }
            }
            return this.powerLimitMin;
        }
    }

    public int GetCurrentPowerLimit(int roomId)
    {
        HongYunDangTouLimitTemplate template = new HongYunDangTouLimitTemplate();
        // A room with no limit template gets int.MaxValue, so Check returns false in that room.
        return (!TemplateMgr<HongYunDangTouLimitTemplateMgr, HongYunDangTouLimitTemplate>.Dic.CheckAndGet(roomId, out template)) ? 2147483647 : template.limitPowerMin;
    }

    public bool Check(float currentPower)
    {
        // Both thresholds must be met. For example, a global minimum of 200, a room limit of 500
        // and a power of 300 give false.
        return currentPower >= (float)this.PowerLimitMin && currentPower >= (float)this.GetCurrentPowerLimit(Singleton<GameMgr>.Instance().RoomId);
    }

    public void ShowAwardAnimation(int typeID, int charidID, List<Item> items, Vector3 endPos)
    {
        bool flag = this.mPool == null;
        if (flag)
        {
            // The pool is built once, parented under the transform of the loaded UIITEMANIMATION
            // UI.
            this.mPool = new Utils.SimplePool<UIItemAnimation>(MonoSingleton<UIMgr>.Instance().LoadUI(EN_UI_TYPE.UIITEMANIMATION, false).transform);
        }
        // The instance name passed is "HongYunDangTouAwards" followed by charidID.
        UIItemAnimation anim = this.mPool.Create(charidID, UIRoot.list[0].transform, Vector3.zero, "HongYunDangTouAwards" + charidID);
        anim.Init(typeID, charidID, items, endPos);
    }

    private Utils.SimplePool<UIItemAnimation> mPool;

    private int powerLimitMin = -1;
}
