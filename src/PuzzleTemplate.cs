/*
 * Parses one puzzle row: localized name, explanation and toggle label, cost and award item lists,
 * a picture name and a sort order. Both CompareTo overloads compare only order, so sorting a list
 * of these arranges them by that field. A missing order is -1 and sorts ahead of any non-negative
 * value, so orders 3, -1, 1 sort to -1, 1, 3. Equal orders compare as 0 and keep no guaranteed
 * relative position. The object overload casts its argument, so a non-PuzzleTemplate throws
 * InvalidCastException.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

public class PuzzleTemplate : FrameWork.ITemplate, IComparable, IComparable<PuzzleTemplate>
{

	public PuzzleTemplate(){}
	
	#region ITemplate implementation
	public void Analysic(int templateId, JsonObject templateJson)
	{
		ID = templateId;
		name = Localization.Get( Utils.GetString( templateJson, "name", string.Empty ) );
		explain = Localization.Get( Utils.GetString( templateJson, "explain", string.Empty ) );
		cost = Item.CreateItemListFromJson( Utils.GetJson( templateJson, "cost" ), false );
		award = Item.CreateItemListFromJson( Utils.GetJson( templateJson, "award" ), false );
		order = Utils.GetInt( templateJson, "order", -1 );
		toggleName = Localization.Get( Utils.GetString( templateJson, "toggleName", string.Empty ) );
		pic = Utils.GetString( templateJson, "pic", string.Empty );
	}
	#endregion

	public string pic
	{
		get;
		private set;
	}
	public string toggleName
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
	
	public string explain
	{
		get;
		private set;
	}
	
	public List< Item > cost
	{
		get; private set;
	}
	
	public List< Item > award
	{
		get; private set;
	}
	
	public int order
	{
		get;
		private set;
	}

	#region IComparable implementation

	public int CompareTo(PuzzleTemplate other)
	{
		return order.CompareTo(other.order);
	}

	public int CompareTo (object obj)
	{
		return order.CompareTo(((PuzzleTemplate)obj).order);
	}

	#endregion
}
