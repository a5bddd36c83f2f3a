/*
 * Room-picking popup for the nuclear mode. Awake wires the back, room, shop, bag, cannon and
 * convert buttons to notifications and subscribes to item and nuclear-energy messages. OnEnable
 * refreshes the cannon red dot and lays out the room buttons from the OpenMoneyTree server switch.
 * Start waits one frame, then picks the animation clip. Both message handlers skip work while the
 * object is inactive in the hierarchy, so the red dot is also recomputed on every enable.
 */
using DragonBones;
using FrameWork;
using System.Collections;
using UnityEngine;

public class NuclearSelectRoom : UIPopView
{
    [SerializeField]
    private Transform m_backButton;//返回按钮

    //房间类型按钮
    [SerializeField]
    private Transform m_btnYaoQianShu;
    [SerializeField]
    private Transform m_btnJiJiaKuangSha;

    [SerializeField]
    private Transform m_btnShop;//去购物按钮
    [SerializeField]
    private Transform m_btnBag;//背包按钮
    [SerializeField]
    private Transform m_btnNuclearCannon;//核炮按钮
    [SerializeField]
    private Transform m_nuclearCannonRedpot;//核炮红点
    [SerializeField]
    private Transform m_btnConvertNuclear;//兑换核能按钮
    [SerializeField]
    private UILabel m_lbNuclear;//核能数量
    [SerializeField]
    Transform m_btnNuclear;//核能减1按钮

    [SerializeField]
    UnityArmatureComponent YaoQianShuAnim;

    [SerializeField]
    private Transform m_yqsBtn;
    [SerializeField]
    private Transform m_jjksBtn;


