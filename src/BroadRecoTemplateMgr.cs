/*
 * Manager whose constructor calls Load with quanfubobao for BroadRecoTemplate entries.
 */
using SimpleJson;
using UnityEngine;

public class BroadRecoTemplateMgr:FrameWork.TemplateMgr<BroadRecoTemplateMgr,BroadRecoTemplate>
{
   public BroadRecoTemplateMgr()
   {
        Load("quanfubobao");
   }
}
