/*
 * Shows a localized tip on the attached label, picking a new random one every four seconds while
 * the object is enabled; OnEnable starts the loop and OnDisable stops it.
 */
using UnityEngine;
using FrameWork;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 描    述：控制主界面上随机出现的提示信息
/// </summary>
[RequireComponent(typeof(UILabel))]
public class UIRandomTip : MonoBehaviour
{
    private UILabel label;

    void Awake()
    {
        label = GetComponent<UILabel>();
    }

    void OnEnable()
    {
        StartCoroutine(ShowRandomTips());
    }

    IEnumerator ShowRandomTips()
    {
        while (true)
        {
            label.text = Localization.Get("GUIDE_TIP_RANDOM_" + Random.Range(1, 11));//提示信息的id从1到10
            yield return new WaitForSeconds(4);
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }
}
