/*
 * Runs the daily sign-in button and its "new" marker. Awake shows the button only when the
 * player's UserPanTimes is zero. It also subscribes to the sign-view status, info-change and
 * new-item messages. The marker is recomputed from the activity template selected by the player's
 * BoxRewardId. It is shown when the reward is unclaimed or the bag holds enough of the template's
 * condition item.
 */
using UnityEngine;
using FrameWork;

public class UIDailySignButton : MonoBehaviour
{
    Transform newTf;
    Player m_player;
     void Awake()
    {
        m_player = Singleton<GameMgr>.Instance().Self;
        gameObject.transform.gameObject.SetActive(Singleton<GameMgr>.Instance().Self.UserPanTimes == 0);
        Utils.OnClick(transform, OnShowSignView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        newTf = transform.Find("new");
        Utils.Register(UIGameMsgType.UINotify_SignView_Status, this, ChangeReWardStatus);
        //领取签到奖励监听
        Utils.Register(UIGameMsgType.UINotify_Change_Info, this, ChangeReWardStatus);
        //签到物品监听
        Utils.Register(UIGameMsgType.UINotify_New_Item, this, OnGetNewItem);
    }

    void OnGetNewItem(object obj)
    {
        // Inactive buttons ignore items; OnEnable recomputes the marker when the button is shown
        // again.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (obj == null)
        {
            return;
        }
        // Only the condition item of the current box-reward activity matters; the payload must be
        // a boxed int item id.
        if ((int)obj != FrameWork.TemplateMgr<ActivityTemplateMgr, ActivityTemplate>.Dic[m_player.BoxRewardId].ActiveCondition.ItemTemplateId)
        {
            return;
        }
        ChangeReWardStatus(obj);
    }

    void OnEnable()
    {
        ChangeReWardStatus();
    }

    void ChangeReWardStatus(object o=null)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        int itemNum = Singleton<Bag>.Instance().GetItemNum(FrameWork.TemplateMgr<ActivityTemplateMgr, ActivityTemplate>.Dic[m_player.BoxRewardId].ActiveCondition.ItemTemplateId);
        int playerDayReNum = FrameWork.TemplateMgr<ActivityTemplateMgr, ActivityTemplate>.Dic[m_player.BoxRewardId].ActiveCondition.Num;
        // Example: with the reward already claimed (GetReward not 0) and a condition Num of 3,
        // holding 3 or more of the item still shows the marker, while 2 hides it.
        Utils.SetActive(newTf, (m_player.GetReward == 0 || itemNum >= playerDayReNum));
    }

    void OnShowSignView(Object obj)
    {
        MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.DAILYSIGNTASK);
    }
}
