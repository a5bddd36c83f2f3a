/*
 * Keeps a local table of every gun template's equipment, keyed by template id, and keeps it in
 * step with the server. GetGuns seeds each gun as NotHave, and Refresh or GetEquipmengList then
 * overlay owned and equipped state, level, award progress and skills. The two check methods read
 * that table and the player's bag and currency, and the UI uses their results to show what can be
 * upgraded or claimed. Level-up, award, skill and change requests update the table only in their
 * response callbacks, then send a notify so views can redraw.
 */
using System;
using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;


public class Equipments : GameData<Equipments, int, Equipment>
{
	/// <summary>
	/// Both flags are reset at the start of each CanGetAwards call, so they only reflect the most
	/// recent equipment checked.
	/// </summary>
	private bool m_CanGetGunAward;
	private bool m_CanGetSkillAward;

	/// <summary>
	/// Cost list for the next level, rebuilt by every EuipmentCanLevelUpOrForge call, so it only
	/// holds the last checked equipment's costs.
	/// </summary>
	private List<Item> m_SpendItem = new List<Item>();
	private EquipmentStates m_EquipmentStatus = EquipmentStates.NOT_LEVELUPANDFORGE;

	/// <summary>
	/// While true, level-up, award, skill level-up and equipment-change requests are refused with a
	/// pop before any request is sent.
	/// </summary>
	public bool IsSkilling {
		get;
		set;
	}

	private void GetGuns()
	{
		// Adds one NotHave entry per gun template, so later server data only has to set state on
		// ids that already exist.
		var gunIds = TemplateMgr<GunTemplateMgr, GunTemplate>.Dic.GetTotalDic;
		foreach (var item in gunIds) {
            Add(item.ID, new Equipment(item.ID, EquipmentState.NotHave));
        }
	}

    public int GetMaxLevel()
    {
        int maxLevel = 0;
        // Highest EquipmentLevel across all entries, or 0 when the table is empty.
        Utils.ForEach(data, (int k, Equipment p) => { maxLevel = Mathf.Max(p.EquipmentLevel, maxLevel); });
        return maxLevel;
    }

	/// <summary>
	/// Combines two independent checks into one state: whether the gun level-up cost is affordable,
	/// and whether all skill upgrade materials are in the bag.
	/// </summary>
	public EquipmentStates EuipmentCanLevelUpOrForge(Equipment eq)
	{
		bool HasAllSkillM = true;
		bool hasDiamond = false;
		// Cleared first so costs from an earlier equipment never leak into this check.
		m_SpendItem.Clear();

		if (eq.EquipmentState == EquipmentState.NotHave) 
		{
			return EquipmentStates.NOT_LEVELUPANDFORGE;
		}

		// At max level no cost is collected, so hasDiamond stays false and only the skill check
		// can pass.
		if (eq.EquipmentLevel < eq.GunTemplate.maxLevel) {
			Utils.ForEach (eq.NextLevelAttitude.upgrade, (string k, object v) => {
				m_SpendItem.Add (new Item (Utils.TryParseInt (k), Utils.TryParseInt (v)));
			});
			// Only the first cost entry is checked: it must have template id 2001, and the
			// player's Diamond must be at least its Num. Any other costs in the list are not
			// compared.
			if (m_SpendItem.Count > 0 && m_SpendItem [0].ItemTemplateId == 2001 && Singleton<GameMgr>.Instance ().Self.Diamond >= (ulong)m_SpendItem [0].Num) {
				hasDiamond = true;
			}
		}
		// Skill upgrade is considered only from equipment level 5 and when a next skill id is set.
		// Each material in that skill's upgrade table must be held in at least the listed count.
		if (eq.EquipmentLevel >= 5 && eq.SKill.nextSkillId > 0) {
			Utils.ForEach (TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic [eq.SKill.nextSkillId].upgrade, (string k, object v) => {
				if (Singleton<Bag>.Instance ().GetItemNum (Utils.TryParseInt (k)) < Utils.TryParseInt (v)) {
					HasAllSkillM = false;
				}
			});
		} else {
			HasAllSkillM = false;
		}

		// Example: level 5, diamonds enough, one skill material short gives CAN_EQUIPMENTLEVELUP;
		// both met gives BOTH_CAN.
		if (HasAllSkillM && hasDiamond) {
			return EquipmentStates.BOTH_CAN;
		}
		if (HasAllSkillM && !hasDiamond) {
			return EquipmentStates.CAN_SKILLLEVELUP;
		}
		if (!HasAllSkillM && hasDiamond) {
			return EquipmentStates.CAN_EQUIPMENTLEVELUP;
		}

		return EquipmentStates.NOT_LEVELUPANDFORGE;
	}

