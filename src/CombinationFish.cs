/*
 * Runs a fish built from several parts. Awake sorts the direct children by name into m_fishs
 * (those named Fish) and m_bases (everything except Collider). Swimming plays swim and enables the
 * colliders on the fish parts. Death plays a sound and a random voice line, then OnDie stops
 * movement, plays death on the fish parts, lifts all parts above normal fish and starts the
 * inherited CountSecond. _setFishLayer stacks the bases below the fish, hits tint every part, and
 * OnEnable resets each material's _Max and each color for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrameWork;

public class CombinationFish : NormalFish
{
    private Transform m_transform;
    /// <summary>
    /// Both lists are untyped ArrayLists, and every read casts the items back to Transform.
    /// </summary>
    private ArrayList m_fishs = new ArrayList();
    private ArrayList m_bases = new ArrayList();

    void Awake()
    {
        m_transform = transform;
        int count = m_transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform t = m_transform.GetChild(i);
            if (t.name == "Fish")
            {
                m_fishs.Add(t);
            }
            else
            {
                // Collider children stay out of both lists, so they are never tinted, layered or
                // reset.
                if (t.name == "Collider")
                    continue;
                m_bases.Add(t);
            }
        }

        Listener();
    }

    protected override void _doSwinAnim()
    {
        foreach (Transform t in m_fishs)
        {
            t.GetComponent<tk2dSpriteAnimator>().Play("swim");
            t.GetComponent<BoxCollider>().enabled = true;
        }
        this.IsFishDead = false;
    }

    protected override void _doDieAnim(int _money)
    {
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_019_COMBINATIONFISH, false);
        MusicMngr.Instance().PlayRandomWordsByFish(this.FishType);
        this.OnDie(_money);
    }

    public void OnDie(int money)
    {
        transform.GetComponent<hoMove>().Stop();
        foreach (Transform t in m_bases)
        {
            if (t.GetComponent<tk2dSprite>())
            {
                t.GetComponent<tk2dSprite>().SortingOrder = 1200;
            }
        }
        // Fish parts at 1202 stay above the bases at 1200 while the death animation plays.
        foreach (Transform t in m_fishs)
        {
            t.GetComponent<BoxCollider>().enabled = false;
            t.GetComponent<tk2dSpriteAnimator>().Play("death");
            if (t.GetComponent<tk2dSprite>())
            {
                t.GetComponent<tk2dSprite>().SortingOrder = 1202;
            }
        }

        StartCoroutine(CountSecond(0.2f, money,2.0f));
    }

    protected override void _setFishLayer(int orderInLayer = 0)
    {
        // Each base with a sprite takes the next order, and its first child shares that order. The
        // fish parts then sit two above the last slot. Example: depth 3, orderInLayer 5 and three
        // sprite bases give 600, 601 and 602; order reaches 603, and the fish get 605.
        int order = 640 - (FishConfig.FishDepth * 10) - orderInLayer * 2;

        foreach (Transform t in m_bases)
        {
            if (t.GetComponent<tk2dSprite>())
            {
                t.GetComponent<tk2dSprite>().SortingOrder = order;
                if (t.childCount > 0)
                {
                    Transform child = t.GetChild(0);
                    if (child.GetComponent<tk2dSprite>())
                    {
                        child.GetComponent<tk2dSprite>().SortingOrder = order;
                    }
                }
                order++;
            }
        }

        order++;
        order++;

        // All fish parts share one order.
        foreach (Transform t in m_fishs)
        {
            if (t.GetComponent<tk2dSprite>())
            {
                t.GetComponent<tk2dSprite>().SortingOrder = order;
            }
        }
    }

    protected override void _onHit()
    {
        if (Singleton<GameMgr>.Instance().RoomId == 1100)        //新手场设置不能显示抖动效果
        {
            return;
        }
        // Restarting by name means repeated hits extend the one-second tint from the latest hit.
        StopCoroutine("OnHitDelay");
        StartCoroutine("OnHitDelay", 1.0f);
    }

    IEnumerator OnHitDelay(float time)
    {
        // Fish parts and bases are tinted together and restored together after the wait.
        for (int i = 0; i < m_fishs.Count; i++)
        {
            Transform child = (Transform)(m_fishs[i]);
            if (child.GetComponent<tk2dSprite>())
            {
                child.GetComponent<tk2dSprite>().color = m_red;
            }
        }

        for (int i = 0; i < m_bases.Count; i++)
        {
            Transform child = (Transform)(m_bases[i]);
            if (child.GetComponent<tk2dSprite>())
            {
                child.GetComponent<tk2dSprite>().color = m_red;
            }
        }

        yield return new WaitForSeconds(time);

        for (int i = 0; i < m_fishs.Count; i++)
        {
            Transform child = (Transform)(m_fishs[i]);
            if (child.GetComponent<tk2dSprite>())
            {
                child.GetComponent<tk2dSprite>().color = m_white;
            }
        }

        for (int i = 0; i < m_bases.Count; i++)
        {
            Transform child = (Transform)(m_bases[i]);
            if (child.GetComponent<tk2dSprite>())
            {
                child.GetComponent<tk2dSprite>().color = m_white;
            }
        }
    }

    /// <summary>
    /// Every child in both lists must have a Renderer; otherwise GetComponent returns null and
    /// .material throws. _Max is reset to 0 on each part's own material instance.
    /// </summary>
    private void OnEnable()
    {
        this.IsFishDead = false;
        for (int i = 0; i < m_fishs.Count; i++)
        {
            Transform child = (Transform)(m_fishs[i]);
            Material mat = child.GetComponent<Renderer>().material;
            mat.SetFloat("_Max", 0.0f);
            if (child.GetComponent<tk2dSprite>())
            {
                child.GetComponent<tk2dSprite>().color = m_white;
            }
        }

        for (int i = 0; i < m_bases.Count; i++)
        {
            Transform child = (Transform)(m_bases[i]);
            Material mat = child.GetComponent<Renderer>().material;
            mat.SetFloat("_Max", 0.0f);
            if (child.GetComponent<tk2dSprite>())
            {
                child.GetComponent<tk2dSprite>().color = m_white;
            }
        }
     }
}
