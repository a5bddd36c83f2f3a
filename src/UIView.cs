/*
 * Base view whose Awake, on first use while Define.UIRootScale is 0, fits the design size to the
 * screen aspect ratio, then sets an active UIRoot's manual height to Define.SCREEN_HEIGHT.
 */
using FrameWork;
using UnityEngine;

public class UIView : MonoBehaviour
{
    protected virtual void Awake()
    {
        if (Define.UIRootScale == 0)
        {
            float fScreenRate = (float)Screen.width / (float)Screen.height;
            float fDefineRate = Define.SCREEN_WIDTH/ Define.SCREEN_HEIGHT;
            // A screen narrower than the design keeps the design width and grows the height; a
            // wider screen keeps the height, grows the width and uses scale 1.
            if (fDefineRate > fScreenRate)
            {
                Define.SCREEN_HEIGHT = Define.SCREEN_WIDTH / fScreenRate;
                Define.UIRootScale = fScreenRate;
            }
            else
            {
                Define.SCREEN_WIDTH = Define.SCREEN_HEIGHT * fScreenRate;
                Define.UIRootScale = 1f;
            }
        }

        UIRoot root = FindObjectOfType<UIRoot>();
        if (root != null && root.gameObject.activeSelf)
        {
            root.manualHeight = (int)Define.SCREEN_HEIGHT;
        }
    }
}
