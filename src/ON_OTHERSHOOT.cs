/*
 * Fills a struct describing another player's shot: chair, gun angle, type and value, balances,
 * bomb counts, click position and lock flags, with defaults passed for missing keys.
 */
using System;

public struct ON_OTHERSHOOT
{
	public int ChairId;

    public float Angle;

	public int EquipmentId;

	public int Id;

	public int rate;

	public ulong money;

	public int rageSkillId;

    public int token;

	public ulong nuclear;

    public float drainGold;

	public bool isLockState;

	public int bombNum;

    public int NuBombNum;

	public SimpleJson.JsonObject clickPos;

	public bool robotLockItem;

	public ON_OTHERSHOOT(SimpleJson.JsonObject js)
	{
		ChairId = Utils.GetInt(js, "chairID", -1);
        Angle = Utils.GetFloat(js, "gunAngleValue", 0f);
        EquipmentId = Utils.GetInt(js, "gunTypeValue", -1);
		// gunID is read by direct indexing and Convert.ToSByte, which throws for values outside
		// -128..127. There is no try/catch here, so such failures reach the caller.
		Id = Convert.ToSByte(js["gunID"]);
		rate = Utils.GetInt(js, "gunValue", -1);
		money = Utils.GetULong(js, "gold", 0uL);
		rageSkillId = Utils.GetInt(js, "rageSkillId", -1);
        token = Utils.GetInt(js, "token", -1);
        nuclear = Utils.GetULong(js, "nuclear", 0uL);
        drainGold = Utils.GetFloat(js, "drainGold", 0f);
        bombNum = Utils.GetInt(js, "fullScreenBomb", -1);
        NuBombNum = Utils.GetInt(js, "nuclearBomb", -1);
		clickPos = Utils.GetJson(js, "clickPos");
		isLockState = Utils.GetBool(js, "isLockState", false);
		robotLockItem = Utils.GetBool(js, "robotLockItem", false);
	}
}
