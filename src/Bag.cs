/*
 * Keeps the client's copy of the player's items, keyed by item template id, and syncs it from a
 * server JSON object that maps id strings to counts. Refresh first deletes local entries the
 * server no longer sends, then adds or updates the rest. Ids 1001 and 2001 go to the player's
 * Money and Diamond instead of the bag. Notifications are raised only once the bag already held
 * items. A logout delegate empties the bag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FrameWork;

/// <summary>
/// 客户端玩家背包数据
/// </summary>
public class Bag : GameData<Bag, Int32, Item>
{
	public Bag()
	{
		// Registered once per instance, so every logout clears the bag before the next login
		// refills it.
		Singleton<GameMgr>.Instance ().AddIntoLogoutDelegate (() => {
			DeleteAll();
		});
	}

	//刷新数据
	public override void Refresh(SimpleJson.JsonObject js)
	{
		var gameMgr = Singleton<GameMgr>.Instance ();

		{
			//清理客户端有但服务器端没有的数据，将其删除
			var keyList = new List<Int32>();
			// Ids are gathered first and deleted afterwards, because removing entries while
			// enumerating Keys would break the foreach.
			foreach(var id in data.Keys)
			{
				if(!js.ContainsKey(id.ToString()))
				{
					keyList.Add(id);
				}
			}
			keyList.ForEach(i => {Delete(i);});
		}

		{
			// Taken after the deletions. An empty bag marks the initial fill, and no new-item,
			// puzzle or auto-fire notifications are sent for it.
			var isFirstTime = data.Count == 0;
			//开始刷新/添加新的道具
			Utils.ForEach(js, (k,v) => {
				var newItem = new Item(Utils.TryParseInt(k), Utils.TryParseInt(v));

				if(newItem.IsExist)
				{
					// Returning from the lambda skips only this entry, so these currencies never
					// enter the bag and GetItemNum returns 0 for them.
					if(newItem.ItemTemplateId == 1001)
					{	
						//虽然金钱通过Item传送 但是金币实质还是存储在Player上的
						gameMgr.Self.Money = (ulong)newItem.Num;
						return;
					}
					else if(newItem.ItemTemplateId == 2001)
					{
						gameMgr.Self.Diamond = (ulong)newItem.Num;
						return;
					}

	
					//原有道具在判断道具情况
					var origItem = Get(newItem.ItemTemplateId);
					if(origItem == null)
					{
						Add(newItem.ItemTemplateId, newItem);
						//只有在非第一次初始化时候才会去考虑道具获得提示的情况
						if(!isFirstTime)
						{
							Utils.Notify(UIGameMsgType.UINotify_New_Item, newItem.ItemTemplateId);
							//拼图检测
							Singleton<PuzzleMgr>.Instance().NewItem(newItem);
							//自动射击解锁物品
							if(newItem.ItemTemplateId == 6075)
							{
								Utils.Notify(UIGameMsgType.UINotify_Unlock_AutoFire,null);
							}
						}

					}
					else if(origItem.Num != newItem.Num)
					{
						// 数量是否增加
						bool isAddNum = newItem.Num > origItem.Num;

						// The existing item is updated in place. Any change notifies the UI, but
						// only an increase reaches PuzzleMgr; for example, 3 to 5 does both, while
						// 5 to 3 only notifies.
						origItem.Num = newItem.Num;
						if(!isFirstTime)
						{
							Utils.Notify(UIGameMsgType.UINotify_New_Item, newItem.ItemTemplateId);
							if(newItem.ItemTemplateId == 6075)
							{
								Utils.Notify(UIGameMsgType.UINotify_Unlock_AutoFire,null);
							}

							if(isAddNum)
							{
								//拼图检测
								Singleton<PuzzleMgr> .Instance().NewItem (newItem);
							}
						}

					}
				}
			});
		}

		if(Singleton<RageSkillMgr>.Instance().CheckUpGradeItem(EN_RAGESKILL_TYPE.KUANG_NU_FEI_DAN,1) && gameMgr.Self.CurRageSkill != null)
		{
			Utils.Notify(UIGameMsgType.UINotify_Guide_Rage_UpStar,3);
		}
	}
		
	/// <summary>
	/// Only checks that the item exists with at least num units; the count is not changed here.
	/// </summary>
	public bool UseItem(int itemId, int num)
	{
		if(!Check(itemId))
		{
			return false;
		}
		if(Get (itemId).Num < num)
		{
			return false;
		}
		return true;
	}

	public int GetItemNum(int id)
	{
		var item = Get(id);
		if(item != null)
		{
			return item.Num;
		}
		return 0;
	}

	/// <summary>
	/// Missing keys are ignored. A removal sends the same New_Item message so the UI redraws the
	/// slot.
	/// </summary>
	public override void Delete(Int32 key)
	{
		if(Check(key))
		{
			data.Remove(key);
			Utils.Notify(UIGameMsgType.UINotify_New_Item, key);
		}
	}
}
