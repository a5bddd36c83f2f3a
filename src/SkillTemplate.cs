/*
 * Parses one skill row. Text fields are localized, ints default to -1, and isNormal defaults to
 * false. Upgrade and price data stay as raw JsonObjects for callers, and rewards become an Item
 * list.
 */
using SimpleJson;
using System.Collections.Generic;

public class SkillTemplate : FrameWork.ITemplate
{

	public SkillTemplate() {}

    #region ITemplate implementation
    public void Analysic(int id, JsonObject js) 
	{
		ID = id;
		this.name = Localization.Get(Utils.GetString( js, "name", string.Empty ));
		this.isNormal = Utils.GetBool( js, "isNormal", false );
		this.level = Utils.GetInt( js, "level", -1 );
		this.maxlevel = Utils.GetInt( js, "maxlevel", -1 );
		this.minlevel = Utils.GetInt( js, "minlevel", -1 );
		this.bulletId = Utils.GetInt( js, "bulletId", -1 );
		this.skillBet = Utils.GetInt( js, "skillBet", -1 );
		// The icon string is also sent through Localization, unlike icon fields in other tables.
		this.skillIcon = Localization.Get(Utils.GetString( js, "skillIcon", string.Empty ));
		this.unlockLevel = Utils.GetInt( js, "unlockLevel", -1 );
		// Both upgrade and price are stored unparsed, so their layout is left to the code that
		// reads them.
		this.upgrade = Utils.GetJson( js, "upgrade" );
        this.price = Utils.GetJson(js, "price");
		this.skillDesc = Localization.Get(Utils.GetString( js, "skillDesc", string.Empty ));
		// nextSkillId and theLastSkillId hold ids of other rows in this table. theLastSkillId is
		// read from the key "lastSkill".
		this.nextSkillId = Utils.GetInt( js, "nextSkillId", -1 );
		this.theLastSkillId = Utils.GetInt( js, "lastSkill", -1 );
		this.defaultInfo = Utils.GetInt( js, "defaultInfo", -1 );
		this.battlePoint = Utils.GetInt( js, "battlePoint", -1 );
		// Rewards come from the nested "award" object.
		this.Awards = Item.CreateItemListFromJson( Utils.GetJson( js, "award" ), false );
    }
    #endregion

    public List<Item> Awards
    {
        get;
        private set;
    }
    
    public int ID
	{
		get;
		private set;
	}

    public string name
    {
        get;
        private set;
    }
    public bool isNormal
    {
        get;
        private set;
    }
    public int level
    {
        get;
        private set;
    }
    public int maxlevel
    {
        get;
        private set;
    }
    public int minlevel
    {
        get;
        private set;
    }
    public int bulletId
    {
        get;
        private set;
    }
    public int skillBet
    {
        get;
        private set;
    }
    public string skillIcon
    {
        get;
        private set;
    }
    public int unlockLevel
    {
        get;
        private set;
    }
    public JsonObject upgrade
    {
        get;
        private set;
    }

    public JsonObject price
    {
        get;
        private set;
    }

    public string skillDesc
    {
        get;
        private set;
    }

    public int nextSkillId
    {
        get;
        private set;
    }

    public int theLastSkillId
    {
        get;
        private set;
    }

    public int defaultInfo
    {
        get;
        private set;
    }

    public int battlePoint
    {
        get;
        private set;
    }

}
