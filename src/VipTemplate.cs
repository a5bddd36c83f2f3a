/*
 * Parses one VIP level, where the row id is the level. Scalar fields come from the row. Rewards,
 * description lines and chat color come from the shared "VIPinfo" document, under the key "VIP"
 * plus the level.
 */
using SimpleJson;
using System.Collections;
using System.Collections.Generic;

public class VipTemplate : FrameWork.ITemplate
{

    public string TalkColor
    {
        get;
        private set;
    }


	public VipTemplate() {}

	#region ITemplate implementation
	public void Analysic( int templateId, JsonObject templateJson ) 
	{
		VipLevel = templateId;
        VipRmb = Utils.GetInt(templateJson, "vipRmb", -1);
        // Any value other than 0 counts as true, including the -1 used when "donate" is absent.
        IsDonate = !(Utils.GetInt(templateJson, "donate", -1) == 0);
        VipIcon = Utils.GetString(templateJson, "vipPaomadengIcon", string.Empty);
		vipAnimPath = Utils.GetString( templateJson, "vipAnimPath", string.Empty );
		vipSoundPath = Utils.GetString( templateJson, "vipSoundPath", string.Empty );
		Next = Utils.GetInt(templateJson, "next", 30015);

        maxContainGold = Utils.GetULong(templateJson, "maxContainGold", 0);

        // White is set first so that levels without a VIPinfo entry still have a color.
        TalkColor = "FFFFFF";


		// For level 3 the entry is "VIP3", which supplies "award", "des" and "talkcool". Without
		// that entry, AwardList and StringArryList stay null.
		JsonObject awardList = Singleton<FrameWork.JsonMgr>.Instance().Get( "VIPinfo" );

		if ( awardList.ContainsKey( "VIP" + VipLevel.ToString() ) )
		{
			AwardList = Item.CreateItemListFromJson((awardList[ "VIP" + VipLevel.ToString() ] as JsonObject)["award"] as JsonObject, false );
			VipDescriptionJson((awardList[ "VIP" + VipLevel.ToString() ] as JsonObject)["des"] as JsonObject );
            TalkColor = Utils.GetString((awardList["VIP" + VipLevel.ToString()] as JsonObject), "talkcool", "FFFFFF");
        }
	}


    #endregion

    public ulong maxContainGold
    {
        get;
        private set;
    }


    public int VipLevel
	{
		get;
		private set;
	}
	
	public int VipRmb
	{
		get;
		private set;
	}

    public bool IsDonate
    {
        get;
        private set;
    }

	public List< Item > AwardList
	{
		get;
		private set;
	}

	public string VipIcon
	{
		get;
		private set;
	}

	public string vipAnimPath
	{
		get;
		private set;
	}

	public string vipSoundPath
	{
		get;
		private set;
	}

	public int Next
	{
		get;
		private set;
	}

	/// <summary>
	///awardlist 字符串数组 直接用来显示
	/// </summary>
	public ArrayList StringArryList
	{
		get;
		private set;
	}
	
	/// <summary>
	///构造Awards.
	/// </summary>
	private void VipDescriptionJson( JsonObject awards )
	{

		StringArryList = new ArrayList();
		// Each value is localized and appended in the order the keys are enumerated. The keys
		// themselves are discarded.
		foreach ( string key in awards.Keys )
		{
			string strValue = Localization.Get( awards[key].ToString() );
			StringArryList.Add(strValue);
		}
	
	}

}
