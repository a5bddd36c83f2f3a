/*
 * Marks a hall entry with a tab badge, chosen in Awake by looking up this GameObject's name in the
 * MainHallTabInfoMgr table. Room entries only switch their existing room tab on or off. Other
 * entries get a fresh copy of the tab prefab, and its UIMainHallTab.InitView picks the badge to
 * show.
 */
using UnityEngine;

public class AddMainHallTab : MonoBehaviour
{
    private Transform m_tfSelf;
    public Transform m_tfTab;
    public Transform m_tfRoomTab;
    public bool IsRoom;
    // Use this for initialization
    void Awake ()
    {
        m_tfSelf = this.transform;
        string _name = m_tfSelf.name;
        // A null table, a name with no entry, or an entry of TabType.None leaves the object
        // unchanged.
        if (Singleton<MainHallTabInfoMgr>.Instance().m_MainHallTabInfo == null)
            return;
        if (Singleton<MainHallTabInfoMgr>.Instance().m_MainHallTabInfo.ContainsKey(_name) && 
            Singleton<MainHallTabInfoMgr>.Instance().m_MainHallTabInfo[_name] != TabType.None)
        {            
            if (IsRoom)
            {
                // Only HuoBao turns the room tab on; any other listed type turns it off.
                Utils.SetActive(m_tfRoomTab, Singleton<MainHallTabInfoMgr>.Instance().m_MainHallTabInfo[_name] == TabType.HuoBao);
            }
            else
            {
                Transform _tfItem = GameObject.Instantiate(m_tfTab);
                _tfItem.SetParent(m_tfSelf);
                _tfItem.localPosition = new Vector3(0, 0, 0);
                _tfItem.localScale = Vector3.one;
                _tfItem.GetComponent<UIMainHallTab>().InitView(Singleton<MainHallTabInfoMgr>.Instance().m_MainHallTabInfo[_name]);
            }
        }
    }

}
