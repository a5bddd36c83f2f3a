/*
 * A bomb fish built from two child sprites, "Fish" and "Base", which are layered, tinted and reset
 * together. Its Awake only looks up those children and subscribes to the swim-out message. Its
 * overrides work on m_childFish and m_childBase directly. Death stops the fish, plays the death
 * clip, raises both sprites' sorting order and runs the inherited coin/destroy coroutine. When
 * called as a bomb, it also gathers every living pooled fish of a given type and hands them to the
 * same-type bomb effect.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using FrameWork;

/// <summary>
/// 试炼炸弹鱼
/// </summary>
public class SimilarBombFish : NormalFish
{
    private Transform m_transform;

    private Transform m_childFish;

    private Transform m_childBase;
   
    // Use this for initialization
    void Awake()
    {
        m_transform = this.transform;
        m_childFish = m_transform.Find("Fish");
        m_childBase = m_transform.Find("Base");
        Listener();
    }

    protected override void _doSwinAnim()
    {
        // Plays "swim" and re-enables the collider on the "Fish" child, which OnDie disables.
        m_childFish.GetComponent<tk2dSpriteAnimator>().Play("swim");
        m_childFish.GetComponent<BoxCollider>().enabled = true;
        IsFishDead = false;
    }

    protected override void _doDieAnim(int _money)
    {
        // A normal death passes isbomb false, so only the animation and coin path runs.
        OnDie(FishType, _money, false);
    }

    /// <summary>
    /// 炸弹鱼死亡
    /// </summary>
    public void OnDie(FishType type, int money, bool isbomb)
    {
        // Stops movement and disables the collider, so no further hits register during the death
        // animation.
        transform.GetComponent<hoMove>().Stop();
        m_childFish.GetComponent<BoxCollider>().enabled = false;
        m_childFish.GetComponent<tk2dSpriteAnimator>().Play("death");

        if (m_childBase && m_childBase.GetComponent<tk2dSprite>())
        {
            // Orders 1200 for the base and 1202 for the fish keep the dying fish above ordinary
            // layers, with the fish over its base.
            m_childBase.GetComponent<tk2dSprite>().SortingOrder = 1200;
        }
        if (m_childFish.GetComponent<tk2dSprite>())
        {
            m_childFish.GetComponent<Renderer>().sortingOrder = 1202;
        }
        // Shows the coin effect after 0.2 s and returns the fish to the pool 2 s later.
        StartCoroutine(this.CountSecond(0.2f, money, 2f));

        if (!isbomb)
        {
            return;
        }
        //获得相同类型鱼
        Dictionary<int, GameObject> mdic = FishPoolMngr.Instance().Fish_ID_Dictionary;
        List<Transform> list = new List<Transform>();             //装载锁定的鱼
        // Collects every pooled fish of the given type whose dead flag is still false, which can
        // include this fish.
        foreach (int intkey in mdic.Keys)
        {
            NormalFish Nfish = mdic[intkey].GetComponent<NormalFish>();
            if (Nfish.FishType == type)
            {
                if (Nfish.IsFishDead == false)
                {
                    list.Add(Nfish.transform);
                }
            }
        }
        if (GameMgr.Instance().RoomId != 1100)
        {
            EffectMngr.Instance().TongLeiXing_ZhaDan(this.transform, 1.5f, list);
        } 
        // The bomb sound plays only when more than one fish was collected.
        if (list.Count > 1)
        {
            MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_024_SAMEFISHBOMB, false);
        }
    }

    /// <summary>
    /// 设置鱼的渲染层次
    /// </summary>
    /// <param name="orderInLayer"></param>
    protected override void _setFishLayer(int orderInLayer = 0)
    {
        // The base takes the computed order and the fish sits two above it. Depth 2 with order 1
        // gives 618 for the base and 620 for the fish.
        int order = 640 - FishConfig.FishDepth * 10 - orderInLayer * 2;
        if (m_childBase && m_childBase.GetComponent<tk2dSprite>())
        {
            m_childBase.GetComponent<tk2dSprite>().SortingOrder = order;
        }
        order = order + 1 + 1;
        if (m_childFish.GetComponent<tk2dSprite>())
        {
            m_childFish.GetComponent<tk2dSprite>().SortingOrder = order;
        }
    }

    protected override void _onHit()
    {
        if (GameMgr.Instance().RoomId != 1100)
        {
            // Outside room 1100, each hit starts its own 1-second red tint on both child sprites.
            StartCoroutine("OnHitDelay", 1.0f);
        }
    }

    IEnumerator OnHitDelay(float time)
    {
        if (m_childFish.GetComponent<tk2dSprite>())
        {
            m_childFish.GetComponent<tk2dSprite>().color = m_red;
        }

        if (m_childBase && m_childBase.GetComponent<tk2dSprite>())
        {
            m_childBase.GetComponent<tk2dSprite>().color = m_red;
        }
        yield return new WaitForSeconds(time);
        if (m_childFish.GetComponent<tk2dSprite>())
        {
            m_childFish.GetComponent<tk2dSprite>().color = m_white;
        }

        if (m_childBase && m_childBase.GetComponent<tk2dSprite>())
        {
            m_childBase.GetComponent<tk2dSprite>().color = m_white;
        }
    }

    void OnEnable()
    {
        // Resets both tints to white, so a fish reused mid-flash starts untinted.
        if (m_childFish.GetComponent<tk2dSprite>())
        {
            m_childFish.GetComponent<tk2dSprite>().color = m_white;
        }
        if (m_childBase && m_childBase.GetComponent<tk2dSprite>())
        {
            m_childBase.GetComponent<tk2dSprite>().color = m_white;
        }
    }
}