	/// <summary>
	/// Returns true when an unclaimed gun award or skill award exists. Award templates are found by
	/// id arithmetic, and a lookup that yields null is treated as absent.
	/// </summary>
	public bool CanGetAwards(Equipment eq)
	{
		m_CanGetGunAward = false;
		m_CanGetSkillAward = false;
		GunAttitudeTemplate gunatt = null;
		if (eq.EquipmentState == EquipmentState.NotHave) {
			// The attitude key is the gun id followed by a level, written as digits. Example: gun
			// 101 with award level 3 looks up "101"+"5", which is 1015.
			gunatt = TemplateMgr<GunAttitudeTemplateMgr, GunAttitudeTemplate>.Dic [Utils.TryParseInt (eq.GunTemplate.ID.ToString () + (eq.EquipmentGetAwardLevel + 2).ToString ())];
			if (gunatt != null) {
				m_CanGetGunAward = false;
			}
		} else if (eq.EquipmentLevel == eq.EquipmentGetAwardLevel) {
			if (TemplateMgr<GunAttitudeTemplateMgr, GunAttitudeTemplate>.Dic [Utils.TryParseInt (eq.GunTemplate.ID.ToString () + (eq.EquipmentGetAwardLevel + 1).ToString ())] == null) {
				gunatt = TemplateMgr<GunAttitudeTemplateMgr, GunAttitudeTemplate>.Dic [Utils.TryParseInt (eq.GunTemplate.ID.ToString () + (eq.EquipmentGetAwardLevel).ToString ())];
				if (gunatt != null) {
					m_CanGetGunAward = false;
				}
			} else {
				if (eq.EquipmentLevel == 1) {
					gunatt = TemplateMgr<GunAttitudeTemplateMgr, GunAttitudeTemplate>.Dic [Utils.TryParseInt (eq.GunTemplate.ID.ToString () + (eq.EquipmentGetAwardLevel + 1).ToString ())];
					if (gunatt != null) {
						m_CanGetGunAward = false;
					}
				} else {
					gunatt = TemplateMgr<GunAttitudeTemplateMgr, GunAttitudeTemplate>.Dic [Utils.TryParseInt (eq.GunTemplate.ID.ToString () + (eq.EquipmentGetAwardLevel).ToString ())];
					if (gunatt != null) {
						m_CanGetGunAward = false;
					}
				}
			}
		} else if (eq.EquipmentLevel > eq.EquipmentGetAwardLevel) {
			// Only when the gun level is above the claimed award level, and an attitude exists for
			// award level + 1, is a gun award reported. This returns true at once, before the
			// skill check.
			gunatt = TemplateMgr<GunAttitudeTemplateMgr, GunAttitudeTemplate>.Dic [Utils.TryParseInt (eq.GunTemplate.ID.ToString () + (eq.EquipmentGetAwardLevel + 1).ToString ())];
			if (gunatt != null) {
				return m_CanGetGunAward = true;
			}
		}

		SkillTemplate skill = null;
		// The skill side compares the current skill level with the level of the skill template at
		// SkillGetAwardID. Only the branch where the current level is higher sets
		// m_CanGetSkillAward to true.
		if (TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic [eq.SkillGetAwardID - 1] == null && eq.EquipmentState == EquipmentState.NotHave ) {
			skill = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic [eq.SKill.ID + (TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic [eq.SKill.ID].level + 1)];
			if (skill != null) {
				m_CanGetSkillAward = false;
			}
		} else if (TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic [eq.SkillGetAwardID].level == eq.SKill.level) {
			if (TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic [eq.SkillGetAwardID + 1] == null) {
				skill = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic [eq.SkillGetAwardID];
				if (skill != null) {
					m_CanGetSkillAward = false;
				}
			} else {
                
				if (eq.SKill.minlevel == eq.SKill.level) {
					skill = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic [eq.SkillGetAwardID + 1];
					if (skill != null) {
						m_CanGetSkillAward = false;
					}
				} else {
					skill = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic [eq.SkillGetAwardID];
					if (skill != null) {
						m_CanGetSkillAward = false;
					}
				}
				
			}
		} else if (eq.SKill.level > TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic [eq.SkillGetAwardID].level) {
			// A skill award needs a template at SkillGetAwardID + 1, the next award step.
			skill = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic [eq.SkillGetAwardID + 1];
			if (skill != null) {
				m_CanGetSkillAward = true;
			}
		} else {
			// Reached when the current skill level is below the level of the claimed award
			// template.
			Debuger.Log("@error");
		}
		if (m_CanGetGunAward || m_CanGetSkillAward) {
			return true;
		}

		return false;
	}

