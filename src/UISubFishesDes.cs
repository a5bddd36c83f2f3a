/*
 * Builds the fish list: Start creates one prefab instance per wiki template under the grid, names
 * it, and calls UpdateItem with the fish type and 0.9. It then repositions the grid once.
 */
using UnityEngine;
using SimpleJson; using FrameWork;

public class UISubFishesDes : MonoBehaviour
{
    UIGrid m_grid;
    public Transform m_fishItemPrefab;
    void Awake()
    {
        m_grid = transform.GetComponentInChildren<UIGrid>();

    }

    void Start()
    {
        var normalFishForWikiList = TemplateMgr<NormalFishForWikiTemplateMgr, NormalFishForWikiTemplate>.Dic.GetTotalDic;
        for (int i = 0; i < normalFishForWikiList.Count; i++)
        {
            var fishGo = GameObject.Instantiate(m_fishItemPrefab, Vector3.zero, Quaternion.identity);
            fishGo.parent = m_grid.transform;
            fishGo.localScale = Vector2.one;
            fishGo.name = normalFishForWikiList[i].ToString();
            fishGo.GetComponent<UIFishItem>().UpdateItem(normalFishForWikiList[i].type, 0.9f);

        }
        // Laid out once, after every child has been added.
        m_grid.Reposition();
    }
}
