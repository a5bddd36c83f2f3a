/*
 * Reads which chair a skill hit and the skill ID, logging an error if reading throws.
 */
using System;

public class ON_Skill
{
	public int ChairId;

	public int SkillId;

	public ON_Skill(SimpleJson.JsonObject js)
	{
		Debuger.Log("ON_Skill:<color=purple>" + js.ToString() + "</color>");
		try
		{
			ChairId = Convert.ToInt32(js["AttackedChairID"]);
			// Offset by 2000: skillID 2003 gives SkillId 3.
			SkillId = Convert.ToInt32(js["skillID"]) - 2000;
		}
		catch (Exception)
		{
			Debuger.LogError("@Error Get ON_Skill Error");
		}
	}
}
