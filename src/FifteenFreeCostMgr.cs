/*
 * Wraps three server requests for phone-credit missions and packages, turning each response's
 * result code into a callback or a popup. The same FetchHuaFeiPackage request serves two uses:
 * isGetReward false queries the package, true claims it. Responses treated as success store
 * fifteInfo in m_fetchHfInfo, the only state the class keeps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FrameWork;
using SimpleJson;
public class FifteenFreeCostMgr :Singleton<FifteenFreeCostMgr>
{
    public FetchHfInfo m_fetchHfInfo;
    public FifteenFreeCostMgr()
    {
        // The logout delegate is registered with an empty body, so nothing here is reset on
        // logout.
        GameMgr.Instance().AddIntoLogoutDelegate(()=> 
        {

        });
    }
    //获得15元话费任务完成进度
    public void GetFifteenHfMission(Action<bool, Dictionary<int, FifteenHfMissionProgress>> action)
    {
        JsonObject data = new JsonObject();
        MonoSingleton<Net>.Instance().Request(RequestPro.FifteenHfMission, data,
            js =>
            {
                GetFifteenMission rep = new GetFifteenMission(js);
                // Result 0 passes the progress dictionary, 1 shows the server message without
                // calling action, 2 calls action(false, null); any other code calls nothing.
                switch (rep.result)
                {
                    case 0:
                        action(true, rep.fifteenHfMissionProgressDic);
                        break;
                    case 1:
                        Singleton<UIPopsMgr>.Instance().CreateNormalPop(rep.message);
                        break;
                    case 2:
                        action(false, null);
                        break;
                }
            }, isUIMsg: true);
    }


    //用户领取15元话费任务奖励
    public void GetFifteenHf(Action<bool, Item> action, string missionId)
    {
        JsonObject data = new JsonObject();
        data["id"] = missionId;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetFifteenHf, data,
            js =>
            {
                GetFifteenHf rep = new GetFifteenHf(js);
                // On a non-zero result action is never invoked, so the caller gets no callback for
                // failures.
                if (rep.result == 0)
                {
                    action(true, rep.award);
                }
                else
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop(rep.message);
                }
            });
    }


    //获得话费红包领取详情
    public void GetFetchHuaFeiPackageInfo(Action<int> action = null)
    {
        JsonObject data = new JsonObject();
        data["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        data["isGetReward"] = false;
        MonoSingleton<Net>.Instance().Request(RequestPro.FetchHuaFeiPackage, data,
            js =>
            {
                GetFetchHfInfo rep = new GetFetchHfInfo(js);
                // On failure m_fetchHfInfo keeps its previous value and the caller still gets the
                // result code.
                if(rep.result==0)
                {
                    m_fetchHfInfo = rep.fifteInfo;
                    if (action != null)
                        action(rep.result);
                }
                else
                {
                    if (action != null)
                        action(rep.result);
                }
            });
    }

    //领取话费红包
    public void GetFetchHuaFeiPackage(Action<int> action = null)
    {
        JsonObject data = new JsonObject();
        data["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        data["isGetReward"] = true;
        MonoSingleton<Net>.Instance().Request(RequestPro.FetchHuaFeiPackage, data,
            js =>
            {
                GetFetchHfInfo rep = new GetFetchHfInfo(js);
                // Claiming treats results 0 and 2 as success and stores the info; any other code
                // still reaches action before the failure pop.
                if (rep.result == 0 || rep.result==2)
                {
                    m_fetchHfInfo = rep.fifteInfo;
                    if (action != null)
                        action(rep.result);
                }
                else
                {
                    if (action != null)
                        action(rep.result);
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("领取话费券失败");
                }
            });
    }
}
