/*
 * Loading screen for the major game scene. LoadingResources shows the game manager, creates the
 * recharge view and PAOMADENG, and destroys the recharge view again. It then marks loading ready
 * and enters the major world. Awake applies the same loading texture and logo choice as the other
 * loaders.
 */
using FrameWork;
using System.Collections;
using UnityEngine;

public class UIMajorScene : UIPreLoadScene
{
    protected override IEnumerator LoadingResources()
    {        
        MonoSingleton<UIMgr>.Instance().ShowGameManager();
        yield return new WaitForFixedUpdate();
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.RECHARGEVIEW);
        yield return new WaitForFixedUpdate();
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.PAOMADENG);
        yield return new WaitForEndOfFrame();
        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.RECHARGEVIEW);

        isLoadingReady = true;
        // Called after isLoadingReady is set, so the base loading bar can start finishing while
        // the world is entered.
        MajorGameMgr.Instance().EnterMajorWorld();
    }

    protected override void Awake()
    {
        base.Awake();
        UITexture component = base.transform.Find("PanelLoading/Texture").GetComponent<UITexture>();
        component.mainTexture = Resources.Load<Texture2D>(MonoSingleton<UIMgr>.Instance().GetHpLoadTex());
        Transform trans = base.transform.Find("PanelLoading/Logo");
        Transform transform2 = base.transform.Find("PanelLoading/LogoLeft");
        if ((Define.HpName == 1))
        {
            Utils.SetActive<Transform>(trans, false);
            Utils.SetActive<Transform>(transform2, true);

        }
        else
        {
            Utils.SetActive<Transform>(trans, true);
            Utils.SetActive<Transform>(transform2, false);
        }
    }
}
