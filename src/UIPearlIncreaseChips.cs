/*
 * Stake screen on which the player picks how many stake items to wager while a countdown from
 * LuckDrawCountdown runs. Add checks the bag for one more item, and reduce drops one without going
 * below zero. The gain label always shows double the stake. Back and timeout both collect the
 * award without staking, while gamble submits the chosen count, and each of these paths hides the
 * view. InitView resets the count and labels and restarts the countdown each time the screen is
 * shown.
 */
using UnityEngine;

public class UIPearlIncreaseChips : LuckDrawCountdown
{
    [NguiBufField(0)]
    private Transform m_btnBack;
    [NguiBufField(1)]
    private Transform m_btnGamble;
    [NguiBufField(2)]
    private Transform m_btnReduce;
    [NguiBufField(3)]
    private Transform m_btnAdd;
    [NguiBufField(4)]
    private UILabel m_lbStakeCount;
    [NguiBufField(5)]
    private UILabel m_lbGainCount;
    [NguiBufField(6)]
    private UILabel m_lbGold;
    [NguiBufField(7)]
    private UILabel m_lbDoubleGold;
    [NguiBufField(8)]
    private UISprite m_spStakeItemIcon;
    [NguiBufField(9)]
    private UISprite m_spGainItemIcon;
    [NguiBufField(10)]
    private UILabel m_lbCountdown;
    [NguiBufField(11)]
    private Transform m_tfPropStake;
    [NguiBufField(12)]
    private Transform m_tfGoldStake;
    [NguiBufField(13)]
    private UILabel m_lbDoubleGold2;

    /// <summary>
    /// Number of stake items currently chosen. It is reset in both Awake and InitView.
    /// </summary>
    int m_stakeCount = 0;

    // Use this for initialization
    private void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, this.gameObject);

        m_stakeCount = 0;

        Utils.OnClick(m_btnBack, OnBack, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnGamble, OnStake, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_btnAdd, addCount, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.OnClick(m_btnReduce, reduceCount, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        // Sets up the base countdown with 1.0f and 30. Update feeds it frame time, so it only
        // advances while this object is active.
        InitCountdown(1.0f, 30);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateFrame(Time.deltaTime);
    }

    void addCount(object obj)
    {
        // The bag is asked with the new total, not with 1, so moving from 2 to 3 checks for 3
        // items. On success the gain label shows double, for example stake 3 and gain 6.
        if (Singleton<Bag>.Instance().UseItem(PearlLuckDrawMgr.Instance().Data.StakeItemId, m_stakeCount + 1))
        {
            m_stakeCount++;
            m_lbStakeCount.text = m_stakeCount.ToString();
            m_lbGainCount.text = (m_stakeCount * 2).ToString();
            // The add button hides once the manager's maximum is reached, and reduceCount shows it
            // again.
            if (m_stakeCount >= PearlLuckDrawMgr.Instance().GetMaxStakeItemCount())
            {
                m_btnAdd.gameObject.SetActive(false);
            }
        }
        else
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("道具不足");
        }
    }

    void reduceCount(object obj)
    {
        if (m_stakeCount > 0)
        {
            m_stakeCount--;
            m_lbStakeCount.text = m_stakeCount.ToString();
            m_lbGainCount.text = (m_stakeCount * 2).ToString();
        }
        // Add is shown again even when the count was already zero and nothing changed.
        m_btnAdd.gameObject.SetActive(true);
    }

    void OnBack(object obj)
    {
        StopCountdown();
        PearlLuckDrawMgr.Instance().GetAward();
        this.gameObject.SetActive(false);
    }

    void OnStake(object obj)
    {
        StopCountdown();
        PearlLuckDrawMgr.Instance().Stake(m_stakeCount);
        this.gameObject.SetActive(false);
    }

    public void InitView()
    {
        PearlOysterData data = PearlLuckDrawMgr.Instance().Data;
        // A gun value above 10000 shows the prop stake panel; anything else shows the gold stake
        // panel.
        if (data.GunValue > 10000)
        {
            m_tfPropStake.gameObject.SetActive(true);
            m_tfGoldStake.gameObject.SetActive(false);
        }
        else
        {
            m_tfPropStake.gameObject.SetActive(false);
            m_tfGoldStake.gameObject.SetActive(true);
        }

        // The view can be shown again, so the add button, the count and the labels all return to
        // their zero state here.
        m_btnAdd.gameObject.SetActive(true);
        m_stakeCount = 0;
        m_lbStakeCount.text = m_stakeCount.ToString();
        m_lbGainCount.text = (m_stakeCount * 2).ToString();
        m_lbGold.text = data.Gold.ToString();
        m_lbDoubleGold.text = (data.Gold * 2).ToString();
        m_lbDoubleGold2.text = (data.Gold * 2).ToString();

        Utils.SetIcon(m_spStakeItemIcon, data.StakeItemId);

        // Both icons use the stake item id, because the gain is paid in the same item.
        Utils.SetIcon(m_spGainItemIcon, data.StakeItemId);

        StartCountdown();
    }

    protected override void UpdateStep()
    {
        m_lbCountdown.text = m_curStep.ToString();
    }

    /// <summary>
    /// Running out of time behaves like Back: the award is collected and the screen hides.
    /// </summary>
    protected override void OnCountdown()
    {
        PearlLuckDrawMgr.Instance().GetAward();
        this.gameObject.SetActive(false);
    }
}
