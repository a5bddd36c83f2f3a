/*
 * Every four seconds while enabled, shows a random localized tip in the label on the same object.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
/// <summary>
/// 随机Tips
/// </summary>
public class UIRandomTips : MonoBehaviour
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
            // The integer Random.Range excludes its maximum, so idx runs from 0 to 20, one of 21
            // tip keys.
            int idx = Random.Range(0, 21);
            string str = "GUIDE_TIP_RANDOM_" + idx;
            label.text = Localization.Get(str);
            yield return new WaitForSeconds(4f);
        }
    }

    void OnDisable()
    {
        // Stops the loop when disabled; OnEnable starts a new one.
        StopAllCoroutines();
    }
}
