/*
 * Nuclear-war upgrade button, shown only when VersionSwitch.ShowNuclearWar is on; otherwise Awake
 * returns before wiring anything. A click checks room template 1070's Limit before opening the
 * upgrade view. The marker refreshes at Awake and after each gun level-up.
 */
using UnityEngine;
using FrameWork;

/// <summary>
/// 核爆升级
/// </summary>
public class UINuclearForge : MonoBehaviour
{
    Transform m_tfNew;

    void Awake()
    {
        Utils.SetActive(transform, Singleton<VersionSwitch>.Instance().ShowNuclearWar);
        if (!Singleton<VersionSwitch>.Instance().ShowNuclearWar)
        {
            return;
        }

        Utils.OnClick(transform, CheckLimit, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        m_tfNew = transform.Find("new");

        Utils.Register(UIGameMsgType.UINotify_On_NuclearGunLevelUp, this, RefreshNew);

        RefreshNew();
    }

    void CheckLimit(UnityEngine.Object obj)
    {
        RoomTemplate roomTemplate = FrameWork.TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[1070];
        Utils.CheckLimit(roomTemplate.Limit, () =>
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarUpdate, true);
        }, true);
    }

    void RefreshNew(object obj = null)
    {
        // The marker shows when a template exists for the next level and GetItemNum(4206) covers
        // its StrongStoneNum, e.g. needing 5 with 6 held. At the last level it is hidden.
        if (TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic.CheckID(Singleton<NuclearWarMgr>.Instance().GunLevel + 1))
        { 
          Utils.SetActive(m_tfNew, TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic[Singleton<NuclearWarMgr>.Instance().GunLevel+1].StrongStoneNum <= Singleton<Bag>.Instance().GetItemNum(4206) );
        }
        else
        {
            Utils.SetActive(m_tfNew, false);
        }
    }
}
