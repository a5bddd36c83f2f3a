/*
 * Pops that show a mask share one background through the static Count. Enabling one creates the
 * background and counts up, and disabling counts down and destroys the background at zero. Every
 * pop also registers its OnBackEvent with BackEventMgr.
 */
using UnityEngine;

public class UIPopView : MonoBehaviour
{
    public static int Count = 0;

    protected bool m_bShowMask = true; 

    protected virtual void OnEnable() 
    {
        if (m_bShowMask)
        {
            Count++;
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPOPBACKGROUND);
        }
        MonoSingleton<BackEventMgr>.Instance().PushStack(this.transform, OnBackEvent);
    }

    protected virtual void OnDisable() 
    {
        if (m_bShowMask)
        {
            if (--Count <= 0)
            {
                Count =  0;
                MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIPOPBACKGROUND);
            }
        }
    }

    protected virtual void OnBackEvent(object obj)
    {
        Utils.SetActive(transform, false); 
    }

    
}
