/*
 * Reveals the arrow child once. Init hides it and clears the flag, and the next Update shows it
 * again while the skip UI is not shown.
 */
using FrameWork;
using UnityEngine;

public class UIShowPlayerPosition : MonoBehaviour {
    private bool isShow = false;
    private Transform mArrow;
    public AnimationCurve animationCurve;
    private float mTime = 0;
	
	void Awake () {
        mArrow = transform.Find("empty");
	}

    public void Init(Vector3 vec)
    {
        mArrow.gameObject.SetActive(false);
        isShow = false;
    }
	
	void Update () {
        // While the skip UI is open, the reveal waits and is retried every frame.
        if (isShow || MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.UISKIP)) return;
        isShow = true;
        mTime = 0;
        mArrow.gameObject.SetActive(true);

	}
}
