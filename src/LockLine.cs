/*
 * Shows the lock-on line from a cannon to a locked fish in a normal or an energy variant. Awake
 * finds the child lines and the shelter by name. OnEnable restores the normal look, sets sorting
 * orders and despawns any end effect left from earlier use. SetLockLine, called with both
 * endpoints, switches which child lines are visible and creates or swaps the end effect through
 * EffectMngr when the variant changes. It then places all three lines and the end effect.
 * OnDisable returns the end effect to the LiLianChangEffect pool.
 */
using UnityEngine;
using FrameWork;

/// <summary>
/// 锁定链接表现
/// </summary>
public class LockLine : MonoBehaviour {
    /// <summary>
    /// 3根点亮线
    /// </summary>
    private Transform m_item1;
    /// <summary>
    /// 2根点亮线
    /// </summary>
    private Transform m_item2;
    /// <summary>
    /// 配合e技能的3根点亮线
    /// </summary>
    private Transform m_item3;
    /// <summary>
    /// Effect at the line's end; it stays null until SetLockLine creates one.
    /// </summary>
    private Transform m_lineEndEffect;


    private Transform m_fishReference;
    /// <summary>
    /// Moved to the start point on every SetLockLine call.
    /// </summary>
    private Transform m_shelter;
    /// <summary>
    /// Variant from the previous SetLockLine call, compared to decide whether the end effect must
    /// be swapped.
    /// </summary>
    private bool m_isEnergyState = false;

    private void Awake()
    {
        m_item1 = transform.Find("Item_1");
        m_item2 = transform.Find("Item_2");
        m_item3 = transform.Find("Item_3");
        m_shelter = transform.Find("shelter");
    }
    private void OnEnable()
    {
        m_item1.gameObject.SetActive(true);
        m_item2.gameObject.SetActive(true);
        m_item3.gameObject.SetActive(false);
        // Item_2 and Item_3 draw above Item_1 (20000 against 19000), and the end effect's
        // particles go higher still at 21000.
        m_item1.GetComponent<LineRenderer>().sortingOrder = 19000;
        m_item2.GetComponent<LineRenderer>().sortingOrder = 20000;
        m_item3.GetComponent<LineRenderer>().sortingOrder = 20000;
        m_item1.GetComponent<LineRenderer>().sortingLayerID = 0;
        m_item2.GetComponent<LineRenderer>().sortingLayerID = 0;
        m_item3.GetComponent<LineRenderer>().sortingLayerID = 0;
        if (m_lineEndEffect != null)
        {
            // The effect is despawned only if still active, since OnDisable may already have
            // despawned it; the reference is dropped either way.
            if (m_lineEndEffect.gameObject.activeInHierarchy)
            {
                PoolManager.Pools["LiLianChangEffect"].Despawn(m_lineEndEffect);
            }
            m_lineEndEffect = null;

        }
        m_fishReference = null;
    }
    private void OnDisable()
    {
        if (m_lineEndEffect != null)
        {
            PoolManager.Pools["LiLianChangEffect"].Despawn(m_lineEndEffect);
        }
    }
    void Start()
    {

    }

    void Update()
    {

    }
    public void SetLockLine(Vector3 startPos, Vector3 endPos, bool isEnergyState)
    {
        m_shelter.position = startPos;

        if (isEnergyState)
        {
            m_item1.gameObject.SetActive(true);
            m_item2.gameObject.SetActive(false);
            m_item3.gameObject.SetActive(true);
            // The first call creates the energy end effect; switching from normal to energy
            // despawns the old effect and creates a new one; staying in energy keeps the effect
            // and only moves it.
            if (m_lineEndEffect == null)
            {
                m_lineEndEffect = EffectMngr.Instance().PropsEffect(PropType.Lock_Fish, EN_PREFAB_TYPE.LILIANCHANG_SUODINGONLINEEND_ENERGY);
                m_lineEndEffect.position = endPos;
            }
            else if (!m_isEnergyState)
            {
                PoolManager.Pools["LiLianChangEffect"].Despawn(m_lineEndEffect);
                m_lineEndEffect = null;
                m_lineEndEffect = EffectMngr.Instance().PropsEffect(PropType.Lock_Fish, EN_PREFAB_TYPE.LILIANCHANG_SUODINGONLINEEND_ENERGY);
                m_lineEndEffect.position = endPos;
            }
            SetLineStartEndPos(startPos, endPos);
            m_isEnergyState = isEnergyState;
        }
        else
        {
            m_item1.gameObject.SetActive(true);
            m_item2.gameObject.SetActive(true);
            m_item3.gameObject.SetActive(false);
            if (m_lineEndEffect == null)
            {
                m_lineEndEffect = EffectMngr.Instance().PropsEffect(PropType.Lock_Fish, EN_PREFAB_TYPE.LILIANCHANG_SUODINGONLINEEND_NORMAL);
                m_lineEndEffect.position = endPos;
            }
            else if (m_isEnergyState)
            {
                // On a switch from energy to normal, the old effect is deactivated rather than
                // despawned before its reference is replaced.
                m_lineEndEffect.gameObject.SetActive(false);
                m_lineEndEffect = null;
                m_lineEndEffect = EffectMngr.Instance().PropsEffect(PropType.Lock_Fish, EN_PREFAB_TYPE.LILIANCHANG_SUODINGONLINEEND_NORMAL);
                m_lineEndEffect.position = endPos;
            }
            SetLineStartEndPos(startPos, endPos);
            m_isEnergyState = isEnergyState;
        }
    }
    private void SetLineStartEndPos(Vector3 startPos, Vector3 endPos)
    {
        Vector3 dir = new Vector3(startPos.x - endPos.x, startPos.y - endPos.y, 0.0f);
        dir = Vector3.Normalize(dir);
        // The start's z is forced to 0, while endPos keeps its own z.
        Vector3 newStartPos = new Vector3(startPos.x, startPos.y, 0.0f);
        m_item1.GetComponent<LineRenderer>().SetPosition(0, newStartPos);
        m_item1.GetComponent<LineRenderer>().SetPosition(1, endPos);

        m_item2.GetComponent<LineRenderer>().SetPosition(0, newStartPos);
        m_item2.GetComponent<LineRenderer>().SetPosition(1, endPos);

        m_item3.GetComponent<LineRenderer>().SetPosition(0, newStartPos);
        m_item3.GetComponent<LineRenderer>().SetPosition(1, endPos);

        m_lineEndEffect.position = endPos;

        //当读取Item文件中的粒子时候，需要使用到粒子的方法，这样读取到的就是item中的粒子系统，而不是当前粒子系统
        for (int i = 0; i < m_lineEndEffect.childCount; i++)
        {
            m_lineEndEffect.GetChild(i).GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 21000;
            m_lineEndEffect.GetChild(i).GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerID = 0;
        }
    }
}
