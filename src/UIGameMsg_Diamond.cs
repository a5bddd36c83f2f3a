/*
 * Keeps a label showing the player's diamond count, refreshed on enable and on the diamond-change
 * message. While inactive it skips updates, and OnEnable catches up.
 */
using FrameWork;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UIGameMsg_Diamond : MonoBehaviour
{
    private UILabel uilabel;

    void Awake()
    {
        uilabel = GetComponent<UILabel>();
        Utils.Register(UIGameMsgType.UINotify_Change_Diamond, this, Refresh);
    }

    void OnEnable()
    {
        Refresh();
    }

    void Refresh(object o = null)
    {
        if (!gameObject.activeInHierarchy) return;
        uilabel.text = Utils.FormartGoldNum(Singleton<GameMgr>.Instance().Self.Diamond);
    }
}
