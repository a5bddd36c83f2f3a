/*
 * Draws temporary lines from this object to every live fish of a given type. SetExplosionLine
 * scans FishPoolMngr's id-to-fish map, clones the m_line prefab for each match and sets its two
 * LineRenderer points. Each clone is destroyed after 2 s, and a coroutine clears the tracking list
 * after the same delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrameWork;

/// <summary>
/// 狼炮爆炸连线表现
/// </summary>
public class LLCExplosionLine : MonoBehaviour
{
    /// <summary>
    /// 连线起始点
    /// </summary>
    public Transform m_line;
    /// <summary>
    /// 连接目标
    /// </summary>
    public FishType m_type;

    private LineRenderer m_lineRenderer;
    Dictionary<int, GameObject> m_fishDictonary = new Dictionary<int, GameObject>();
    List<GameObject> m_sameFish = new List<GameObject>();
    List<GameObject> m_lineObjList = new List<GameObject>();

    public void SetExplosionLine(FishType fType)
    {
        m_sameFish.Clear();
        m_lineObjList.Clear();
        // Takes the manager's dictionary itself; every entry is expected to carry a NormalFish
        // component.
        m_fishDictonary = FishPoolMngr.Instance().Fish_ID_Dictionary;
        foreach (int id in m_fishDictonary.Keys)
        {
            GameObject fish = m_fishDictonary[id];
            FishType type = fish.GetComponent<NormalFish>().FishType;

            if (type == fType)
            {
                m_sameFish.Add(fish);
                Transform sonTransform = Instantiate(m_line);
                LineRenderer lineRd = sonTransform.GetComponent<LineRenderer>();
                // Endpoints are set once, so the lines do not follow fish that move during the 2
                // s.
                lineRd.SetPosition(0, this.transform.position);
                lineRd.SetPosition(1, fish.transform.position);
                DestroyObject(sonTransform.gameObject, 2f);
                m_lineObjList.Add(sonTransform.gameObject);
            }
        }
        if (m_lineObjList != null)
        {
            StartCoroutine(SetLineDelay());
        }
    }

    IEnumerator SetLineDelay()
    {
        yield return new WaitForSeconds(2f);
        m_lineObjList.Clear();
    }
}
