/*
 * Result popup that lists awarded items in four tiers, with the lucky value difference from
 * Activity1026Info shown above them. Init clears the pool, then InitItem appends each tier in
 * order. A running index is carried across the tiers so every item gets its own pool slot and
 * name. Either button closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIActivity1026Award : UIActionBase
{
    [SerializeField]
    private Transform mCancelBtn;
    [SerializeField]
    private Transform mConfirmBtn;
    [SerializeField]
    private UILabel mLuckyValue;
    [SerializeField]
    private Transform mAward1026Item;
    [SerializeField]
    private UIGrid mGrid;
    private Utils.SimplePool<Award1026Item> mAward1026ItemPool;

    private void Awake()
    {
        this.mAward1026ItemPool = new Utils.SimplePool<Award1026Item>(this.mAward1026Item);
    }

    /// <summary>
    /// Adds items numbered from start and returns the next free number; e.g. start 0 with two items
    /// creates 0 and 1 and returns 2, so the next tier starts at 2.
    /// </summary>
    public int InitItem(List<Item> list, int rank, Award1026Item temp, int start)
    {
        for (int i = 0; i < list.Count; i++)
        {
            temp = this.mAward1026ItemPool.Create(i + start, this.mGrid.transform, Vector3.zero, (i + start).ToString());
            temp.Init(i, list[i], rank);
            Utils.SetActive(temp, true);
        }
        return (start + list.Count);
    }

    public void Init(List<Item> one, List<Item> two, List<Item> third, List<Item> other)
    {
        this.mLuckyValue.text = Singleton<Activity1026Info>.Instance().DiffLuckyValue.ToString();
        this.mAward1026ItemPool.DestoryAll();
        Award1026Item temp = null;
        int start = this.InitItem(one, 1, temp, 0);
        start = this.InitItem(two, 2, temp, start);
        start = this.InitItem(third, 3, temp, start);
        // The fourth list is tagged with rank 4 after the three numbered tiers.
        this.InitItem(other, 4, temp, start);
        this.mGrid.Reposition();
    }

    private void Start()
    {
        Utils.OnClick(this.mCancelBtn, new UIEventListener.VoidDelegate(this.OnBackEvent), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(this.mConfirmBtn, new UIEventListener.VoidDelegate(this.OnBackEvent), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
}
