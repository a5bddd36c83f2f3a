/*
 * Plays an interactive-item effect between two seats in three stages. First an appear effect
 * spawns at from; three seconds later it is replaced by a move effect that iTween carries along
 * from, a seat-pair midpoint and to; then a go effect spawns at the destination with the
 * template's sound and is destroyed seven seconds later. The template's effect value indexes all
 * three prefab arrays. Each stage's object waits in its own queue, and the next stage dequeues and
 * destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrameWork;

public class UIInteractiveAnmation : MonoBehaviour
{
    [SerializeField]
    TweenPosition m_tp;

    [SerializeField]
    GameObject[] m_goEffects;

    [SerializeField]
    GameObject[] m_appearEffects;

    [SerializeField]
    GameObject[] m_MoveEffects;

    /// <summary>
    /// Init keeps the destination here because iTween's completion call passes PlayEffect only the
    /// param list.
    /// </summary>
    Vector3 endPosition;

    /// <summary>
    /// GetSpecialPos fills these from the seat ids: the From pair adjusts the appear effect and the
    /// To pair adjusts the go effect.
    /// </summary>
    Vector3 m_v3FromWhitePos;
    Vector3 m_v3FromXianhuaFx;

    Vector3 m_v3ToWhitePos;
    Vector3 m_v3ToXianhuaFx;

    /// <summary>
    /// Objects are dequeued in creation order, so overlapping plays destroy their stage objects
    /// first-in first-out.
    /// </summary>
    Queue<GameObject> m_queAppear = new Queue<GameObject>();
    Queue<GameObject> m_queMove = new Queue<GameObject>();
    Queue<GameObject> m_queGo = new Queue<GameObject>();

    //中间过渡关键点
    readonly Vector3 m_v3SpeciaPos1 = new Vector3(0, 4.5f, 0);
    /// <summary>
    /// Midpoints of the move path, chosen by GetMoveSpecialPos; for example, a move from seat 0 to
    /// seat 1 passes through (0, 4.5, 0).
    /// </summary>
    readonly Vector3 m_v3SpeciaPos2 = new Vector3(1, 5, 0);
    readonly Vector3 m_v3SpeciaPos3 = new Vector3(0, 5.5f, 0);
    readonly Vector3 m_v3SpeciaPos4 = new Vector3(-1, 5, 0);
    readonly Vector3 m_v3SpeciaPosa = new Vector3(-0.5f, 5.3f, 0);
    readonly Vector3 m_v3SpeciaPosb = new Vector3(0.5f, 5.3f, 0);

    public void Init(int templateId, Vector3 from, Vector3 to, int fromID, int toID, float delay = 10, float time = 2)
    {
        int currentTemplateId = templateId;
        // This index goes into m_appearEffects, m_MoveEffects and m_goEffects, so each array needs
        // an entry at that position.
        int effect = TemplateMgr<InteractiveItemTemplateMgr, InteractiveItemTemplate>.Dic[templateId].effect;
        GetSpecialPos(fromID, toID);
        //出现

        GameObject m_objAppear = GameObject.Instantiate(m_appearEffects[effect]);


        //出现位置调整
        if (currentTemplateId == 100)
        {
            // Template 100 sets both the white and flower positions; template 101 sets only the
            // white position; other templates keep their prefab layout.
            XianHuaEffect m_interactiveEffect = m_objAppear.GetComponent<XianHuaEffect>();
            m_interactiveEffect.SetWhitePos(m_v3FromWhitePos);
            m_interactiveEffect.SetXianHuafx(m_v3FromXianhuaFx);
        }
        else if (currentTemplateId == 101)
        {
            InteractiveEffect m_interactiveEffect = m_objAppear.GetComponent<InteractiveEffect>();
            m_interactiveEffect.SetWhitePos(m_v3FromWhitePos);
        }

        m_objAppear.transform.position = from;
        // Turning the object off and on again runs its OnDisable and OnEnable.
        m_objAppear.SetActive(false);
        m_objAppear.SetActive(true);
        m_queAppear.Enqueue(m_objAppear);

        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_INTERACTION_APPEAR);
        endPosition = to;
        // Move is given a 3-second wait before the appear effect is swapped out.
        StartCoroutine(Move(currentTemplateId, fromID, toID, 3, effect, from, to));
    }

    /// <summary>
    /// 移动
    /// </summary>
    /// <returns></returns>
    IEnumerator Move(int currentTemplateId, int fromID, int toID, float delay, int index, Vector3 from, Vector3 to)
    {
        yield return new WaitForSeconds(delay);
        // The appear effect is destroyed before the move effect is created in its place.
        GameObject.Destroy(m_queAppear.Dequeue());

        GameObject m_objMove = GameObject.Instantiate(m_MoveEffects[index]);

        m_objMove.transform.position = from;
        m_objMove.SetActive(false);
        m_objMove.SetActive(true);
        m_queMove.Enqueue(m_objMove);

        // A three-point path gives iTween a curve through the seat-pair midpoint instead of a
        // straight line.
        var path = new List<Vector3>();
        path.Add(from);
        path.Add(GetMoveSpecialPos(fromID, toID));
        path.Add(to);
        var param = new List<int>();
        param.Add(index);
        param.Add(currentTemplateId);

        // After the 3-second tween, iTween sends AnimationEnd to this gameObject with param as its
        // argument.
        iTween.MoveTo(m_objMove, iTween.Hash(
            "path", path.ToArray(),
            "time", 3f,
            "easetype", iTween.EaseType.easeInOutCubic,

            "oncomplete", "AnimationEnd",
            "oncompletetarget", this.gameObject,
            "oncompleteparams", param
        ));
    }

    /// <summary>
    /// The method name must match the "oncomplete" string passed to iTween.
    /// </summary>
    void AnimationEnd(List<int> param)
    {
        StartCoroutine(PlayEffect(0, param));
    }

    IEnumerator PlayEffect(float delay, List<int> param)
    {
        yield return new WaitForSeconds(delay);

        // Unpacks the effect index and template id in the order Move added them.
        int index = param[0];
        int currentTemplateId = param[1];

        GameObject.Destroy(m_queMove.Dequeue());

        GameObject m_objGo = GameObject.Instantiate(m_goEffects[index]);

        // Only template 100 repositions its go effect; the appear stage also adjusted template
        // 101.
        if (currentTemplateId == 100)
        {
            XianHuaEffect m_interactiveEffect = m_objGo.GetComponent<XianHuaEffect>();
            m_interactiveEffect.SetWhitePos(m_v3ToWhitePos);
            m_interactiveEffect.SetXianHuafx(m_v3ToXianhuaFx);
        }

        m_objGo.transform.position = endPosition;
        m_objGo.SetActive(false);
        m_objGo.SetActive(true);
        m_queGo.Enqueue(m_objGo);

        MusicMngr.Instance().PlayUISound((EN_MUSIC_TYPE)TemplateMgr<InteractiveItemTemplateMgr, InteractiveItemTemplate>.Dic[currentTemplateId].sound);
        // The go effect stays for 7 seconds before it is dequeued and destroyed.
        yield return new WaitForSeconds(7);
        GameObject.Destroy(m_queGo.Dequeue());
    }

    private void GetSpecialPos(int fromID, int toID)
    {
        // Seats 0 and 3 share one set of offsets and every other id uses the other set; for
        // example, fromID 1 gives a white position of (-118.4, 4.2, 0).
        if (fromID == 0 || fromID == 3)
        {
            m_v3FromWhitePos = new Vector3(83, -10.6f, 0);
            m_v3FromXianhuaFx = new Vector3(143, 15, 0);
        }
        else
        {
            m_v3FromWhitePos = new Vector3(-118.4f, 4.2f, 0);
            m_v3FromXianhuaFx = new Vector3(-144.8f, 15, 0);
        }
        if (toID == 0 || toID == 3)
        {
            m_v3ToWhitePos = new Vector3(4, 21.6f, 0);
            m_v3ToXianhuaFx = new Vector3(7, 0, 0);
        }
        else
        {
            m_v3ToWhitePos = new Vector3(-13.4f, 4.2f, 0);
            m_v3ToXianhuaFx = new Vector3(-42, 15, 0);
        }
    }

    /// <summary>
    /// The lookup depends on direction: 0→3 returns m_v3SpeciaPos4 but 3→0 returns m_v3SpeciaPos2.
    /// </summary>
    private Vector3 GetMoveSpecialPos(int fromID, int toID)
    {
        if (fromID == 0)
        {
            if (toID == 1)
                return m_v3SpeciaPos1;
            else if (toID == 2)
                return m_v3SpeciaPosa;
            else if (toID == 3)
                return m_v3SpeciaPos4;
        }

        if (fromID == 1)
        {
            if (toID == 0)
                return m_v3SpeciaPos1;
            else if (toID == 2)
                return m_v3SpeciaPos2;
            else if (toID == 3)
                return m_v3SpeciaPosb;
        }

        if (fromID == 2)
        {
            if (toID == 0)
                return m_v3SpeciaPosa;
            else if (toID == 1)
                return m_v3SpeciaPos4;
            else if (toID == 3)
                return m_v3SpeciaPos1;
        }

        if (fromID == 3)
        {
            if (toID == 0)
                return m_v3SpeciaPos2;
            else if (toID == 1)
                return m_v3SpeciaPosb;
            else if (toID == 2)
                return m_v3SpeciaPos1;
        }
        // Equal seats and ids outside 0–3 fall through to Vector3.one.
        return Vector3.one;
    }
}
