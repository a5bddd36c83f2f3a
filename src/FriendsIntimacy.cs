/*
 * Groups the request and response shapes for the friend intimacy and friend market features. Each
 * request class only carries its server path from RequestPro. Each response class parses a
 * JsonObject in its constructor and falls back to -1, false or empty strings when keys are absent.
 * GoodsData is the item row of the market list, and it also writes its raw JSON into the mall
 * template dictionary, so parsing a goods list changes shared template state.
 */
using System.Collections.Generic;
using System.Text;
using SimpleJson;
using FrameWork;
using UnityEngine;

public class FriendsRecruitmentData
{
	//目前需要显示在好友市场的物品类型
	//3       炮台皮肤卷
	//4       炮台经验卡券
	//5       金币折扣卡券
	//6       能量折扣卡券
	public static List<int> m_goodTypeFilter = new List<int>(){3,4,5,6};
	#region 亲密度信息
	//亲密度信息
	public class FriendsClosingResponse{
		public int result;
		public long ClosingNum;//总亲密度
		public long ClosingNumLastweek; //上周亲密度
		public long FriendsNum;//好友数量
		public long FansClosingNum; //总亲密度
		public long FansClosingNumLastweek; //上周亲密度
		public long FansNum;//粉丝数量

		public FriendsClosingResponse(){}

		public FriendsClosingResponse(JsonObject js)
		{
			// Unlike the other responses, every value is read from the nested data object rather
			// than the top level.
			JsonObject specialobj=Utils.GetJson(js,"data");
			result=Utils.GetInt(specialobj,"result",-1);
			ClosingNum=Utils.GetInt(specialobj, "ClosingNum", -1);;
			FriendsNum=Utils.GetInt(specialobj, "FriendsNum", -1);
			FansClosingNum =Utils.GetInt(specialobj, "FansClosingNum", -1);;
			FansNum =Utils.GetInt(specialobj, "FansNum", -1);
			ClosingNumLastweek =Utils.GetInt(specialobj, "ClosingNumLastweek", -1);;
			FansClosingNumLastweek =Utils.GetInt(specialobj, "FansClosingNumLastweek", -1);
		}
	}

	//亲密度信息reqest
	public class FriendsClosingReqest{	
		/// <summary>
		/// Request classes hold nothing but the server path the request is sent to.
		/// </summary>
		public string Svrpath=RequestPro.GetIntimacyInfo;
		public FriendsClosingReqest(){}
	}
	#endregion
	
	#region 参数配置信息
	public class GetConfigReqest{	
		public string Svrpath=RequestPro.GetIntimacyConfig;
		public GetConfigReqest(){}
	}
	
	public class GetConfigResponse{
		public int result;
		public bool disPlayRecruitmentOrder;//是否显示招募单
		public int recruitmentOrderPrice;// 每个女神招募价格
		public int vip_level;//可以开启女神招募单VIP等级
		public bool disPlayRecruitmentButton;//是否显示招募单按钮
		public string shareCode;
		public string downlaodUrl;
		
		public GetConfigResponse(JsonObject js)
		{
			result = Utils.GetInt(js, "result", -1);
			disPlayRecruitmentOrder = Utils.GetBool(js, "disPlayRecruitmentOrder", false);
			recruitmentOrderPrice = Utils.GetInt(js, "recruitmentOrderPrice", -1);
			vip_level = Utils.GetInt(js, "vip_level", -1);;
			disPlayRecruitmentButton = Utils.GetBool(js, "disPlayRecruitmentButton", false);
			downlaodUrl = Utils.GetString(js,"downloadUrl",string.Empty);
			// shareCode is not read from the JSON; it is always the local player's uid as text.
			shareCode = Singleton<GameMgr>.Instance().Self.Uid.ToString();
		}
	}
	
	#endregion
	
	#region 好友市场物品信息
	public struct GoodsData{
		public int id;//":        6,
		public string name; //		": "原始皮肤",
		public int goodType;//": 6,
		public int itemId;//": 1,
		public string desc;//": "",
		public string icon;//": "",
		public int counts;//	": 4500,
		public int costItem;//       ":        4,
		public int costNum;//       ":        4500,
		public string costIcon;//       ": "",
		public string label;//       ": "特惠",
		public string isPresent;//       ": "",
		public int isVIP;//       ":        0,
		public bool show;//     ":        false,
		public float iconWidth;//       ":        20,
		public float iconHeight;//       ":        20,
		public int No;//":        0,
		public int DayLimit;//":        0,
		public int ServerLimit;//":        0,
		public int DayLeftLimit;//": 0,
		public int ServerLeftLimit;//": 0
		