    /// <summary>
    /// Awake runs once per instance, so each listener is registered only once. The energy label is
    /// filled at the end because the energy handler ignores messages that arrive while the popup is
    /// hidden.
    /// </summary>
    void Awake()
    {
        //按钮事件监听
        Utils.OnClick(m_backButton, (GameObject go) =>
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearSelectRoom);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        // Any new-item message re-checks the red dot, because the stone count read by
        // CheckCanUpdate may have changed.
        Utils.Register(UIGameMsgType.UINotify_New_Item, this, OnStrengthStoneChange);

        Utils.OnClick(m_btnYaoQianShu, (GameObject go) =>
        {
            // Room 1100 is read straight from the template dictionary. If the template is null,
            // the click does nothing. Otherwise the switch to the table list is sent only through
            // the callback that Utils.CheckLimit runs for the room's Limit.
            RoomTemplate roomTemplate = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[1100];
            if (roomTemplate == null)
            {
                return;
            }
            Utils.CheckLimit(roomTemplate.Limit, () =>
            {
                Utils.Notify(UIGameMsgType.UINotify_Switch_SelectTable, 1100);
            }, true);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        // Same flow as the button above, for room 1070.
        Utils.OnClick(m_btnJiJiaKuangSha, (GameObject go) =>
        {
            RoomTemplate roomTemplate = TemplateMgr<RoomTemplateMgr, RoomTemplate>.Dic[1070];
            if (roomTemplate == null)
            {
                return;
            }
            Utils.CheckLimit(roomTemplate.Limit, () =>
            {
                Utils.Notify(UIGameMsgType.UINotify_Switch_SelectTable, 1070);
            }, true);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        Utils.OnClick(m_btnShop, (go) =>
        {
            // In the Cptest version type the shop button does nothing.
            if (Define.VERSION_TYPE == VersionType.Cptest)
            {
                return;
            }
            MonoSingleton<RechargeCommonApi>.Instance().SetChargeSelectView(CHARGE_TYPE.Gold);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        //背包按钮
        Utils.OnClick(m_btnBag, (go) =>
        {
            Utils.Notify(UIGameMsgType.UINotify_Open_PlayerInfo_View, 1);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

        //核炮按钮
        Utils.OnClick(m_btnNuclearCannon, (go) =>
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarUpdate, true);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        //兑换核能按钮
        Utils.OnClick(m_btnConvertNuclear, (go) =>
        {
            Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarConvert, true);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        //核能减一按钮
        Utils.OnClick(m_btnNuclear, (go) =>
        {
            // The energy button and the convert button send the same convert notification.
            Utils.Notify(UIGameMsgType.UINotify_Switch_NuclearWarConvert, true);
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        //监听核能
        Utils.Register(UIGameMsgType.UINotify_Change_NuclearEnergy, this, OnChangeNuclearEnergy);
        // Energy above 9999999999 is shown as the formatted cap. For example, 12000000000 displays
        // the same as 9999999999, while smaller values are formatted as they are.
        m_lbNuclear.text =  Singleton<GameMgr>.Instance().Self.NuclearEnergy > 9999999999 ? Utils.FormartGoldNum(9999999999).ToString(): Utils.FormartGoldNum(Singleton<GameMgr>.Instance().Self.NuclearEnergy).ToString();

    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Passing null is enough because the handler ignores its argument. Recomputing here covers
        // item messages that were skipped while the popup was hidden.
        OnStrengthStoneChange(null);
        // With the money tree off, its button is hidden and the other room button moves to x 240.
        // With it on, the button is shown and the other moves back to x -38. The y position is
        // kept and z is set to 0.
        if(!Singleton<ServerSwitch>.Instance().OpenMoneyTree)
        {
            Utils.SetActive(m_yqsBtn, false);
            m_jjksBtn.localPosition = new Vector3(240, m_jjksBtn.localPosition.y, 0);
        }
        else
        {
            Utils.SetActive(m_yqsBtn, true);
            m_jjksBtn.localPosition = new Vector3(-38, m_jjksBtn.localPosition.y, 0);
        }
    }

    IEnumerator Start()
    {
        // The clip choice is delayed to the end of the first frame. IsYQS picks the "daiji" clip;
        // otherwise "jsys" is played.
        yield return new WaitForEndOfFrame();
        if (Singleton<VersionSwitch>.Instance().IsYQS)
        {
            setYaoQianShuAnimation();
        }
        else
        {
            setYaoQianShuAnimation(false);
        }
    }

    void OnChangeNuclearEnergy(object obj)
    {
        // While hidden, the label is not updated. Since OnEnable does not set it, the label waits
        // for the next energy message.
        if (!this.transform.gameObject.activeInHierarchy)
        {
            return;
        }
        m_lbNuclear.text = Singleton<GameMgr>.Instance().Self.NuclearEnergy > 9999999999 ? Utils.FormartGoldNum(9999999999).ToString() : Utils.FormartGoldNum(Singleton<GameMgr>.Instance().Self.NuclearEnergy).ToString();
    }

    /// <summary>
    /// 更改强化石
    /// </summary>
    /// <param name="obj"></param>
    void OnStrengthStoneChange(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        
        if (CheckCanUpdate())
        {
            m_nuclearCannonRedpot.gameObject.SetActive(true);
        }
        else
        {
            m_nuclearCannonRedpot.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 是否可升级炮
    /// </summary>
    /// <returns></returns>
    private bool CheckCanUpdate()
    {
        bool isCan = false;
        // The next level is GunLevel + 1. It counts as upgradable only if that level has a
        // template and the bag holds at least its StrongStoneNum of item 4206. Example: at level
        // 3, if the level-4 template needs 50, a bag holding 50 gives true and one holding 49
        // gives false. With no level-4 template the result is false.
        int index = Singleton<NuclearWarMgr>.Instance().GunLevel + 1;
        if (TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic.CheckID(index) &&
            Singleton<Bag>.Instance().GetItemNum(4206) >= TemplateMgr<NuclearGunTemplateMgr, NuclearGunTemplate>.Dic[index].StrongStoneNum)
        {
            isCan = true;
        }
        return isCan;
    }

    /// <summary>
    /// 摇钱树骨骼动画
    /// </summary>
    /// <param name="isYaoQianShu"></param>
    private void setYaoQianShuAnimation(bool isYaoQianShu=true)
    {
        // With the OpenMoneyTree switch off, nothing is played whatever isYaoQianShu says. Either
        // clip is played with a play count of 0, which DragonBones treats as looping.
        if (!Singleton<ServerSwitch>.Instance().OpenMoneyTree)
        {
            return;
        }

        if (isYaoQianShu)
        {
            YaoQianShuAnim.animation.Play("daiji", 0);
        }
        else
        {
            YaoQianShuAnim.animation.Play("jsys", 0);
        }
    }

    
}
