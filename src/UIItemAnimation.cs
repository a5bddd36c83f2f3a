/*
 * Plays a reward effect: item icons are laid out in a grid and popped in column by column. They
 * then bounce and fly to a target point, where each one spawns an energy effect. Init positions
 * the item group and starts PlayAnimation, which builds the icons from a pool and starts a
 * BigSmall and an UpDown coroutine per icon. The whole object deactivates once the last column's
 * icons land.
 */
using FrameWork;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIItemAnimation : MonoBehaviour
{
    [SerializeField]
    UIGrid m_gd;
    [SerializeField]
    Transform m_goItemBox;
    [SerializeField]
    Transform m_trItemPrefab;
    Utils.SimplePool<UIMatrixAwardItem> mPool_Item;

    private Coroutine m_corAnimation;

    [SerializeField]
    private ParticleSystem m_trShuaXinParticle;

    [SerializeField]
    private Transform m_trItems;
    [SerializeField]
    private Vector3[] Pos;
    private Vector3 paoTaiPos;

    void Start()
    {
        mPool_Item = new Utils.SimplePool<UIMatrixAwardItem>(m_trItemPrefab);
    }

    public void Init(int typeid,int chairId, List<Item> items, Vector3 endPos)
    {
        // Stops any earlier run, including the scale and bounce coroutines it started, so they
        // don't keep moving icons while the pool is rebuilt.
        StopAllCoroutines();
        // Pos needs an entry for each value from 0 to 3; any other value keeps the last position.
        if(typeid>=0 && typeid<=3)
        {
            m_trItems.localPosition = Pos[typeid];
        }
        else
        {
            Debug.LogError("wrong chairId");
        }
        m_corAnimation = StartCoroutine(PlayAnimation(items, 0.7f,endPos));
    }

    public IEnumerator PlayAnimation(List<Item> items, float size,Vector3 playerPos)
    {
        paoTaiPos = playerPos;
        yield return new WaitForSeconds(0.3f);
        // Waits 1.1 seconds in all before any icon is built.
        yield return new WaitForSeconds(0.8f);

        mPool_Item.Clear();

        int index = 0;
        bool isJump = false;
        for (int i = 0; i < items.Count; i++)
        {
            // Builds one icon per unit of each item's Num, with only the first of each item
            // flagged. The total is capped at 28: at the 28th icon both loops stop.
            for (int j = 0; j < items[i].Num; j++)
            {
                var item = mPool_Item.Create(index++, m_gd.transform);
                item.InitView(items[i], j == 0, items[i].Num, playerPos, 2.8f, true);
                item.transform.localScale = Vector2.one * size;

                Utils.SetActive(item, false);

                if (index >= 28)
                {
                    isJump = true;
                    break;
                }
            }
            if (isJump)
                break;
        }

        m_gd.repositionNow = true;

        var dic = mPool_Item.Dic;
        List<List<Transform>> columns = new List<List<Transform>>();

        m_trShuaXinParticle.Play();
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_FRESHNUCLEARBOMB);
        int columnNum = 7;
        // Icons are dealt into 7 columns by index mod 7, and a column is shown every 0.1 seconds.
        // With 10 icons, column 0 gets icons 0 and 7, column 2 gets 2 and 9, and columns 3 to 6
        // get one each. With fewer than 7 icons, each column holds one.
        int length = dic.Count <= columnNum ? dic.Count : columnNum;
        for (int i = 0; i < length; i++)
        {
            yield return new WaitForSeconds(0.1f);
            List<Transform> column = new List<Transform>();
            for (int j = 0; j < dic.Count; j++)
            {
                if (j % columnNum == i)
                {
                    Utils.SetActive(dic[j], true);
                    StartCoroutine(BigSmall(dic[j].transform));
                    column.Add(dic[j].transform);
                }
            }
            columns.Add(column);
        }

        yield return new WaitForSeconds(1f);

        for (int i = 0; i < columns.Count; i++)
        {
            yield return new WaitForSeconds(0.1f);
            for (int j = 0; j < columns[i].Count; j++)
            {
                // Only the last column's icons pass end as true, so the object hides after they
                // land.
                StartCoroutine(UpDown(columns[i][j],playerPos, 0, (i == columns.Count - 1)));
            }
        }
    }

    private IEnumerator BigSmall(Transform tr)
    {
        var origin = tr.localScale;
        TweenScale ts = tr.GetComponent<TweenScale>();
        // Scales to 0.9 on x and y, keeping z, then back after 0.3 seconds; at PlayAnimation's 0.7
        // size the icon grows and returns.
        var target = new Vector3(0.9f, 0.9f, origin.z);

        float offset = 0.3f;
        ts.from = origin;
        ts.to = target;
        ts.Replay();
        yield return new WaitForSeconds(offset);
        ts.from = target;
        ts.to = origin;
        ts.Replay();
    }

    private IEnumerator UpDown(Transform tr,Vector3 target, float delay, bool end)
    {
        var randomPos = tr.localPosition;
        TweenPosition uitp = tr.GetComponent<TweenPosition>();

        Vector3 offset = new Vector3(0, 50, 0);
        float offsetTime = 0.3f;

        uitp.from = randomPos;
        uitp.to = randomPos + offset;
        uitp.Replay();
        yield return new WaitForSeconds(offsetTime);

        uitp.from = randomPos + offset;
        // Four 0.3-second legs make a damped bounce: up 50 units, down to about 16.7, up to about
        // 33.3, then to 25.
        uitp.to = randomPos + offset * 1 / 3;
        uitp.Replay();
        yield return new WaitForSeconds(offsetTime);

        uitp.from = randomPos + offset * 1 / 3;
        uitp.to = randomPos + offset * 2 / 3;
        uitp.Replay();
        yield return new WaitForSeconds(offsetTime);

        uitp.from = randomPos + offset * 2 / 3;
        uitp.to = randomPos + offset * 1 / 2;
        uitp.Replay();
        yield return new WaitForSeconds(offsetTime);
        // Unity's overloaded null check is true once this component is destroyed, so the flight
        // stops here if the object went away during the bounce.
        if (null != this)
        {
            iTween.MoveTo(tr.gameObject, iTween.Hash("position", target, "time", 1f));
            yield return new WaitForSeconds(1f);
            Utils.SetActive(tr, false);
            EndToPaoTai();
            if (end)
            {
                gameObject.SetActive(false);
            }
        }
    }
    
    private void EndToPaoTai()
    {
        EffectMngr.Instance().CreatEnergystroPar(UIMgr.UIRoot, paoTaiPos, 0.8f, false);
    }

    private IEnumerator Hide()
    {
        yield return new WaitForSeconds(1f);
        this.gameObject.SetActive(false);
    }
}
