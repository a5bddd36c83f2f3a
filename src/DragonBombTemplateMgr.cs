/*
 * Manager whose constructor calls Load with dragonBomb for DragonBombTemplate entries.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public class DragonBombTemplateMgr:TemplateMgr<DragonBombTemplateMgr,DragonBombTemplate>
{
    public DragonBombTemplateMgr() 
    { 
        Load("dragonBomb");
    }
}
