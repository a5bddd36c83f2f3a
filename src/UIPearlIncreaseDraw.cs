/*
 * Shows the manager's stake options as pooled items in a row centred under the item root. It plays
 * an opening tween, particle and sound sequence that ends with every item flipping, and runs a
 * 30-step countdown alongside it. Each item is given this view at Init, and Stake forwards its
 * choice to the manager. The result callback opens the luck draw view, stops the countdown and
 * hides this view. Taking the award or letting the countdown expire collects the award and hides
 * the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPearlIncreaseDraw : LuckDrawCountdown
{
    [NguiBufField(0)]
    private Transform m_btnGetAward;
    [NguiBufField(1)]
    private UILabel m_lbGold;
    [NguiBufField(2)]
    private UILabel m_lbCountdown;
    [NguiBufField(3)]
    private Transform m_stakeItem;
    [NguiBufField(4)]
    private TweenPosition m_tweenPositionLeft;
    [NguiBufField(5)]
    private TweenPosition m_tweenPositionRight;
    [NguiBufField(6)]
    private Transform m_itemRoot;
    [NguiBufField(7)]
    private ParticleSystem m_particle;

    /// <summary>
    /// Pool that clones the m_stakeItem template. m_stakeList keeps the live items in layout order.
    /// </summary>
    Utils.SimplePool<UIPearlStakeItem> m_pool;
    private List<UIPearlStakeItem> m_stakeList = new List<UIPearlStakeItem>();

    // Use this for initialization
    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, this.gameObject);
        m_pool = new Utils.SimplePool<UIPearlStakeItem>(m_stakeItem);
        Utils.OnClick(m_btnGetAward, onGetAward, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        InitCountdown(1.0f, 30);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateFrame(Time.deltaTime);
    }

    void initStakes()
    {
        // Clearing the pool and the list first keeps a repeated InitView from stacking duplicate
        // items.
        m_pool.DestoryAll();
        m_stakeList.Clear();

        PearlOysterData data = PearlLuckDrawMgr.Instance().Data;
        m_lbGold.text = data.Gold.ToString();

        int nCount = data.StakeIdList.Count;
        UIPearlStakeItem pStake = null;
        for (int i = 0; i < nCount; i++)
        {
            float allCount = (float)nCount;
            float curCount = (float)i;
            // Items are spaced 230 apart and centred on zero, so 3 items sit at -230, 0 and 230,
            // and 2 items at -115 and 115.
            float fPosX = 230.0f * (curCount - (allCount - 1) / 2);
            pStake = m_pool.Create(i.ToString(), m_itemRoot.transform, new Vector3(fPosX, 0, 0), i.ToString());
            pStake.Init(data.StakeIdList[i], this);
            m_stakeList.Add(pStake);
        }
    }

    public void InitView()
    {
        initStakes();
        m_tweenPositionLeft.ResetToBeginning();
        m_tweenPositionRight.ResetToBeginning();
        // The tweens are rewound and disabled so that PlayForward in the coroutine always starts
        // from the closed pose.
        m_tweenPositionLeft.enabled = false;
        m_tweenPositionRight.enabled = false;
        m_particle.Stop();
        // Unity stops this coroutine when the object is deactivated, so hiding within the first
        // two seconds skips the particle, the sound or the flips.
        StartCoroutine(runStartAnimation());

        // The countdown starts at once and runs alongside the two-second opening sequence.
        StartCountdown();
    }

    IEnumerator runStartAnimation()
    {
        m_tweenPositionLeft.PlayForward();
        m_tweenPositionRight.PlayForward();
        yield return new WaitForSeconds(1);
        m_particle.Play();
        MusicMngr.Instance().PlayUISound(EN_MUSIC_TYPE.MUSIC_PEARLAWARDCLOSE, false);

        yield return new WaitForSeconds(1);
        for (int i = 0; i < m_stakeList.Count; i++)
        {
            m_stakeList[i].RunFlipAnim();
        }
    }

    void onGetAward(object obj)
    {
        PearlLuckDrawMgr.Instance().GetAward();
        gameObject.SetActive(false);
    }


    public void Stake(int nItemId, int nCount)
    {
        // OnStakeResult is passed as the callback, so the next view opens only when the manager
        // reports back.
        PearlLuckDrawMgr.Instance().Stake(nItemId, nCount, OnStakeResult);
    }

    public void OnStakeResult()
    {
        // The luck draw view is created before this one stops its countdown and hides.
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPEARLLUCKDRAW).GetComponent<UIPearlLuckDraw>().InitView();
        StopCountdown();
        gameObject.SetActive(false);
    }

    protected override void UpdateStep()
    {
        m_lbCountdown.text = m_curStep.ToString();
    }

    protected override void OnCountdown()
    {
        PearlLuckDrawMgr.Instance().GetAward();
        gameObject.SetActive(false);
    }

    public void SetSelectStakeItem(int nItemId)
    {
        for (int i = 0; i < m_stakeList.Count; i++)
        {
            // Only items whose id matches stay enabled, and every match is enabled if the same id
            // appears more than once.
            if (m_stakeList[i].StakeItemId == nItemId)
            {
                m_stakeList[i].SetEnable(true);
            }
            else
            {
                m_stakeList[i].SetEnable(false);
            }

        }
    }

    /// <summary>
    /// Sets every listed item to the same enabled state, for example to lock all choices at once.
    /// </summary>
    public void EnableAllStakeItem(bool bEnable)
    {
        for (int i = 0; i < m_stakeList.Count; i++)
        {
            m_stakeList[i].SetEnable(bEnable);
        }
    }

}
