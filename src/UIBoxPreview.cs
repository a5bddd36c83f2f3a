/*
 * Pops up a frame listing a box's rewards, read from the recomAward JSON loaded in Awake. initView
 * positions the frame, creates one label per award key under Bg and resizes the background to fit.
 * OnEnable animates the frame in and schedules it to shrink and hide after three seconds, and
 * OnDisable destroys the created labels.
 */
using SimpleJson;
using UnityEngine;

/// <summary>
///  宝箱预览界面
/// </summary>
[AddComponentMenu("PlayerInfo/UIBoxPreview")]
public class UIBoxPreview : MonoBehaviour
{
    Transform m_transform;

    Transform m_frame;
    Transform m_bg;
    Transform m_cancel;

    public Transform m_boxPreviewItemPrefab;
    JsonObject m_boxJson;


    void Awake()
    {
        m_transform = transform;

        m_frame = m_transform.Find("arrow");
        m_cancel = m_transform.Find("Cancel");
        m_bg = m_transform.Find("arrow/Bg");

        m_boxJson = Singleton<FrameWork.JsonMgr>.Instance().Get("recomAward");

        UIEventListener.Get(m_cancel.gameObject).onClick = OnCancel;
    }

    void OnEnable()
    {
        m_frame.localScale = new Vector3(0, 0, 1);
        iTween.ScaleTo(m_frame.gameObject, iTween.Hash("scale", Vector3.one * 1f, "time", 0.1f));
        // After a 3-second delay the frame shrinks to 0.01 and iTween calls SwithOutEnd by message
        // on this object. That deactivates the view and so triggers OnDisable.
        iTween.ScaleTo(m_frame.gameObject, iTween.Hash("scale", Vector3.one * 0.01f, "time", 0.01f, "delay", 3.0f, "oncomplete", "SwithOutEnd", "oncompletetarget", m_transform.gameObject));
    }

    void OnDisable()
    {
        for (int i = 0; i < m_bg.childCount; ++i)
        {
            // Destroy is deferred to the end of the frame, so childCount stays fixed while this
            // loop runs and every child is reached.
            Object.DestroyObject(m_bg.GetChild(i).gameObject);
        }
    }

    private void OnCancel(GameObject button)
    {
        m_transform.gameObject.SetActive(false);
    }

    private void SwithOutEnd()
    {
        m_transform.gameObject.SetActive(false);
    }

    public void initView(Vector3 pos,int boxIndex)
    {
        // Box entries are keyed by the index written as a string. Awake must have run first so
        // that m_boxJson is loaded.
        JsonObject boxinfo = m_boxJson[""+boxIndex] as JsonObject;
        JsonObject awards = boxinfo["award"] as JsonObject;

        m_frame.localPosition = pos;
        float posY = -36;

        float maxTextWidth = 0;
        foreach (var key in awards.Keys)
        {
            Transform button = (Transform)GameObject.Instantiate(m_boxPreviewItemPrefab, Vector3.zero, Quaternion.identity);
            button.parent = m_bg;
            button.localScale = Vector3.one;
            button.GetComponent<UILabel>().oldText = getItemName(key, awards);
            button.localPosition = new Vector3(0, posY, 0);
            posY -= button.GetComponent<UILabel>().localSize.y + 20;

            if (maxTextWidth < button.GetComponent<UILabel>().localSize.x)
            {
                maxTextWidth = button.GetComponent<UILabel>().localSize.x;
            }
        }

        if (maxTextWidth > 128)
        {
            m_bg.GetComponent<UISprite>().width = 180 + (int)(maxTextWidth - 128);
        }
        else
        {
            m_bg.GetComponent<UISprite>().width = 180;
        }

        // Labels stack downward from y=-36, each taking its height plus 20. Two labels 30 high
        // leave posY at -136, giving a height of 216. The width grows past 180 by however far the
        // widest label exceeds 128, so a widest label of 150 gives 202.
        m_bg.GetComponent<UISprite>().height = -(int)posY + 80;
    }

   


    string getItemName(string key,JsonObject data)
    {
        ItemTemplate template = FrameWork.TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[System.Convert.ToInt32(key)];
        if (template == null)
        {
            return null;
        }
        string name = Utils.GetLabelById(template.TemplateId) + "0x0" + System.Convert.ToInt32(data[key]) + "     ";
        return name;
    }

}
