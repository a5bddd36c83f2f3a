/*
 * Sets the fishing-ground background image from the bgConfig entry for a scene id. Both the found
 * or created instance and the last id shown are kept across calls. GetSingleton returns the
 * scene's ChangeScene, or creates one if there is none.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// 渔场背景（RollBgChangeScene 预制件）：按 bgConfig 的场景 id 换背景图，非断线重连时播放换场音效。
/// </summary>
public class ChangeScene : MonoBehaviour
{
    private static ChangeScene m_instance;

    // 背景物体（子节点 Bg，没有时为自身）
    public GameObject bg;
    private int m_curSceneId = -1;

    public static ChangeScene GetSingleton()
    {
        if (m_instance == null)
        {
            m_instance = FindObjectOfType<ChangeScene>();
            if (m_instance == null)
            {
                m_instance = new GameObject("RollBgChangeScene").AddComponent<ChangeScene>();
            }
        }
        return m_instance;
    }

    void Awake()
    {
        // The instance that wakes up becomes the singleton, replacing any earlier one.
        m_instance = this;
        if (bg == null)
        {
            Transform child = transform.Find("Bg");
            // If there is no "Bg" child, the background image is set on this object's own
            // renderer.
            bg = child != null ? child.gameObject : gameObject;
        }
    }

    public void ChangeCurrentScene(int sceneId, bool isReconnect)
    {
        if (!TemplateMgr<BGTemplateMgr, BGTemplate>.Dic.CheckID(sceneId))
        {
            // An unknown id is logged and ignored, and the current background and id stay as they
            // are.
            Debuger.LogError("bgConfig 中没有背景 " + sceneId);
            return;
        }
        BGTemplate template = TemplateMgr<BGTemplateMgr, BGTemplate>.Dic[sceneId];
        bg.GetComponent<Renderer>().SetIcon(template.Path, template.NetPath);
        // m_curSceneId starts at -1, so the first valid change plays the sound unless it is a
        // reconnect. Showing the same id again plays no sound.
        if (!isReconnect && m_curSceneId != sceneId)
        {
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_009_CHANGESCENE);
        }
        // The id is recorded on reconnects too, so a later change to that same id is silent.
        m_curSceneId = sceneId;
    }
}
