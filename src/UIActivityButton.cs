/*
 * Runs the activity entry button. Its visibility comes from the VersionSwitch and ServerSwitch
 * flags. A click either opens the activity view at once when ActiveMgr is in web mode, or first
 * fetches the activity list and opens the view only when the list is non-empty. In non-web mode
 * the button also listens for refresh messages and shows its "new" marker when any listed activity
 * is flagged New.
 */
using UnityEngine;
using System.Collections.Generic;
using FrameWork;

//活动按钮脚本，有活动入口
public class UIActivityButton : MonoBehaviour
{
    /// <summary>
    /// The "new" marker toggled by RefreshNew.
    /// </summary>
    [SerializeField]
    private Transform m_tfNew;

    void Awake()
    {
        gameObject.SetActive(Singleton<VersionSwitch>.Instance().OpenActive);
        Utils.OnClick(transform, OpenActive, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // The new-marker subscription and first check exist only outside web mode.
        if (!Singleton<ActiveMgr>.Instance().OpenWebActive)
        {
            Utils.Register(UIGameMsgType.UINotify_Refresh_ActiveNew, this, RefreshNew);
            RefreshNew();
        }
        // This final assignment decides visibility: the button is shown only when activities are
        // switched on and green mode is off.
        gameObject.SetActive(Singleton<VersionSwitch>.Instance().OpenActive && !Singleton<ServerSwitch>.Instance().OpenGreenMode);
    }
    void OpenActive(Object obj)
    {
        if (Singleton<ActiveMgr>.Instance().OpenWebActive)
        {
            Utils.Notify(UIGameMsgType.UINotify_OPen_Avtivity_View);
            return;
        }

        Singleton<ActiveMgr>.Instance().GetActiveList((List<ActiveInfo> go) => {
            // A null list does nothing. An empty list shows a notice popup instead of opening the
            // view.
            if (go != null)
            {
                if (go.Count < 1)
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("暂无活动开启");
                    return;
                }
                Utils.Notify(UIGameMsgType.UINotify_OPen_Avtivity_View);
            }
           
        });
    }

    void RefreshNew(object obj = null)
    {
        // The marker is hidden before the request, so it stays hidden unless the returned list
        // holds at least one New activity.
        Utils.SetActive(m_tfNew, false);
        Singleton<ActiveMgr>.Instance().GetActiveList((List<ActiveInfo> go) => {
            if (go != null)
            {
                foreach (ActiveInfo act in go)
                {
                    if (act.New == true)
                    {
                        Utils.SetActive(m_tfNew, true);
                        break;
                    }
                }
            }
               
        });
    }
}
