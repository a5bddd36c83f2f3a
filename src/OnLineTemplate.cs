/*
 * Parses an online-time reward row. Each id/count pair in "award" becomes an Item, and each one
 * overwrites the previous, so only the last pair visited is kept.
 */
using SimpleJson;

public class OnLineTemplate : FrameWork.ITemplate
{

	public OnLineTemplate() {}

	#region ITemplate implementation
	public void Analysic( int templateId, JsonObject js ) 
	{
		JsonObject awardList = Utils.GetJson( js, "award" );
		Utils.ForEach( awardList, ( s, o ) => { 
			AwardItem = new Item( Utils.TryParseInt(s), Utils.TryParseInt(o) );
		} );

		ID = templateId;

	    // The table value is multiplied by 60, so 5 gives 300, and a missing field gives -60.
	    Times = Utils.GetInt(js, "times", -1) * 60;
	}

    #endregion

    public int Times
    {
        get;
        private set;
    }

    public int ID
    {
        get;
        private set;
    }
	public Item AwardItem
	{
		get;
		private set;
	}
}