	//刷新本地数据
	public override void Refresh(JsonObject eqs)
	{
		// Seeds every gun first, so ids in the JSON that match no template are skipped by Check.
		GetGuns();
		IEnumerator<KeyValuePair<string, object>> e = eqs.GetEnumerator();
		while (e.MoveNext()) {
			int keyID = Utils.TryParseInt(e.Current.Key);
			if (Check(keyID)) {
				// A value of 1 marks the equipped gun, which also becomes the local player's
				// Equipment. Any other value means owned.
				bool isOpreratingEquipment = Utils.TryParseInt(e.Current.Value) == 1;
                if (isOpreratingEquipment){
                    data[keyID].EquipmentState = EquipmentState.Equipped;
                 }
                else {
                    data[keyID].EquipmentState = EquipmentState.AlreadyHava;
                }
                if (isOpreratingEquipment) {
                    Singleton<GameMgr>.Instance().Self.Equipment = data[keyID];
                }
			}
		}
	}

	public void EquipmentsLevelUp(int gunId, Action deleg = null)
	{
		// Unknown or unowned guns, and the IsSkilling state, are refused locally with a pop, and
		// no request is sent.
		if (!Check(gunId) || Get(gunId).EquipmentState == EquipmentState.NotHave) {
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_SUCH_EQUIP");
			return;
		}

		if (IsSkilling)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_CANNOT_CLICK_WEAPON_SKILL");
			return;
		}

