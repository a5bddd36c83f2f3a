/*
 * Base behaviour for a usable-item button. It shows how many the bag holds or the price to buy,
 * the lock while the player's level is below the unlock rank, and a cooldown fill during use.
 * Subclasses call BaseAwake and BaseOnEnable and override the virtual hooks. m_useItem must be
 * assigned before BaseAwake, because that reads its template and expects children named CD, Num,
 * Cost, Lock and UnLockSprite.
 */
using UnityEngine;

public class UIItem : MonoBehaviour
{

	protected FrameWork.Player m_player = Singleton<GameMgr>.Instance().Self;

	protected int m_unlockLevel ;
	protected float m_unUseTime = 0;
	protected UISprite m_cd;
	protected Transform m_unLockSprite;
	protected UILabel m_numLabel;
	protected UILabel m_costLabel;
	protected Transform m_unlockObj;

	protected bool m_isDisable = false;


	public UseItem m_useItem;
	

	protected void BaseAwake()
	{
		transform.GetComponent<UISprite>().spriteName = m_useItem.itemTem.Icon;
		m_cd = transform.Find ("CD").GetComponent<UISprite> ();
		m_numLabel = transform.Find ("Num").GetComponent<UILabel> ();
		m_costLabel = transform.Find ("Cost").GetComponent<UILabel> ();
		m_unlockObj = transform.Find ("Lock");
		m_unLockSprite = transform.Find ("UnLockSprite");

		m_unlockLevel = m_useItem.itemTem.UnLockRank;
		m_isDisable = false;

		Utils.Register (FrameWork.UIGameMsgType.UINotify_New_Item, this, o =>
		{
			ReFreshNum ();
		});
		Utils.Register (FrameWork.UIGameMsgType.UINotify_Change_level, this, ChangeLevel);

		Utils.Register (FrameWork.UIGameMsgType.UINotify_onUseProp, this, OnUseProps);

		Utils.Register (FrameWork.UIGameMsgType.UINotify_Clear_Item_CD, this, ClearCD);

		Utils.OnClick (this.transform, ClickProp, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
	}

	
	void ClearCD(object o = null)
	{
		if (!gameObject.activeInHierarchy)
			return;
		// Clears the disabled flag that CallOnUpdate sets, re-enables clicks and empties the
		// cooldown fill. It does nothing while the object is inactive.
		m_isDisable = false;
		Utils.SetActive (m_unLockSprite, false);
		GetComponent<BoxCollider> ().enabled = true;
		m_cd.fillAmount = 0;
		ReFreshNum ();
	}

	protected virtual void OnUseProps(object obj)
	{
	}

	protected virtual void UseItem()
	{
	}

	protected void BagHasChange(object obj)
	{
		ReFreshNum ();
	}

	void ChangeLevel(object obj)
	{
		if (!gameObject.activeInHierarchy)
			return;
		// Below the unlock rank the lock is shown with a full fill. At exactly the unlock rank the
		// unlock sprite flashes through its alpha tween. Above it only the lock is hidden.
		if(m_player.Level<m_unlockLevel)
		{
			Utils.SetActive(m_unlockObj, true);
			m_cd.fillAmount = 1;
		}else if(m_player.Level==m_unlockLevel)
		{
			Utils.SetActive(m_unlockObj, false);
			m_cd.fillAmount = 0;
			Utils.SetActive(m_unLockSprite, true);
			m_unLockSprite.GetComponent<TweenAlpha>().Replay();
		}
		else
		{
			m_unlockObj.gameObject.SetActive(false);
			m_cd.fillAmount = 0;
		}
	}

	protected void BaseOnEnable()
	{
		ClearCD ();
		if (m_player != null && m_player.Level < m_unlockLevel) {
			m_unlockObj.gameObject.SetActive (true);
			m_cd.fillAmount = 0;
		} else {
			m_unlockObj.gameObject.SetActive (false);
			m_cd.fillAmount = 0;
		}
	}

	protected void ReFreshNum()
	{
			Utils.SetActive(m_numLabel, true);
			Utils.SetActive(m_costLabel, false);

			int num = Singleton<Bag> .Instance ().GetItemNum (m_useItem.ItemId);
			// Counts above 9999 are capped for display: 10000 shows "9999+".
			m_numLabel.text = num > 9999 ? "9999+":num.ToString ();
		    if (num > 0)
		    {
		        GetComponent<BoxCollider>().enabled = true;
		    }
		    else if(m_useItem.goodTem!=null)
		    {
			    Utils.SetActive(m_numLabel, false);
			    Utils.SetActive(m_costLabel, true);

					m_costLabel.text = m_useItem.goodTem.CostItemNums.ToString();
		    }


	}

	void OnDisable()
	{
		CallOnComplete();
	}

	protected virtual void ClickProp(object obj)
	{
		// Clicks are ignored while m_unUseTime is positive or while a cooldown is running.
		if(m_unUseTime>0)
		{
			return;
		}
		if (m_isDisable)
			return;
        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UIGUIDEARROW);
		Utils.SetActive (m_unLockSprite, false);
        m_useItem.StartUse(null, true);
        ReFreshNum();

	}

	protected float ClearFishLastTime(int id)	//因为不同的炸弹由于生成机制的问题需要不同的消除时间
	{
		// The result is the per-id base time plus a fixed 12 seconds. For example, id 2 gives 70 +
		// 12 = 82, and any id not listed gives 40 + 12 = 52.
		float time = 30;
		float serverDelay = (float)(12.0);
		switch(id)
		{
		case 1 :
			time = 50;
			break;
		case 2 :
			time = 70;
			break;
		case 3 :
			time = 45;
			break;
		case 4 :
			time = 50;
			break;
		case 5 :
			time = 30;
			break;
		case 6 :
			time = 50;
			break;
		case 7 :
			time = 50;
			break;
		case 8 :
			time = 55;
			break;
		case 9 :
			time = 50;
			break;
		case 10 :
			time = 31;
			break;
		case 11 :
			time = 60;
			break;
		case 12 :
			time = 40;
			break;
		default:
			time = 40;
			break;
		}
		return time + serverDelay;
	}

	protected virtual void CallOnUpdate(float t)
	{
		// t is used directly as the fill fraction, and the item stays unclickable until
		// CallOnComplete clears the cooldown.
		m_cd.fillAmount = t;
		m_isDisable = true;
	}

	protected virtual void CallOnComplete()
	{

		ClearCD ();
	}
}
