/*
 * Clicking the button sends the open-forge-view message, and its "new" marker tracks the player's
 * equipment. The marker is recomputed on enable and on four messages (info, gun type, award
 * skill-up, award level-up). All of them route to OnChangeInfo, which ignores its argument.
 */
using UnityEngine;
using FrameWork;

public class UIForgeButton : MonoBehaviour
{
    private Transform mNews;

    private void Awake()
    {
        mNews = transform.Find("new");
        Utils.Register(UIGameMsgType.UINotify_Change_Info, this, OnChangeInfo);
        Utils.Register(UIGameMsgType.UINotify_Change_GunType, this, OnChangeInfo);
        Utils.Register(UIGameMsgType.UINotify_Equipment_Award_SkillUp, this, OnChangeInfo);
        Utils.Register(UIGameMsgType.UINotify_Equipment_Award_LevelUp, this, OnChangeInfo);
        Utils.OnClick(transform, OnOpenForgeView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }


    private void OnEnable()
    {
        OnChangeInfo(null);
    }

    private void OnOpenForgeView(GameObject obj)
    {
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotigy_Open_Forge_View, null);
    }

    private void OnChangeInfo(object obj)
    {
        // 装备按钮
        Utils.SetActive(mNews, true);
        // The marker starts out shown and is hidden only when the equipment can neither level up
        // nor forge and has no award to claim.
        if(Singleton<Equipments>.Instance().EuipmentCanLevelUpOrForge(Singleton<GameMgr>.Instance().Self.Equipment) == EquipmentStates.NOT_LEVELUPANDFORGE
            && !Singleton<Equipments>.Instance().CanGetAwards(Singleton<GameMgr>.Instance().Self.Equipment))
        {
            Utils.SetActive(mNews, false);
        }
    }
}
