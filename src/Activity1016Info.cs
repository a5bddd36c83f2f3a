/*
 * Parses one activity's settings from a JSON object into the shared singleton: logo and time
 * strings, description lists, award ids, conditions and material items. InitActivity1016Info
 * overwrites each field it reads, passes the same instance to an optional callback and returns it,
 * so callers can chain the call or be notified. UpdateConditionList can also run alone to rebuild
 * just the conditions from a newer JSON object.
 */
using System.Collections.Generic;
using SimpleJson;

public class Activity1016Info:Singleton<Activity1016Info>
{
	public string LogoImage {get;set;}
	public List<string> Desc {get;set;}
	public List<ConditionItem> ConditionList{get;set;}
	public int ExchangeTotalNum {get;set;}
	public List<Item> MaterialInfo {get;set;}
	public string ActiveTime {get;set;}
	public int ActivityID {get;set;}
	public int IsNewAct {get;set;}
	public string ChangeTime {get;set;}

	public List<string> MyExchangeDescList;
	public List<int> AwardIds{get;set;}
	public int VipLevel {get;set;}
	public int Money {get;set;}
	public List<Item> Award {get;set;}

	public Activity1016Info InitActivity1016Info(JsonObject json, System.Action<Activity1016Info> action)
	{
		LogoImage=Utils.GetString(json,"logoImage",string.Empty);
		Desc=new List<string>();
		var descjson=Utils.GetJson(json,"desc");
		Utils.ForEach(descjson, (k, v) =>
		              {
			Desc.Add((string)v);
		});
		
		ActiveTime=Utils.GetString(json,"activeTime",string.Empty);
		// Missing keys fall back to -1 for the int fields and to an empty string for the text
		// fields.
		ActivityID=Utils.GetInt(json,"activityID",-1);
		IsNewAct=Utils.GetInt(json,"isNewAct",-1);


		var myExchangeDesc=Utils.GetJson(json,"myExchangeDesc");
		MyExchangeDescList=new List<string>();
		Utils.ForEach(myExchangeDesc, (k, v) =>
		              {
			MyExchangeDescList.Add((string)v);
		});
		

		ExchangeTotalNum=Utils.GetInt(json,"exchangeTotalNum",-1);

		var awardIdslist=Utils.GetArray(json,"awardIds");
		AwardIds=new List<int>();
		for(int i=0;i<awardIdslist.Count;i++)
		{
			AwardIds.Add(Utils.TryParseInt(awardIdslist[i]));
		}
		
		UpdateConditionList(json);
		
		MaterialInfo=new List<Item>();
		MaterialInfo=Item.CreateItemListFromJson(Utils.GetJson(json,"materialInfo"),true);


		if (action != null)
			action(this);
			
		return this;
	}

	public void UpdateConditionList(JsonObject json)
	{
		// A new list on each call means a repeated update replaces the old conditions instead of
		// appending to them.
		ConditionList=new List<ConditionItem>();
		JsonObject conditionJson=Utils.GetJson(json,"condition");
		Utils.ForEach(conditionJson, (k, obj) =>
		              {
			ConditionItem condition=new ConditionItem((JsonObject)obj,k);
			ConditionList.Add(condition);
		});
	}
}