		JsonObject js = new JsonObject ();
		js [SimpleKey.gunId] = gunId;
		// The response callback updates data only if the gun is still present, but deleg is
		// invoked whatever the outcome.
		MonoSingleton<Net>.Instance ().Request (RequestPro.equipmentLevelUp, js, (JsonObject res) => {
			Debuger.Log(RequestPro.equipmentLevelUp +" <color=darkblue>"+res+"</color>");
			if (Check(gunId)) {
				// A missing status reads as -1 and falls to the generic error pop keyed by that
				// number.
				int result = Utils.GetInt (res, SimpleKey.status, -1);
				if (result == 0) {
					MusicMngr.Instance().Play("Sounds/SkillSound/shengJi", false);
					// The level is increased locally rather than read from the response.
					// ChangeSkill then applies the skill array returned in data.
					data[gunId].EquipmentLevel++;
					data[gunId].ChangeSkill(Utils.GetArray(res, SimpleKey.data), true);
					UIPopBase.AddAction (() => {
						MonoSingleton<UIMgr>.Instance ().CreateUI (EN_UI_TYPE.FORGEPOP).GetComponent<ForgePopView> ().InitForgePopView (Singleton<Equipments>.Instance ().Data[gunId], EN_FORGEPOP_TYPE.EQUIPMENTLEVELUP, () => {
							// Runs when the forge pop closes. If the new level equals the skill's
							// unlockLevel, a one-button pop names the skill.
							if(data[gunId].SKill.unlockLevel == data[gunId].EquipmentLevel ){
								PopObj obj = new PopObj();
								obj.Type = PopType.Button1PopView;
								obj.TextKey = string.Format(Localization.Get("SKILLDESC_14"),data[gunId].SKill.name);
								
								Singleton<UIPopsMgr>.Instance().CreatePop(obj);
							}
						}, res.ContainsKey("unlockRageSkill") ? Utils.GetJson(res, "unlockRageSkill") : null);
					});
					Utils.Notify (UIGameMsgType.UINotify_Equipment_Level_Change, data[gunId]);

					if (res.ContainsKey ("unlockRageSkill")) {
						Singleton<RageSkillMgr>.Instance ().GetSkillInfo (null);
					}
				} else if(result == 2){
					// Status 2 gets a two-button pop whose confirm opens the recharge view with
					// argument 2.
					PopObj obj = new PopObj();
					obj.Type = PopType.Button2PopView;
					obj.TextKey = string.Format("TEXT_EquipmentsLevelUpError_{0}", result.ToString());
					obj.CallBack = (object o) =>
					{
						MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.RECHARGEVIEW).GetComponent<UIRechargeView>().OpenRechagre(2);
					};
					
					Singleton<UIPopsMgr>.Instance().CreatePop(obj);
				}else{
					Singleton<UIPopsMgr>.Instance().CreateNormalPop(string.Format("TEXT_EquipmentsLevelUpError_{0}", result.ToString()));
				}
			}
			if (deleg != null) {
				deleg ();
			}
		});
	}

	public void EquipmentSkillGetAward(int gunId, int skillId, Action deleg = null)
	{
		if (!Check(gunId) || Get(gunId).EquipmentState == EquipmentState.NotHave) {
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_SUCH_EQUIP");
			return;
		}

		if (IsSkilling)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_CANNOT_CLICK_WEAPON_SKILL");
			return;
		}

		JsonObject js = new JsonObject ();
		js [SimpleKey.gunId] = gunId;
		js [SimpleKey.skillId] = skillId;
		MonoSingleton<Net>.Instance ().Request (RequestPro.equipmentSkillGetAward, js, (JsonObject res) => {
			getGunOrForgeAward result = new getGunOrForgeAward (res);
			if (data.ContainsKey(gunId)) {
				if (result.result == 0) {
					Singleton<UIPopsMgr>.Instance ().CreateAwardPop (result.awards);
					// SkillGetAwardID moves forward one step per successful claim, which is what
					// CanGetAwards compares against.
					data [gunId].SkillGetAwardID++;
					Utils.Notify (UIGameMsgType.UINotify_Equipment_Award_SkillUp, data[gunId]);
				} else {
					Singleton<UIPopsMgr>.Instance().CreateNormalPop (string.Format("TEXT_EquipmentSkillGetAward_{0}", result.result.ToString ()));

				}
			}
			if (deleg != null) {
				deleg ();
			}
		});
	}

	public void EquipmentGunGetAward(int gunId, Action deleg = null)
	{
		if (!Check(gunId) || Get(gunId).EquipmentState == EquipmentState.NotHave) {
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_SUCH_EQUIP");
			return;
		}

		if (IsSkilling)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_CANNOT_CLICK_WEAPON_SKILL");
			return;
		}

		JsonObject js = new JsonObject ();
		js [SimpleKey.gunId] = gunId;
		MonoSingleton<Net>.Instance ().Request (RequestPro.equipmentGunAward, js, (JsonObject res) => {
			if (data.ContainsKey (gunId)) {
				getGunOrForgeAward result = new getGunOrForgeAward (res);
				if (result.result == 0) {
					Singleton<UIPopsMgr>.Instance ().CreateAwardPop (result.awards);
					// Award levels 0 and 1 both jump to 2, and later claims add one: 0→2, 1→2,
					// 2→3.
					if (data [gunId].EquipmentGetAwardLevel == 0 || data [gunId].EquipmentGetAwardLevel == 1) {
						data [gunId].EquipmentGetAwardLevel = 2;
					} else {
						data [gunId].EquipmentGetAwardLevel++;
					}
					Utils.Notify (UIGameMsgType.UINotify_Equipment_Award_LevelUp, data[gunId]);
				} else {
					Singleton<UIPopsMgr>.Instance().CreateNormalPop (string.Format("TEXT_EquipmentGunGetAward_{0}", result.result.ToString ()));
				}
			}
			if (deleg != null) {
				deleg ();
			}
		});
	}

	public void EquipmentsSkillLevelUp(int gunId, int skillId, Action deleg = null)
	{
		if (!Check(gunId) || Get(gunId).EquipmentState == EquipmentState.NotHave) {
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_NO_SUCH_EQUIP");
			return;
		}

		if (IsSkilling)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_CANNOT_CLICK_WEAPON_SKILL");
			return;
		}

		JsonObject js = new JsonObject ();
		js [SimpleKey.gunId] = gunId;
		js [SimpleKey.skillId] = skillId;
		MonoSingleton<Net>.Instance ().Request (RequestPro.equipmentSkillLevelUp, js, (JsonObject res) => {
			if (data.ContainsKey(gunId)) {
				int result = Utils.GetInt (res, SimpleKey.status, -1);
				if (result == 0) {
					MusicMngr.Instance().Play("Sounds/SkillSound/shengJi", false);
					data[gunId].ChangeSkill (Utils.GetArray (res, SimpleKey.data), true);
					UIPopBase.AddAction (() => {
						MonoSingleton<UIMgr>.Instance ().CreateUI (EN_UI_TYPE.FORGEPOP).GetComponent<ForgePopView> ().InitForgePopView (Singleton<Equipments>.Instance ().Data[gunId], EN_FORGEPOP_TYPE.SKILLLEVELUP, null, null);
					});
					Utils.Notify (UIGameMsgType.UINotify_Equipment_Skill_LevelUp, data[gunId]);
				}else if(result == 2){
					PopObj obj = new PopObj();
					obj.Type = PopType.Button2PopView;
					obj.TextKey = string.Format("TEXT_SkillLevelUpError_{0}",result.ToString());
					obj.CallBack = (object o) =>
					{
						Utils.Notify(UIGameMsgType.UINotify_Open_RechargeView,FrameWork.CHARGE_TYPE.Shop);
					};
					obj.okKey = "TEXT_LABEL_TOBUY";
					obj.cancelKey = "TEXT_LABEL_I_KNOW";
					
					Singleton<UIPopsMgr>.Instance().CreatePop(obj);
				}else{
					Singleton<UIPopsMgr>.Instance().CreateNormalPop(string.Format("TEXT_SkillLevelUpError_{0}", result.ToString()));
				}
			}

			if (deleg != null) {
				deleg ();
			}
				
		});
	}

	#region 枪械数据
	//获取枪械列表
	public void GetEquipmengList(Action deleg = null)
	{
		// When Request returns false, the callback will not run, so deleg is invoked immediately
		// below instead.
		if (!MonoSingleton<Net>.Instance ().Request (RequestPro.getEquipmentList, new JsonObject (), (JsonObject res) => {
			int result = Utils.GetInt (res, SimpleKey.status, -1);
			Debuger.Log(RequestPro.getEquipmentList +"<color=darkblue>"+res+"</color>");
			if (result == 0) {
				JsonObject infos = Utils.GetJson (res, SimpleKey.data);
				Utils.ForEach (infos, (string k, object v) => {
					int id = Utils.TryParseInt (k);
					if (Check(id)) {
						JsonObject info = (JsonObject)v;
						// Missing fields read as -1, so an entry without lv or awardLv gets level
						// -1. Only state 1 counts as equipped.
						data [id].EquipmentState = Utils.GetInt (info, SimpleKey.state, -1) == 1 ? EquipmentState.Equipped : EquipmentState.AlreadyHava;
						data [id].EquipmentLevel = Utils.GetInt (info, SimpleKey.lv, -1);
						data [id].EquipmentGetAwardLevel = Utils.GetInt (info, SimpleKey.awardLv, -1);
						// Only the first element of the skill award array is used, and the current
						// value is kept when the array is empty.
						if(Utils.GetArray (info, SimpleKey.skillAwardLv).Count > 0){
							data [id].SkillGetAwardID = Utils.TryParseInt(Utils.GetArray (info, SimpleKey.skillAwardLv)[0]);
						}
						data [id].ChangeSkill (Utils.GetArray (info, SimpleKey.skillId), true);
					}
				});
				if (deleg != null) {
					deleg ();
				}
			} else {
				Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_EQUIPMENT_GET_ERROR");
			}
		}, true, false, string.Empty, null, 60f)) {
			// On a successful request, deleg is invoked only when the response status is 0. An
			// error status shows a pop without calling it.
			if (deleg != null) {
				deleg (); 
			}
		}
	}

	//添加已有的枪械
	public void AddEquipment(int id, EquipmentState state = EquipmentState.AlreadyHava, UIRequestDeleg deleg = null)
	{
		GameMgr gameMgr = Singleton<GameMgr> .Instance ();

		if (Check (id)) {
			// Local-only change with no server request. It is used from BuyEquipment after the
			// server has granted the gun.
			data [id].EquipmentState = state;
			// Equipping a gun that differs from the current one also swaps the player's equipment.
			// The previous entry's state is left as it is here.
			if (state == EquipmentState.Equipped) {
				int gunId = gameMgr.Self.Equipment.GunTemplate.ID;
				if (id != gunId) {
					ChangeEquipment (id, gameMgr.Self);
				}
			}
			gameMgr.Notify (UIGameMsgType.UINotify_Equipment_State, data [id]);
			if (deleg != null) {
				deleg (data [id].EquipmentState);
			}
		} else {
			Debuger.Log (string.Format("the equipment {0} dose not exist!!!", id));
		}
	}

	//删除一个枪械
	public override void Delete(int id)
	{
		if (Check (id)) {
			// The entry is kept and only marked NotHave, so Check still succeeds for this id
			// afterwards.
			data [id].EquipmentState = EquipmentState.NotHave;
		} else {
			Debuger.Log(string.Format("the equipment {0} dose not exist!!!", id));
		}
	}

    public void ChangeEquipment(int equipmentId, Player player)
    {
        if (data.ContainsKey (equipmentId)) {
            // The local player shares the table's instance, so later changes to it show in data.
            // Other players get a fresh Equipment that is not stored in data.
            if (player.IsPlayer) {
                player.Equipment = data[equipmentId];
                player.Equipment.EquipmentState = EquipmentState.Equipped;
            }else{
                player.Equipment = new Equipment(equipmentId, EquipmentState.Equipped);
            }
        }

        // Sent even when equipmentId is not in the table.
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_GunType, player.ChairId);
    }

	public void ChangeEquipment(int id, UIRequestDeleg deleg = null)
	{
		if (IsSkilling)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_CANNOT_CLICK_WEAPON_SKILL");
			return;
		}

		GameMgr gameMgr = Singleton<GameMgr> .Instance ();
		JsonObject js = new JsonObject ();
		js[SimpleKey.itemID] = id;
		Debuger.Log("ID====="+id);
		MonoSingleton<Net> .Instance ().Request (RequestPro.changeEquipment, js, (JsonObject res) => {
			changeEquipment result = new changeEquipment(res);
			if (result.result == 0) {
				if (Check (id)){
					// The old gun is marked owned before the new one is marked Equipped. If id is
					// the current gun, the second assignment wins, so it stays Equipped.
					data[gameMgr.Self.Equipment.GunTemplate.ID].EquipmentState = EquipmentState.AlreadyHava;
					Utils.Notify(UIGameMsgType.UINotify_Equipment_State, gameMgr.Self.Equipment);
					data[id].EquipmentState = EquipmentState.Equipped;
					gameMgr.Self.Equipment = data[id];
					Utils.Notify(UIGameMsgType.UINotify_Equipment_State, gameMgr.Self.Equipment);
					Utils.Notify(UIGameMsgType.UINotify_Change_GunType, gameMgr.Self.ChairId);

					MonoSingleton<TalkingDataCommonApi>.Instance().ChangeEquipmentEvents(id);

					if (deleg != null) {
						deleg(data[id].EquipmentState);
					}

					if (gameMgr.IsPlaying) {
						Utils.Notify(UIGameMsgType.UINotify_Equipment_View, false);
					}
				} else {
					Debuger.Log(string.Format("the equipment {0} dose not exist!!!", id));
				}
			} else {
				// The failure code is shown as the name of the matching BuyResult value.
				Singleton<UIPopsMgr>.Instance().CreateNormalPop(((BuyResult)result.result).ToString());
				if (deleg != null && Check (id)) {
					deleg(data[id].EquipmentState);
				}
			}
		});
	}

	public void BuyEquipment(int id, UIRequestDeleg deleg = null)
	{
		JsonObject jsonObject = new JsonObject();
		jsonObject[SimpleKey.itemID] = id;
		MonoSingleton<Net>.Instance().Request(RequestPro.buyBattery,
			jsonObject, 
			(JsonObject result) => {
				buyBattery buyEquipment = new buyBattery(result);
				if (buyEquipment.result == 0) {
                    var eqs = buyEquipment.eqs;
                    // Each returned id goes through AddEquipment with state 0 as owned and
                    // anything else as equipped. deleg is passed on, so it runs once per returned
                    // id.
                    foreach (var eqId in eqs.Keys) { 
                        EquipmentState state = Convert.ToInt32(eqs[eqId]) == 0 ? EquipmentState.AlreadyHava : EquipmentState.Equipped;

                        Singleton<Equipments>.Instance().AddEquipment(Convert.ToInt32(eqId), state, deleg);
                    }
                    Singleton<UIPopsMgr>.Instance().CreateAwardPop(id, 1, null, false);

					// deleg then runs once more for the bought id itself.
					if (deleg != null) {
						deleg(data[id].EquipmentState);
					}
				} else if(buyEquipment.result == -1) {
					// Builds the pop argument from the price entries. The last entry's item name
					// is used, and the method returns with no pop if any item template is missing.
					JsonObject prices = data[id].GunTemplate.price;
					string itemName = string.Empty;
					IEnumerator<KeyValuePair<string, object>> e = prices.GetEnumerator();
					while(e.MoveNext())
					{
						ItemTemplate item = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[Utils.TryParseInt(e.Current.Key)];
						if (item == null) {
							return;
						}
						itemName = item.Name;
					}

					if (!string.IsNullOrEmpty(itemName)) {
						Singleton<UIPopsMgr>.Instance().CreateNormalPop(((BuyResult)buyEquipment.result).ToString(), itemName);
					} else {
						Singleton<UIPopsMgr>.Instance().CreateNormalPop(((BuyResult)buyEquipment.result).ToString());
					}
				} else if (buyEquipment.result == -200) {
					//不够钱就跳转到会员界面
					Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_RechargeView, FrameWork.CHARGE_TYPE.Vip);	
					//关闭装备界面
					Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Equipment_View, false);
				}
			});
	}


	#endregion
}
