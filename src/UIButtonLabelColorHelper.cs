/*
 * Styles a button's label from the sprite on its parent. The parent sprite's name picks a text
 * color and a font size from two static tables. When isGray is set, the label gets Define.Dark and
 * the sprite is tinted Define.Gray instead, though the size still applies.
 */
using System.Collections.Generic;
using FrameWork;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UIButtonLabelColorHelper : MonoBehaviour
{
    [Header("灰色按钮")]
    public bool isGray = false;

    /// <summary>
    /// Keyed by the parent sprite's name. Names not listed leave the label's color and size as set
    /// in the editor.
    /// </summary>
    private static Dictionary<string, Color> buttonDic = new Dictionary<string, Color>() {
        { "btn_blue",FrameWork.Define.BtnBlue },
        { "btn_yellow",FrameWork.Define.Brown},
        { "btn_green",FrameWork.Define.Green },
    };

    private static Dictionary<string, int> buttonSize = new Dictionary<string, int>() {
        { "btn_blue",35 },
        { "btn_yellow",35},
        { "btn_green",35 },
    };

    void Awake()
    {
        UILabel comp = GetComponent<UILabel>();
        if (transform.parent.GetComponent<UISprite>())
        {
            string spriteName = transform.parent.GetComponent<UISprite>().spriteName;

            if (isGray)
            {
                comp.color = Define.Dark;
                transform.parent.GetComponent<UISprite>().color = Define.Gray;
            }
            else if (buttonDic.ContainsKey(spriteName))
            {
                comp.color = buttonDic[spriteName];
            }

            if (buttonSize.ContainsKey(spriteName))
            {
                comp.fontSize = buttonSize[spriteName];
            }

        }
    }
}
