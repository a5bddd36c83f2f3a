/*
 * Fills one reward row: it formats the rank label, then puts a pooled icon into the grid for each
 * item in the reward JSON.
 */
using SimpleJson;
using UnityEngine;
using static Utils;

public class UIAwardRoomItemDescItem : MonoBehaviour
{
    public Transform uiItemIcon;
    [SerializeField]
    private UIGrid realPar;
    [SerializeField]
    private UILabel rankLabel;
    private SimplePool<UIItemIcon> m_listPool;
    void Awake()
    {
        m_listPool = new SimplePool<UIItemIcon>(uiItemIcon);
    }
    public void getItemName(string str, JsonObject data)
    {
        rankLabel.text = string.Format(Localization.Get("TEXT_LABEL_RANK"), str);
        // Rows can be filled again, so the icons from the previous call are removed first.
        m_listPool.DestoryAll();
        foreach (string key in data.Keys)
        {
            if (key == "robotAmount") continue;
            // The key is parsed as the item template id and the value as the count, with -1 when
            // it is missing. Only items whose IsExist is true get an icon.
            Item item = new Item(Utils.TryParseInt(key),data.GetInt(key, -1));
            if (item.IsExist)
            {
                m_listPool.Create(item.ItemTemplateId.ToString(), realPar.transform, Vector3.zero).Set(item, true);
            }
        }
        realPar.Reposition();
    }
}
