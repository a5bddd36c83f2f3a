/*
 * Opens the pearl draw result view and tells it whether the manager's stored draw result was a
 * win.
 */
using UnityEngine;

public class PearlOysterOpenAnimator : MonoBehaviour
{
    public void OnAnimationOpenEnd()
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPEARLLUCKDRAWRESULT).GetComponent<UIPearlLuckDrawResult>().InitView(PearlLuckDrawMgr.Instance().DrawResult == LuckDrawResult.Win);
    }
}
