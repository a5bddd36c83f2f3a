/*
 * Lets the player copy text from a mail body. Info sets the label text and sizes a click box over
 * it. Clicking the box opens one of two copy popups, and the popup buttons copy through
 * SDKManager. A chat handle written between braces gets its own copy button. Square-bracket
 * segments are removed from the copied text but not from the shown text.
 */
using UnityEngine;

public class UIEmailCopy : MonoBehaviour
{
    [SerializeField]
    private Transform button;
    [SerializeField]
    private Transform onCopy1;
    [SerializeField]
    private Transform onCopy2;
    [SerializeField]
    private Transform copywx1;
    [SerializeField]
    private Transform copydata1;
    [SerializeField]
    private Transform copydata2;

    /// <summary>
    /// Text between the first '{' and the next '}' of the last Info input, or empty when there is
    /// none. It chooses which popup opens.
    /// </summary>
    private string wx = string.Empty;
    private string newData = string.Empty;

    private void Awake()
    {
        // A click while a popup is open closes it. Otherwise onCopy1 opens when no braced handle
        // was found, and onCopy2 opens when one was.
        button.OnClick(delegate
        {
            if (onCopy1.gameObject.activeSelf || onCopy2.gameObject.activeSelf)
            {
                OnColseCopy();
            }
            else if (wx == string.Empty || wx == string.Empty)
            {
                onCopy1.SetActive(true);
            }
            else
            {
                onCopy2.SetActive(true);
            }
        });
        copywx1.OnClick(OnClickWx);
        copydata1.OnClick(OnClickData);
        copydata2.OnClick(OnClickData);
    }

    private void Update()
    {
        // Any left-button release closes the popups unless the hovered object is named
        // "GameObject".
        if (Input.GetMouseButtonUp(0) && UICamera.hoveredObject.name != "GameObject")
        {
            OnColseCopy();
        }
    }

    private void OnDisable()
    {
        OnColseCopy();
    }

    /// <summary>
    /// "Add {abc} now" gives wx "abc" and shows "Add abc now". The label text is set before
    /// GetCopyData strips newData, so only the copied text loses bracketed segments. The collider
    /// center at (w/2, -h/2) makes the box reach right and down from the button; a 400×120 label
    /// gives center (200, -60).
    /// </summary>
    public void Info(string data, UILabel m_labContent)
    {
        OnColseCopy();
        wx = GetWeChat(data);
        if (wx == string.Empty || wx == string.Empty)
        {
            newData = data;
        }
        else
        {
            newData = GetShowData(data);
        }
        m_labContent.text = newData;
        GetCopyData(ref newData);
        button.GetComponent<BoxCollider>().size = new Vector3(m_labContent.width, m_labContent.height, 1f);
        button.GetComponent<BoxCollider>().center = new Vector3((float)m_labContent.width / 2f, (float)m_labContent.height / -2f, 1f);
    }

    /// <summary>
    /// Each pass removes the first '[' through the next ']'. "[ff0000]Hi[-]" becomes "Hi[-]" and
    /// then "Hi". The loop stops when no '[' is left or the first ']' comes before it.
    /// </summary>
    private void GetCopyData(ref string data)
    {
        while (data.IndexOf('[') >= 0 && data.IndexOf('[') < data.IndexOf(']'))
        {
            int num = data.IndexOf('[', 0);
            int num2 = data.IndexOf(']', num) + 1;
            data = data.Remove(num, num2 - num);
        }
    }

    private string GetWeChat(string data)
    {
        // Without a '{', IndexOf gives -1, so startIndex becomes 0; that case and a missing '}'
        // both return an empty string.
        int startIndex = data.IndexOf('{', 0) + 1;
        int num = data.IndexOf('}', startIndex);
        if (startIndex == 0 || num == -1)
        {
            return string.Empty;
        }
        return data.Substring(startIndex, num - startIndex);
    }

    private string GetShowData(string data)
    {
        int num = data.IndexOf('{', 0);
        int num2 = data.IndexOf('}', num);
        // After the '{' is removed, every later character moves left by one, so the '}' index is
        // lowered to match.
        num2 -= 1;
        return data.Remove(num, 1).Remove(num2, 1);
    }

    private void OnClickWx(object obj)
    {
        MonoSingleton<SDKManager>.Instance().CopyTextMsg(wx);
        Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_COPY_TRUE");
        OnColseCopy();
    }

    private void OnClickData(object obj)
    {
        MonoSingleton<SDKManager>.Instance().CopyTextMsg(newData);
        Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_COPY_TRUE");
        OnColseCopy();
    }

    private void OnColseCopy()
    {
        onCopy1.SetActive(false);
        onCopy2.SetActive(false);
    }
}
