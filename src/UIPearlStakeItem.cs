/*
 * Drives one stake card inside UIPearlIncreaseDraw. Init resets it face-down, turned 180° on Y,
 * showing either the gold amount (item 1001, add/reduce controls hidden) or a count of 0. Add and
 * reduce change the staked count, and the stake button reports itemId and count to the parent
 * through Stake. RunFlipAnim makes Update turn the card back to 0° at 300°/s, hiding the back
 * sprite past 90° and playing the particle when the turn completes.
 */
using UnityEngine;

public class UIPearlStakeItem : MonoBehaviour
{
	[NguiBufField(new int[]
	{
		0
	})]
	private UIButton m_btnAdd;

	[NguiBufField(new int[]
	{
		1
	})]
	private UIButton m_btnReduce;

	[NguiBufField(new int[]
	{
		2
	})]
	private UIButton m_btnStake;

	[NguiBufField(new int[]
	{
		3
	})]
	private UILabel m_lbCount;

	[NguiBufField(new int[]
	{
		4
	})]
	private UISprite m_spBg;

	[NguiBufField(new int[]
	{
		5
	})]
	private TweenRotation m_tweenRotation;

	[NguiBufField(new int[]
	{
		6
	})]
	private ParticleSystem m_particle;

	[NguiBufField(new int[]
	{
		7
	})]
	private UISprite m_spItemIcon;

	[NguiBufField(new int[]
	{
		8
	})]
	private Transform m_tfOperate;

	[NguiBufField(new int[]
	{
		9
	})]
	private UISprite m_spMask;

	private UIPearlIncreaseDraw m_parent;

	private int m_itemId;

	/// <summary>
	/// The number of this item staked so far; never below 0, and adding stops once it reaches the
	/// manager's maximum for the item.
	/// </summary>
	private int m_stakeCount;

	private bool m_bFlip;

	private float m_timer;

	private bool m_bEnable = true;

	private Vector3 m_rotate = new Vector3(0f, 1f, 0f);

	private float m_angle = 180f;

	private float m_Speed = 300f;

	public int StakeItemId
	{
		get
		{
			return this.m_itemId;
		}
	}

	private void Awake()
	{
		NguiBuf.Instance.DeSerilize(this, base.gameObject);
		Utils.OnClick(this.m_btnAdd.transform, new UIEventListener.VoidDelegate(this.onAdd), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(this.m_btnReduce.transform, new UIEventListener.VoidDelegate(this.onReduce), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(this.m_btnStake.transform, new UIEventListener.VoidDelegate(this.onStake), EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		// The flip is driven by hand in Update, so the rotation tween stays off.
		this.m_tweenRotation.enabled = false;
	}

	public void Update()
	{
		if (this.m_bFlip)
		{
			this.m_timer += Time.deltaTime;
			// At 300°/s the card reaches 90° after 0.3 s and 0° after 0.6 s, where the angle is
			// clamped, the particle plays and flipping stops.
			this.m_angle = 180f - this.m_timer * this.m_Speed;
			if (this.m_angle < 90f)
			{
				// The back sprite is hidden once the card turns past edge-on, so the front shows
				// for the rest of the turn.
				this.m_spBg.gameObject.SetActive(false);
				if (this.m_angle <= 0f)
				{
					this.m_angle = 0f;
					this.m_particle.Play();
					this.m_bFlip = false;
				}
			}
			this.m_rotate.Set(0f, this.m_angle, 0f);
			base.transform.localRotation = Quaternion.Euler(this.m_rotate);
		}
	}

	public void Init(int itemId, UIPearlIncreaseDraw parent)
	{
		this.m_parent = parent;
		this.m_itemId = itemId;
		this.m_stakeCount = 0;
		this.m_btnAdd.enabled = true;
		this.m_btnReduce.enabled = true;
		this.m_btnAdd.gameObject.SetActive(true);
		this.m_btnReduce.gameObject.SetActive(true);
		// Item 1001 is the gold entry: its amount comes from Data.Gold and it cannot be adjusted.
		if (itemId == 1001)
		{
			int gold = PearlLuckDrawMgr.Instance().Data.Gold;
			this.m_tfOperate.gameObject.SetActive(false);
			this.m_lbCount.text = "x" + gold.ToString();
			Utils.SetIcon(this.m_spItemIcon, itemId, gold, -1, false);
		}
		else
		{
			this.m_tfOperate.gameObject.SetActive(true);
			this.m_lbCount.text = "0";
			Utils.SetIcon(this.m_spItemIcon, itemId, 1, -1, false);
		}
		this.m_bFlip = false;
		this.m_timer = 0f;
		this.m_angle = 180f;
		this.m_tweenRotation.enabled = false;
		this.m_rotate.Set(0f, this.m_angle, 0f);
		base.transform.localRotation = Quaternion.Euler(this.m_rotate);
		this.m_spBg.gameObject.SetActive(true);
		// Init leaves the card unflipped and enabled, whatever state it was in before.
		this.SetEnable(true);
	}

	private void onAdd(object obj)
	{
		// Asks Bag.UseItem for the new total; only if it returns true is the parent told of the
		// selection and the count raised. Reaching the maximum hides the add button.
		if (Singleton<Bag>.Instance().UseItem(this.m_itemId, this.m_stakeCount + 1))
		{
			this.m_parent.SetSelectStakeItem(this.m_itemId);
			this.m_stakeCount++;
			this.m_lbCount.text = this.m_stakeCount.ToString();
			if (this.m_stakeCount >= PearlLuckDrawMgr.Instance().GetMaxStakeItemCount(this.m_itemId))
			{
				this.m_btnAdd.gameObject.SetActive(false);
			}
		}
		else
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("您持有的道道具不足", new string[0]);
		}
	}

	private void onReduce(object obj)
	{
		if (this.m_stakeCount > 0)
		{
			this.m_stakeCount--;
			// Back at zero, the parent re-enables all stake cards.
			if (this.m_stakeCount == 0)
			{
				this.m_parent.EnableAllStakeItem(true);
			}
			this.m_lbCount.text = this.m_stakeCount.ToString();
			this.m_btnAdd.gameObject.SetActive(true);
		}
	}

	private void onStake(object obj)
	{
		// Sends the current count, which may be 0.
		this.m_parent.Stake(this.m_itemId, this.m_stakeCount);
	}

	public void SetEnable(bool bEnable)
	{
		this.m_btnAdd.isEnabled = bEnable;
		this.m_btnReduce.isEnabled = bEnable;
		this.m_btnStake.isEnabled = bEnable;
		// The mask is shown only while the card is disabled.
		this.m_spMask.gameObject.SetActive(!bEnable);
		this.m_bEnable = bEnable;
	}

	public void RunFlipAnim()
	{
		this.m_bFlip = true;
	}

	private void onFlipEnd()
	{
		this.m_spBg.gameObject.SetActive(false);
	}
}
