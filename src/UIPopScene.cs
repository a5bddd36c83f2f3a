/*
 * Loading screen for the pop game scene. Before its first wait, LoadingResources shows the game
 * manager, creates the recharge view and starts the pop game music. It then instantiates the
 * fish-net pool prefab, creates PAOMADENG, destroys the recharge view, marks loading ready and
 * reports success to PopGameMgr.
 */
using FrameWork;
using System.Collections;
using UnityEngine;

public class UIPopScene : UIPreLoadScene
{
    protected override IEnumerator LoadingResources()
    {
        MonoSingleton<UIMgr>.Instance().ShowGameManager();
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.RECHARGEVIEW);
        MusicMngr.Instance().PlayBGM(EN_MUSIC_TYPE.MUSIC_BG_POPGAME, true);
        yield return new WaitForFixedUpdate();

        // The clone gets the fixed name FihsNetPoolMngr instead of Unity's default name with the
        // (Clone) suffix.
        Object.Instantiate(MonoSingleton<UIMgr>.Instance().GetPrefab(EN_UI_TYPE.FISHNETPOOLMNGR)).name = "FihsNetPoolMngr";
        yield return new WaitForFixedUpdate();

        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.PAOMADENG);
        yield return new WaitForFixedUpdate();

        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.RECHARGEVIEW);
        isLoadingReady = true;
       
        Singleton<PopGame.PopGameMgr>.Instance().EnterPopWorldSuccess();
    }
    protected override void Awake()
    {
        // Runs after base.Awake has started LoadingResources, so the steps before its first yield
        // have already happened.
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