		public GoodsData(int id_,JsonObject js){
			
			// Registers the raw goods JSON under id_ in the mall template dictionary before
			// parsing, so every GoodsData that is constructed updates that shared table.
			TemplateMgr<MallTemplateMgr, MallTemplate>.Dic.AddIntoDic(id_, js);
			id = id_;
			itemId = Utils.GetInt(js, "itemId", -1);
			icon = Utils.GetString(js, "icon", string.Empty);
			name = Utils.GetString(js, "name", string.Empty);
			goodType = Utils.GetInt(js, "goodsType", -1);
			
			desc = Utils.GetString(js, "desc", string.Empty);
			icon = Utils.GetString(js, "icon", string.Empty);
			counts = Utils.GetInt(js, "counts", -1);
			costItem = Utils.GetInt(js, "costItem", -1);
			costNum = Utils.GetInt(js, "costNum", -1);
			costIcon = Utils.GetString(js, "costIcon", string.Empty);
			label = Utils.GetString(js, "label", string.Empty);
			isPresent = Utils.GetString(js, "isPresent", string.Empty);
			isVIP = Utils.GetInt(js, "isVIP", -1);
			show = Utils.GetBool(js, "show", false);
			// Width and height are read as integers and widened to float.
			iconWidth = Utils.GetInt(js, "iconWidth", -1);
			iconHeight = Utils.GetInt(js, "iconHeight", -1);
			No = Utils.GetInt(js, "no", -1);
			
			//----------上限-------------
			DayLimit=Utils.GetInt(js, "dayLimit", 0);;
			// Limit fields default to 0 when absent, unlike the -1 used for most other fields.
			DayLeftLimit=Utils.GetInt(js, "dayLeftLimit", 0);;
			ServerLimit=Utils.GetInt(js, "serverLimit", 0);;
			ServerLeftLimit=Utils.GetInt(js, "serverLeftLimit", 0);
			
			//----------实物填写信息-------------
			NeedPhone =Utils.GetBool(js, "needPhone", false);
			// ExchangeShow defaults to 1 and NeedPhone to false when their keys are missing.
			ExchangeShow=Utils.GetInt(js, "exchangeShow", 1);
		}
		public bool NeedPhone{get;private set;}
		public int ExchangeShow{get;private set;}
	};
	
	//好友市场物品信息Request
	public class GetGoodsListReqest{
		public string Svrpath=RequestPro.GetIntimacyGoodsList;
		public GetGoodsListReqest(){}
	}
	
	//好友市场物品信息
	public class GetGoodsListResponse{
		public int result;
		public List<GoodsData> list=new List<GoodsData>();
		
		public GetGoodsListResponse(JsonObject js)
		{
			ParseJs(js);
		}

		void ParseJs(JsonObject js)
		{
			// Clears first, so parsing again replaces the list rather than extending it. Each key
			// of shopGoods is parsed as the goods id, and the list follows the JsonObject's
			// enumeration order.
			list.Clear();
			
			result = Utils.GetInt(js, "result", -1);
			JsonObject goods = Utils.GetJson(js, "shopGoods");
			foreach (KeyValuePair<string, object> item in goods)
			{
				int i = Utils.TryParseInt(item.Key);
				// The as cast yields null for a value that is not a JSON object, and that null is
				// passed on to GoodsData.
				JsonObject goodsItem = item.Value as JsonObject;
				GoodsData recard = new GoodsData(i, goodsItem);
				list.Add(recard);
			}
		}
	}
	
	#endregion
	
	#region 购买记录和金额兑换记录
	public class Recard{
		public string time;
		public int itemId ;
		public int itemNum ;
		public int costItemId ;
		public int costNum ;
		public ExchangeType excType;
		
		public Recard(JsonObject js){
			time = Utils.GetString(js, "time", string.Empty);
			JsonObject gainItem = Utils.GetJson(js, "gainItem");
			// exchangeType is passed to Utils.ParseEnum with HFQuan as the fallback value.
			excType=Utils.ParseEnum<ExchangeType>(Utils.GetInt(js,"exchangeType",-1),ExchangeType.HFQuan);
			// Each key/value pair overwrites itemId and itemNum, so with several entries the last
			// one visited wins. An empty object leaves both at 0.
			Utils.ForEach(gainItem, (string K, object v) =>
			              {
				itemId = Utils.TryParseInt(K);
				itemNum = Utils.TryParseInt(v);
			});
			
			JsonObject costItem = Utils.GetJson(js, "costItem");
			Utils.ForEach(costItem, (string K, object v) =>
			              {
				costItemId = Utils.TryParseInt(K);
				costNum = Utils.TryParseInt(v);
			});
		}
	};
	
	public class GetBuyRecardListlReqest{
		public string Svrpath=RequestPro.GetExchangeIntimacyGoodsRecord;
		public GetBuyRecardListlReqest(){}
	}
	
	public class GetBuyRecardListResponse{
		int result;
		public List<Recard> Recards=new List<Recard>();
		public GetBuyRecardListResponse(JsonObject js)
		{
			result=Utils.GetInt(js,"result",-1);
			// Each element of the data array becomes one Recard in array order, after the list is
			// cleared.
			JsonArray ja=Utils.GetArray(js,"data");
			Recards.Clear();
			foreach (object item in ja)
            {
                JsonObject obj = item as JsonObject;
				Recard recard=new Recard(obj);
                Recards.Add(recard);
            }
		}
	}
	#endregion
	#region 获取分享链接
	public class GetShareUrlReqest{
		public string Svrpath=RequestPro.GetIntimacyGoodsList;
		public GetShareUrlReqest(){}
	}
	
	public class GetShareUrlResponse{
		public string shareCode;
		public string downlaodUrl;
		/// <summary>
		/// Ignores its argument and assigns fixed strings to both fields.
		/// </summary>
		public GetShareUrlResponse(JsonObject js){
			//测试链接
			shareCode = "http://build.example:8080/job/JJBY_OL_PACK_ANDROID/ws/Publish/JJBY_OL_1.0.0_190718_Release_Analog_1001.apk";
			downlaodUrl="12345";
		}
	}
	#endregion
}
