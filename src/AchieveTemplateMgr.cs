/*
 * Manager whose constructor calls Load with the Achieve table for AchieveTemplate entries.
 */
using SimpleJson;
using UnityEngine;

public class AchieveTemplateMgr : FrameWork.TemplateMgr<AchieveTemplateMgr, AchieveTemplate>
{
    public AchieveTemplateMgr()
    {
        Load("Achieve");
    }
}
