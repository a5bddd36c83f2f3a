/*
 * Manager whose constructor calls Load with battleTableV2 for BattleTableTemplate entries.
 */
using SimpleJson;
using UnityEngine;

public class BattleTableTemplateMgr : FrameWork.TemplateMgr<BattleTableTemplateMgr, BattleTableTemplate>
{
    public BattleTableTemplateMgr()
    {
        Load("battleTableV2");
    }
}
