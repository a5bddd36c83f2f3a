/*
 * Requests gift and recharge activity data from the server and turns each response into a typed
 * info object for the caller. Each request method does the following in order: it checks a
 * VersionSwitch flag where one applies, sends a RequestPro code through Net, and then passes the
 * result to a callback once the response arrives. The five-yuan bill and small-gift responses are
 * also kept in fields. Later reads through GetFiveBillInfo or the SmallGiftMessage property
 * therefore return the latest stored value, or null before any response has arrived.
 */
using UnityEngine;
using SimpleJson;
using FrameWork;

public class ActivityGiftMgr : Singleton<ActivityGiftMgr>
{
    /// <summary>
    /// Written by both five-yuan bill request methods and read back through GetFiveBillInfo().
    /// </summary>
    GetFiveBillInfo m_getFishBillInfo;

	SmallGiftMessage smallGiftMessage;

    public ActivityGiftMgr() 
    {
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(Dologout);
    }

	public SmallGiftMessage SmallGiftMessage
	{
		get{ return smallGiftMessage;}
		set{ smallGiftMessage = value;}
	}

    /// <summary>
    /// When the switch is off, action is called with null at once and no request is sent, so
    /// callers must handle a null info.
    /// </summary>
    public void requestNewPlayAccRechange(JsonObject msg, System.Action<GetNewPlayAccRechangeInfo> action)
    {
        if (VersionSwitch.Instance().ShowNewPlayAccRechange == false)
        {
            action(null);
            return;
        }
        MonoSingleton<Net>.Instance().Request(RequestPro.GetNewPlayAccRechange, msg, (JsonObject js) =>
        {

            GetNewPlayAccRechangeInfo info = new GetNewPlayAccRechangeInfo(js);
            action(info);
        });
    }

	/// <summary>
	/// Both small-gift request methods send the same empty request and cache the parsed message.
	/// This one passes the parsed message to action, and the one below passes the raw JSON. action
	/// may be null in both.
	/// </summary>
	public void RequestGetSmallGiftInfos(System.Action<SmallGiftMessage> action = null  )
	{
		JsonObject js = new JsonObject ();
		MonoSingleton<Net>.Instance().Request(RequestPro.getSmallGifts,js,(JsonObject msg) =>
			{					                                     
				smallGiftMessage = new SmallGiftMessage (msg);
				if(action != null)
					action(smallGiftMessage);
			});
	}


    public void requestGetSmallGiftInfo(System.Action<JsonObject> action = null)
    {
        JsonObject js = new JsonObject();
        MonoSingleton<Net>.Instance().Request(RequestPro.getSmallGifts, js, (JsonObject msg) =>
        {
            smallGiftMessage = new SmallGiftMessage(msg);
            if (action != null)
               action(msg);
        });
    }

    public void requestGetSupplyPackage(JsonObject msg, System.Action<GetSupplyPackageInfo> action)
    {
        if (VersionSwitch.Instance().ShowSupplyPackage == false)
        {
            action(null);
            return;
        }
        MonoSingleton<Net>.Instance().Request(RequestPro.DailySupplyPackage, msg, (JsonObject js) =>
        {

            GetSupplyPackageInfo info = new GetSupplyPackageInfo(js);
            action(info);
           
        });

    }

    /// <summary>
    /// When the switch is off this behaves like requestNewPlayAccRechange: action receives null
    /// synchronously and nothing is sent.
    /// </summary>
    public void requestGetFiveYuanBill(JsonObject msg, System.Action<GetFiveBillInfo> action)
    {
        if (VersionSwitch.Instance().ShowFiveBill == false)
        {
            action(null);
            return;
        }

        MonoSingleton<Net>.Instance().Request(RequestPro.GetFiveYuanBill, msg, (JsonObject js) =>
        {
            GetFiveBillInfo info = new GetFiveBillInfo(js);
            m_getFishBillInfo = info;
            action(info);
        });
    }

    void Dologout()
    {
    }

    #region 充值相关
    /// <summary>
    /// Unlike requestGetFiveYuanBill, this returns without calling action when the switch is off,
    /// so a waiting caller gets no callback at all. The request body carries the player's uid.
    /// </summary>
    public void RequestFiveYuanBillInfos(System.Action<GetFiveBillInfo> action = null)
    {
        if (VersionSwitch.Instance().ShowFiveBill == false)
        {
            return;
        }
        JsonObject jsonObject = new JsonObject();
        jsonObject["uid"] = Singleton<GameMgr>.Instance().Self.Uid;
        MonoSingleton<Net>.Instance().Request(RequestPro.GetFiveYuanBill, jsonObject, (JsonObject msg) =>
        {
            m_getFishBillInfo = new GetFiveBillInfo(msg);
            if (action != null)
                action(m_getFishBillInfo);
        });
    }

    public GetFiveBillInfo GetFiveBillInfo()
    {
        return m_getFishBillInfo;
    }
    #endregion

}
