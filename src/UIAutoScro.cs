/*
 * Shows a list of AutoScrollData entries on the children of a grid. When there are more entries
 * than visible lines, each child with a TweenPosition scrolls one entry upward, and when its tween
 * finishes it puts that entry back into a shared queue. Update takes the next queued entry every
 * `time` seconds and restarts the next child in turn from the bottom slot, so the entries keep
 * cycling. InitView must run first: it rebuilds the child lists, resets counters and queue, and
 * chooses between scrolling and a static list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAutoScro : MonoBehaviour {

    [SerializeField]
    Transform m_grid = null;

    /// <summary>
    /// Parallel lists filled by GetChild: entry i of each belongs to grid child i, so one index
    /// addresses both.
    /// </summary>
    List<TweenPosition> TPList = new List<TweenPosition>();
    List<Transform> TFList = new List<Transform>();

    int maxLine;
    float singleHigh;
    float time;
    float checkTime;
    int index;

    /// <summary>
    /// Entries waiting to be shown; finished tweens return their entry here, so the same entries
    /// keep rotating.
    /// </summary>
    Queue<AutoScrollData> MsgData = new Queue<AutoScrollData>();
    bool m_canUpdate;            // 能否进行更新

    //初始化自己滚动的脚本
    void GetChild()
    {
        TPList = new List<TweenPosition>();
        TFList = new List<Transform>();
        for (int i = 0; i < m_grid.childCount; i++)
        {
            TPList.Add(m_grid.GetChild(i).GetComponent<TweenPosition>());
            TFList.Add(m_grid.GetChild(i));
        }
    }

    //初始化滚动
    public void InitView(List<string> data, int _maxLine, int _singleHigh, float _time)
    {

    }

    /// <summary>
    /// 初始化滚动
    /// </summary>
    /// <param name="data">数据</param>
    /// <param name="_maxLine">最大显示条数</param>
    /// <param name="_singleHigh">滚动间隔</param>
    /// <param name="_time">滚动一条需要的时间</param>
    public void InitView(List<AutoScrollData> data, int _maxLine, int _singleHigh, float _time)
    {
        GetChild();
        checkTime = 0;
        index = 0;
        m_canUpdate = false;
        maxLine = _maxLine;
        singleHigh = _singleHigh;
        time = _time;

        //先重置数据
        MsgData = new Queue<AutoScrollData>();
        MsgData.Clear();
        for (int i = 0; i < TPList.Count; i++)
        {
            TPList[i].enabled = false;
        }
        for (int i = 0; i < TFList.Count; i++)
        {
            Utils.SetActive(TFList[i], false);
        }
        //默认将第一条展示
        m_grid.GetComponent<UIGrid>().Reposition();

        // Scrolling is used only when there are more entries than maxLine; otherwise the static
        // branch runs and Update stays idle because m_canUpdate remains false.
        if (data.Count > maxLine)
        {
            //当数据的长度为滚动长度 + 1，则将第一条重复添加一次
            if (data.Count == (maxLine + 1))
            {
                // Example: with maxLine 3, four entries become five, so with four grid children
                // the fifth entry starts in the queue.
                data.Add(data[0]);
            }

            for (int i = 0; i < data.Count; i++)
            {
                if (i < TPList.Count)
                {
                    InitTweenPos(i, i, data[i], true);
                }
                else
                {
                    MsgData.Enqueue(data[i]);
                }
                m_canUpdate = true;
            }
        }
        else
        {
            for (int i = 0; i < data.Count; i++)
            {
                TFList[i].Find("Name").GetComponent<UILabel>().text = data[i].PName;
                Utils.SetIcon(TFList[i].Find("Icon").GetComponent<UISprite>(), data[i].award.ItemTemplateId, 1);
                TFList[i].Find("Num").GetComponent<UILabel>().text = "x" + Utils.FormartGoldNum(data[i].award.Num);
                Utils.SetActive(TFList[i], true);
            }
        }
    }

    /// <summary>
    /// 重置移动组件
    /// </summary>
    public void InitTweenPos(int tweenP, int index, AutoScrollData msg, bool needCb)
    {
        TweenPosition Tp = TPList[tweenP];

        TFList[tweenP].Find("Name").GetComponent<UILabel>().text = msg.PName;
        Utils.SetIcon(TFList[tweenP].Find("Icon").GetComponent<UISprite>(), msg.award.ItemTemplateId, 1);
        TFList[tweenP].Find("Num").GetComponent<UILabel>().text = "x" + Utils.NumberNormalize(msg.award.Num);
        Utils.SetActive(TFList[tweenP], true);

        // The tween starts index lines below the top and ends one line above it, and its duration
        // grows with the distance, so speed stays singleHigh/time. Example: singleHigh 40, time 2,
        // index 2 moves from -80 to 40 (120 units) in 6 s, which is 20 units a second.
        float vl_PosY = -index * singleHigh;
        Tp.from = new Vector3(0.0f, vl_PosY, 0.0f);
        Tp.to = new Vector3(0.0f, singleHigh, 0.0f);
        Tp.duration = time * (index + 1);
        Tp.enabled = false;
        Tp.Replay();

        // Once a child has a finish callback, every later call replaces it, so the entry requeued
        // on finish is the one currently shown; Update passes needCb false and relies on the
        // callback InitView set.
        if (needCb || Tp.onFinished.Count > 0)
        {
            Tp.SetOnFinished(() =>
            {
                Tp.enabled = false;
                MsgData.Enqueue(msg);
            });
        }
    }

    public void OnDisable()
    {
        // Rotation resumes only after InitView runs again; nothing sets m_canUpdate back to true
        // on enable.
        m_canUpdate = false;
        foreach (TweenPosition tp in TPList)
            tp.enabled = false;
    }

    void Update()
    {
        if (this.gameObject.activeInHierarchy && m_canUpdate)
        {
            checkTime += Time.deltaTime;
            if (checkTime >= time && MsgData.Count > 0)
            {
                checkTime = 0;
                if (index > TPList.Count - 1)
                {
                    index = 0;
                }
                // Slots are used round-robin (0, 1, 2, 3, 0 with four children), and each
                // restarted entry begins at the bottom slot, TPList.Count - 1 lines down.
                InitTweenPos(index++, TPList.Count - 1, MsgData.Dequeue(), false);
            }
        }
    }
}
