/*
 * Wraps dragon-nest leaderboard data parsed from server JSON. DragonNestRankData holds the
 * player's own rank, score and award plus a list of DragonNestRankItemData rows. On each refresh,
 * Update reuses the existing row objects where it can instead of rebuilding the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJson;
using FrameWork;
using UnityEngine;

public class DragonNest
{
	#region 排行榜数据
	public class DragonNestRankData
	{
		public int rank = -1;
		/// <summary>
		/// 积分
		/// </summary>
		public ulong score;
		public Item award;
		public List<DragonNestRankItemData> RankList;

		public DragonNestRankData(getDragonNestRank data)
		{
			Update(data);	
		}

		public void Update(getDragonNestRank data)
		{
			this.rank = data.rank;
			this.score = data.score;
			this.award = data.award;

			// The list is recreated when it does not exist yet, or when the incoming list is null
			// or empty. Otherwise rows are updated in place by index and extras are appended: with
			// 5 stored rows and 3 incoming, rows 0-2 are refreshed and rows 3-4 stay as they were.
			if (this.RankList == null || data.list == null || data.list.Count < 1)
			{
				this.RankList = new List<DragonNestRankItemData>();
			}

			if (data.list == null)
			{
				return;
			}

			int i = 0;
			foreach (object item in data.list)
			{
				JsonObject obj = item as JsonObject;
				if (i >= this.RankList.Count)
				{
					DragonNestRankItemData rankdata = new DragonNestRankItemData(obj);
					this.RankList.Add(rankdata);
				}
				else
				{
					this.RankList[i].Update(obj);
				}
				i++;
			}
		}

	}

	public class DragonNestRankItemData
	{
		public int playerIcon;
		public int playerUid;
		public int vipLevel;
		public string nickName = string.Empty;
		public int rank;
		public ulong score;
		public int awardId;
		public int awardNum;
		public Item awardItem;

		public DragonNestRankItemData(JsonObject json)
		{
			Update(json);
		}

		public void Update(JsonObject json)
		{
			this.playerIcon = Utils.TryParseInt(json["faceID"]);
			this.playerUid = Utils.GetInt(json, "uid", 0);
			this.vipLevel = Utils.TryParseInt(json["vip_level"]);
			this.nickName = json["nickName"].ToString();
			this.rank = Utils.TryParseInt(json["rank"]);
			this.score = Utils.TryParseUlong(json["score"]);
			this.awardItem = Item.CreateItemFromJson(Utils.GetJson(json, "award"), false);
		}

	}

	#endregion
}
