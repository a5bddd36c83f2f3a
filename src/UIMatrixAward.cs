/*
 * Shows item rewards as pooled icons on a grid. Each icon flies off to an end position and then
 * hides itself. Awake must run first: it binds the serialized fields, creates the pool and sets a
 * custom sort keyed on "templateId_index" names. Each Init method clears the pool, spawns icons
 * and repositions the grid. It then starts a 5-second check that sends the whole view back to its
 * pool, or hides it, once no icon is left active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Utils;

public class UIMatrixAward : MonoBehaviour
{
    [NguiBufFieldAttribute(0)]
    UIGrid m_grid;

    [NguiBufFieldAttribute(1)]
    Transform m_tfMatrixAwardItem;

    [NguiBufFieldAttribute(2)]
    Transform m_tfGo;

    [SerializeField]
    UIGrid m_gridHorizontal;

    Utils.SimplePool<UIMatrixAwardItem> m_matrixAwardPool;
    // Use this for initialization
    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_matrixAwardPool = new Utils.SimplePool<UIMatrixAwardItem>(m_tfMatrixAwardItem);

        m_grid.sorting = UIGrid.Sorting.Custom;
        m_grid.onCustomSort = SortMatrixAward;
    }

    /// <summary>
    /// Names have the form "id_index". A higher id comes first, and within one id a lower index
    /// comes first; for example "5_1" sorts before "3_0", and "3_0" before "3_2". A name without
    /// both parts fails to parse and throws.
    /// </summary>
    int SortMatrixAward(Transform a, Transform b)
    {
        string[] array1 = a.name.Split('_');
        string[] array2 = b.name.Split('_');
        if (int.Parse(array1[0]) == int.Parse(array2[0]))
        {
            return int.Parse(array1[1]).CompareTo(int.Parse(array2[1]));
        }
        else
        {
            return -int.Parse(array1[0]).CompareTo(int.Parse(array2[0]));
        }
    }

    /// <summary>
    /// Gives the five reward types ranks 1 to 5 in the order of the tally buckets, and rank 6 for
    /// any other id.
    /// </summary>
    int CheckLevel(int itemId)
    {
        switch (itemId)
        {
            case (int)EN_ITEM_TEMPLATE_ID.Item_P_Frenzy://狂暴
                return 1;
            case (int)EN_ITEM_TEMPLATE_ID.Item_P_SuperFrenzy://超级狂暴
                return 2;
            case (int)EN_ITEM_TEMPLATE_ID.Item_P_SuperLottery://超级彩券
                return 3;
            case (int)EN_ITEM_TEMPLATE_ID.Item_P_ProMatrix://专属矩阵弹头
                return 4;
            case (int)EN_ITEM_TEMPLATE_ID.Item_Coin://金币
                return 5;
            default:
                return 6;
        }
    }

    IEnumerator CheckNum(Transform parent)
    {
        yield return new WaitForSeconds(5f);
        // True if any child is still active, not only when all are.
        bool allChildActive = false;
        foreach (Transform t in parent)
        {
            if (t.gameObject.activeInHierarchy)
            {
                allChildActive = true;
                break;
            }
        }

        if (allChildActive)
        {
            // Checks again five seconds later until every icon has hidden itself.
            StartCoroutine(CheckNum(parent));
        }
        else
        {
            // The view goes back to the "LiLianChangEffect" pool when that pool exists; otherwise
            // it is only deactivated.
            if (PoolManager.Pools.ContainsKey("LiLianChangEffect"))
            {
                PoolManager.Pools["LiLianChangEffect"].Despawn(this.transform);
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    public void InitViewBomb(List<Item> itemList, Vector3 endPos, float delayTime = 2.8f)
    {
        if (m_matrixAwardPool == null)
        { return; }

        m_matrixAwardPool.DestoryAll();

        // Five buckets in the order Frenzy, SuperFrenzy, SuperLottery, ProMatrix, Coin. Items of
        // any other id are not counted and not shown.
        int[] itemTypeReal = new int[5];
        int[] itemTypeShow = new int[5];
        foreach (var item in itemList)
        {
            switch (item.ItemTemplateId)
            {
                case (int)EN_ITEM_TEMPLATE_ID.Item_P_Frenzy://狂暴
                    itemTypeReal[0] += item.Num;
                    break;
                case (int)EN_ITEM_TEMPLATE_ID.Item_P_SuperFrenzy://超级狂暴
                    itemTypeReal[1] += item.Num;
                    break;
                case (int)EN_ITEM_TEMPLATE_ID.Item_P_SuperLottery://超级彩券
                    itemTypeReal[2] += item.Num;
                    break;
                case (int)EN_ITEM_TEMPLATE_ID.Item_P_ProMatrix://专属矩阵弹头
                    itemTypeReal[3] += item.Num;
                    break;
                case (int)EN_ITEM_TEMPLATE_ID.Item_Coin://金币
                    itemTypeReal[4] += item.Num;
                    break;
            }
        }

        int itemSum = 0;
        Utils.ForEach(itemTypeReal.Length, (i) =>
        {
            itemTypeShow[i] = itemTypeReal[i];
            itemSum += itemTypeReal[i];
        });
        // At most 25 icons are shown. The excess is removed starting from the last bucket, and
        // each non-empty bucket keeps at least one icon. For example, shown counts [20,3,0,2,2]
        // total 27, excess 2. Coin drops to 1 (excess 1), then ProMatrix drops to 1, which gives
        // 25.
        if (itemSum > 25)
        {
            int ItemRedundantNum = itemSum - 25;
            for (int i = itemTypeShow.Length - 1; i >= 0; i--)
            {
                if (ItemRedundantNum <= 0)
                { break; }
                if (itemTypeShow[i] <= 0)
                { continue; }
                if (itemTypeShow[i] - 1 - ItemRedundantNum >= 0)
                {
                    itemTypeShow[i] -= ItemRedundantNum;
                    ItemRedundantNum = 0;
                }
                else
                {
                    ItemRedundantNum -= (itemTypeShow[i] - 1);
                    itemTypeShow[i] = itemTypeShow[i] == 0 ? 0 : 1;
                }
            }
        }

        int itemShowSum = 0;
        Utils.ForEach(itemTypeShow.Length, (i) => { itemShowSum += itemTypeShow[i]; });
        Utils.ForEach(itemTypeShow.Length, (i) =>
        {
            if (itemTypeShow[i] > 0)
            {
                int curId = 0;
                switch (i)
                {
                    case 0:
                        curId = (int)EN_ITEM_TEMPLATE_ID.Item_P_Frenzy;
                        break;
                    case 1:
                        curId = (int)EN_ITEM_TEMPLATE_ID.Item_P_SuperFrenzy;
                        break;
                    case 2:
                        curId = (int)EN_ITEM_TEMPLATE_ID.Item_P_SuperLottery;
                        break;
                    case 3:
                        curId = (int)EN_ITEM_TEMPLATE_ID.Item_P_ProMatrix;
                        break;
                    case 4:
                        curId = (int)EN_ITEM_TEMPLATE_ID.Item_Coin;
                        break;
                }
                Utils.ForEach(itemTypeShow[i], (k) =>
                {
                    if (!FrameWork.TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(curId))
                    {
                        return;
                    }
                    UIMatrixAwardItem awardItem = m_matrixAwardPool.Create(curId + "_" + k, m_grid.transform, Vector3.zero, curId + "_" + k);
                    // Only the middle icon of each type (k = count / 2) shows a label, and the
                    // label uses the real total rather than the trimmed count.
                    awardItem.InitView(new Item(curId, 0), k == itemTypeShow[i] / 2, itemTypeReal[i],endPos,delayTime);
                });
            }
        });
        // Columns are ceil(√n) when n > 2, otherwise 1, and the grid is shifted to match. For
        // example, n = 10 gives 4 columns and position (−150, 150); n = 2 gives 1 column and (−50,
        // 0).
        m_grid.maxPerLine = (itemShowSum > 2 ? (int)System.Math.Ceiling(System.Math.Sqrt(itemShowSum)) : 1);
        m_grid.transform.localPosition = new Vector3(-50f * ((float)System.Math.Ceiling(System.Math.Sqrt(itemShowSum)) - 1), 50 * (itemShowSum > 2 ? (int)System.Math.Ceiling(System.Math.Sqrt(itemShowSum)) : 1) - 50, 0);
        m_grid.Reposition();
        // Hides the m_tfGo object before the icons animate.
        Utils.SetActive(m_tfGo, false);
        StartCoroutine(CheckNum(m_grid.transform));
    }

    public void InitViewSingleItem(Item item, Vector3 endPos, float delayTime = 2.8f)
    {
        m_matrixAwardPool.DestoryAll();
        int itemTypeReal = item.Num;
        
        // A single item shows at most 25 icons, and each one carries the real count.
        int itemTypeShow = item.Num > 25 ? 25 : item.Num;

        int itemShowSum = itemTypeShow;

        Utils.ForEach(itemTypeShow, (i) =>
        {
            {
                if (!FrameWork.TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(item.ItemTemplateId))
                {
                    return;
                }
                UIMatrixAwardItem awardItem = m_matrixAwardPool.Create(item.ItemTemplateId + "_" + i, m_grid.transform, Vector3.zero, item.ItemTemplateId + "_" + i);
                // The middle icon shows the label with the full count.
                awardItem.InitView(new Item(item.ItemTemplateId, itemTypeReal), i == itemTypeShow / 2, itemTypeReal, endPos , delayTime);
            }
        });

        m_grid.maxPerLine = (itemShowSum > 2 ? (int)System.Math.Ceiling(System.Math.Sqrt(itemShowSum)) : 1);
        m_grid.transform.localPosition = new Vector3(-50f * ((float)System.Math.Ceiling(System.Math.Sqrt(itemShowSum)) - 1), 50 * (itemShowSum > 2 ? (int)System.Math.Ceiling(System.Math.Sqrt(itemShowSum)) : 1) - 50, 0);
        m_grid.Reposition();
        Utils.SetActive(m_tfGo, false);
        StartCoroutine(CheckNum(m_grid.transform));
    }

    public void InitListItems(List<Item> items,float scale,Vector3 pos, Vector3 endPos, float delayTime,bool isUpDown)
    {
        m_matrixAwardPool.DestoryAll();
        m_gridHorizontal.transform.localPosition = pos;
        for (int i = 0; i < items.Count; i++)
        {
            // An id missing from the template table ends the whole method here. Later items, the
            // grid reposition and the cleanup check are then skipped.
            if (!FrameWork.TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic.CheckID(items[i].ItemTemplateId))
            {
                return;
            }
            UIMatrixAwardItem awardItem = m_matrixAwardPool.Create(items[i].ItemTemplateId + "_" + i, m_gridHorizontal.transform, Vector3.zero, items[i].ItemTemplateId + "_" + i);
            awardItem.transform.localScale =  Vector2.one* scale;
            awardItem.transform.localPosition = Vector3.zero;
            // Every icon in a list shows its own label, and isUpDown picks its flight path.
            awardItem.InitView(new Item(items[i].ItemTemplateId, items[i].Num),true, items[i].Num, endPos , delayTime, isUpDown);
        }

        m_gridHorizontal.Reposition();
        Utils.SetActive(m_tfGo, false);
        StartCoroutine(CheckNum(m_gridHorizontal.transform));
    }
}
