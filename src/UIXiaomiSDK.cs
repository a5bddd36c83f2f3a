/*
 * Hides its object when VersionSwitch reports a Xiaomi build.
 */
using UnityEngine;

public class UIXiaoMiEnable : MonoBehaviour
{
    void Awake ()
    {
        var enable = Singleton<VersionSwitch>.Instance().IsXiaoMi;
        gameObject.SetActive(!enable);
	}
}
