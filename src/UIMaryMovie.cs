/*
 * Waits MIDDLETIME seconds, calls OnMiddle if one is set, waits ENDTIME more and then asks UIMgr
 * to destroy this UI, so OnMiddle fires about one second after Play.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 进入小玛丽的过场动画：播到一半切换场景，播完关闭
/// </summary>
public class UIMaryMovie : MonoBehaviour
{
    const float MIDDLETIME = 1f;
    const float ENDTIME = 1f;

    /// <summary>
    /// 动画播到一半
    /// </summary>
    public Action OnMiddle;

    public void Play()
    {
        StartCoroutine(IPlay());
    }

    IEnumerator IPlay()
    {
        yield return new WaitForSeconds(MIDDLETIME);
        if (OnMiddle != null)
        {
            OnMiddle();
        }
        yield return new WaitForSeconds(ENDTIME);
        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIMARYMOVIE);
    }
}
