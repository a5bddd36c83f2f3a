/*
 * Holds the player's welfare award. GetData requests it for the current uid, then replaces
 * mTommorrowAward in the reply before running the optional callback, so callers should read it
 * inside that callback. Logout clears it. hasTommorrowAward is true only for an award that exists,
 * is shown and is not yet taken.
 */
using FrameWork;
using SimpleJson;
using System;
using UnityEngine;
public class UITommorrowMgr : Singleton<UITommorrowMgr>
{
	private bool _hasTommorrowAward;

	public GetWelFare mTommorrowAward;

	public bool hasTommorrowAward
	{
		get
		{
			return this.mTommorrowAward != null && this.mTommorrowAward.IsShow && this.mTommorrowAward.AwardStatus != WelFareAwardStatus.HASGET;
		}
	}

	public UITommorrowMgr()
	{
		Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(delegate
		{
			this.mTommorrowAward = null;
		});
	}

	public void GetData(Action action = null)
	{
		JsonObject jsonObject = new JsonObject();
		jsonObject["msg"] = Singleton<GameMgr>.Instance().Self.Uid;
		MonoSingleton<Net>.Instance().Request(RequestPro.getWelfareAwardData, jsonObject, delegate(JsonObject p)
		{
			this.mTommorrowAward = new GetWelFare(p);
			if (action != null)
			{
				action();
			}
		}, false, true, string.Empty, null, 60f);
	}
}
