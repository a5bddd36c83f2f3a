/*
 * Makes its object a clickable shortcut that is set up in the inspector. A UI type name opens that
 * UI, and a message name sends that message with a parameter parsed once in Awake. Both can be
 * wired on the same object.
 */
using UnityEngine;

public class UIOpenHelper : MonoBehaviour
{
    [Header("Input UI Name")]
    public string UIName;
    [Header("Input UI GameMsgType")]
    public string UIGameMsgType;
    public UIOpenParamsType parmasType;
    public string parmas;

    void Awake()
    {
        Onload();

        if (!string.IsNullOrEmpty(UIName))
        {
            Utils.OnClick(transform, g =>
            {
                // The name is parsed ignoring case on each click, and a name not in EN_UI_TYPE
                // throws here.
                MonoSingleton<UIMgr>.Instance().CreateUI((EN_UI_TYPE)System.Enum.Parse(typeof(EN_UI_TYPE), UIName, true));
            });
        }

        if (!string.IsNullOrEmpty(UIGameMsgType))
        {
            object value = null;
            // Any parameter type not matched below leaves value null.
            switch (parmasType)
            {
                case UIOpenParamsType.BOOL:
                    value = System.Convert.ToBoolean(parmas);
                    break;
                case UIOpenParamsType.FLOAT:
                    value = Utils.TryParseFloat(parmas);
                    break;
                case UIOpenParamsType.INT:
                    value = Utils.TryParseInt(parmas);
                    break;
            }

            Utils.OnClick(transform, g =>
            {
                Utils.Notify(Utils.ParseEnum<FrameWork.UIGameMsgType>(UIGameMsgType, FrameWork.UIGameMsgType.UINotify_UnDefined), value);
            });
        }
    }


    protected virtual void Onload()
    {

    }

}
