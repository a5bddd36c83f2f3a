/*
 * Base class for the scene loaders. Awake creates the LOADSCENE bar and starts two coroutines.
 * LoadingResources is overridden by subclasses and must end by setting isLoadingReady.
 * UnrealLoading advances the bar each frame until that flag is set, then removes the bar and the
 * loading panel.
 */
using System.Collections;
using UnityEngine;

public class UIPreLoadScene : UIView
{    
    private Transform m_PanelLoading;
    private UILoadScene goSilder;
    protected bool isLoadingReady;
    public float startPercent = 0.5f;

    protected override void Awake()
    {
        base.Awake();
        isLoadingReady = false;
        goSilder = MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.LOADSCENE).GetComponent<UILoadScene>();
       
        m_PanelLoading = transform.Find("PanelLoading");
        m_PanelLoading.GetComponent<UIPanel>().depth = 300;
        // Depth 301 puts the bar above the loading panel at 300.
        goSilder.GetComponent<UIPanel>().depth = 301;

        StartCoroutine(LoadingResources());
        StartCoroutine(UnrealLoading());
    }

    // virtual for sub
    protected virtual IEnumerator LoadingResources()
    {
        yield return new WaitForFixedUpdate();
        isLoadingReady = true;
    }

    private IEnumerator UnrealLoading()
    {
        while (!isLoadingReady || startPercent < 1)
        {
            // Adds 0.03 per frame, capped at 0.98 until ready. From 0.5 it reaches 0.98 after 16
            // frames and waits there. On the first frame after ready, 1.01 is clamped to 1 and the
            // loop ends.
            startPercent = Mathf.Clamp(startPercent + 0.03f, 0, isLoadingReady ? 1 : 0.98f);
            goSilder.SetPress(startPercent);
            yield return null;

        }
        if (startPercent >= 1)
        {
            MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.LOADSCENE);   
            Destroy(m_PanelLoading.gameObject);
        }        
    }  

    protected void PreLoad()
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.FORGEVIEW).GetComponent<UIForgeView>().ToEquipmentFormTemID(Singleton<GameMgr>.Instance().Self.Equipment.GunTemplate.ID);
        // Destroyed right after setup, so the forge view exists only for this call. It needs
        // GameMgr.Self with an equipped gun template.
        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.FORGEVIEW);
    }
}
