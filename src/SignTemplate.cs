/*
 * Parses a sign-in day row. "award" and "active" are each read as id/count pairs turned into an
 * Item. Later pairs overwrite earlier ones, so each property keeps only the last pair visited.
 */
using SimpleJson;

public class SignTemplate : FrameWork.ITemplate
{

	public SignTemplate() {}

	#region ITemplate implementation
	public void Analysic( int templateId, JsonObject js ) 
	{
		JsonObject awardList = Utils.GetJson( js, "award" );
		JsonObject activeList = Utils.GetJson( js, "active" );
		Utils.ForEach( awardList, ( s, o ) => { 
			AwardItem = new Item( Utils.TryParseInt(s), Utils.TryParseInt(o) );
		} );

		Utils.ForEach( activeList, ( s, o ) => { 
			UserActivity = new Item( Utils.TryParseInt(s), Utils.TryParseInt(o) );
		} );

		ID = templateId;
	}

	#endregion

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
	public Item UserActivity
	{
		get;
		private set;
	}
}
