/*
 * Shows a friend-recruitment button only when the config enables it and CheckFriendCom returns 3,
 * then re-lays out the parent UIGrid. The check runs on enable, on a new-item message carrying
 * 4208, and on a VIP change that reaches the configured vip_level.
 */
using UnityEngine;
using FrameWork;

public class UIFriendCruitmentButton : MonoBehaviour
{
    UIGrid m_grid;

    void Awake()
    {
        Utils.OnClick(transform, OnOpen, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        Utils.Register(UIGameMsgType.UINotify_New_Item, this, OnNewItemNum);
        Utils.Register(UIGameMsgType.UINotify_Change_VIPExp, this, OnChangeLevel);
        m_grid = transform.parent.GetComponent<UIGrid>();
    }

    void OnEnable()
    {
        CheckActive();
    }

    void CheckActive()
    {
        Utils.SetActive(transform, Singleton<FriendRecruitmentMgr>.Instance().FriendConfig.disPlayRecruitmentButton
            && Singleton<FriendRecruitmentMgr>.Instance().CheckFriendCom() == 3);
        // Repositions only when the button stayed visible; hiding it does not re-lay out the grid.
        if (gameObject.activeInHierarchy)
        {
            m_grid.Reposition();
        }

    }

    void OnNewItemNum(object obj)
    {
        if (obj != null && (int)obj == 4208)
        {
            CheckActive();
        }
    }

    void OnChangeLevel(object obj)
    {
        if (Singleton<GameMgr>.Instance().Self.VIP >= Singleton<FriendRecruitmentMgr>.Instance().FriendConfig.vip_level)
        {
            CheckActive();
        }
    }


    void OnOpen(object obj)
    {
        Utils.Notify(UIGameMsgType.UINotify_Switch_FriendsRecruitment, true);
    }
}
