/*
 * Popup showing another player's profile. Start wires both close controls and decides whether the
 * private-message button appears. Set fills the profile from a Player, binds the private-message
 * button to that player and then calls SetInteractive. SetInteractive requests the interactive
 * cost and rebuilds the item grid from every InteractiveItemTemplate, passing target to each item.
 * Set therefore assigns target before the grid is built.
 */
using FrameWork;
using UnityEngine;
using static Utils;
using SimpleJson;

/// <summary>
/// 其他玩家信息面板.
/// </summary>
public class UIOtherPlayerDashBoard : UIPopView
{
	/// <summary>
	/// 头像
	/// </summary>
	[SerializeField]
	private UISprite m_spIcon;

	/// <summary>
	/// 玩家名字
	/// </summary>
	[SerializeField]
	private UILabel m_labName;

    /// <summary>
    /// Filled by Set as "ID:" followed by the player's uid.
    /// </summary>
    [SerializeField]
    private UILabel m_labUid;


    /// <summary>
    /// 等级数字.
    /// </summary>
    [SerializeField]
	private UILabel m_levelNum;

	/// <summary>
	/// 等级标志.
	/// </summary>
	[SerializeField]
	private UISprite m_spLeveIcon;

	/// <summary>
	/// 头饰，称号.
	/// </summary>
	[SerializeField]
	private UISprite m_spIconBG;

    /// <summary>
    /// 私信按钮.
    /// </summary>
    [SerializeField]
    private Transform m_trPrivateMessageSend;

    /// <summary>
    /// 物品Icon.
    /// </summary>
    [SerializeField]
    private UISprite m_spItemIcon;

    /// <summary>
    /// 物品个数.
    /// </summary>
    [SerializeField]
    private UILabel m_labItemNum;

    /// <summary>
	/// 关闭按钮
	/// </summary>
	[SerializeField]
	private Transform m_trClose;


	/// <summary>
	/// 关闭按钮
	/// </summary>
	[SerializeField]
	private Transform m_trCloseCollider;

    /// <summary>
    /// 提示.
    /// </summary>
    [SerializeField]
    private UILabel m_labInteractiveTip;


    /// <summary>
    /// 图标.
    /// </summary>
    [SerializeField]
    private UISprite m_spInteractiveItemIcon;


    /// <summary>
    /// 数量.
    /// </summary>
    [SerializeField]
    private UILabel m_labInteractiveItemNum;

	[SerializeField]
	private Transform m_trItemPrefab;
	[SerializeField]
	private Transform m_trItemsParent;


	[SerializeField]
	private SimplePool<InteractiveItem> mPools;

    /// <summary>
    /// 目标对象
    /// </summary>
	public Player target
	{
		get;
		set;
	}

	void Awake()
	{
		// The pool is built in Awake, so it exists before SetInteractive clears and refills it.
		mPools = new SimplePool<InteractiveItem>(m_trItemPrefab);
	}

	// Use this for initialization
	void Start()
	{
		SetItem();

		Utils.OnClick(m_trClose, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		Utils.OnClick(m_trCloseCollider, OnBackEvent, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
	}

    /// <summary>
    /// 默认选项赋值.
    /// </summary>
    private void SetItem()
    {
        //赋值
        if (!Singleton<ServerSwitch>.Instance().ShowLetter)
        {
            // When letters are off no request is sent and the button stays hidden.
            Utils.SetActive(m_trPrivateMessageSend, false);
            return;
        }
        MonoSingleton<NetMgr>.Instance().GetPrivateMessageSetting((json) =>
        {

            PrivateChargeInfo info = new PrivateChargeInfo(json);
            // A non-zero result leaves the button's active state unchanged.
            if (info.result == 0)
            {
                if (info.isOpen == 1)
                {
                    Utils.SetActive(m_trPrivateMessageSend, true);
                    // The cost icon comes from the item template named by the reply's itemId.
                    m_spItemIcon.spriteName = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[info.itemId].Icon;

                    m_labItemNum.text = info.num.ToString();

                }
                else
                {
                    Utils.SetActive(m_trPrivateMessageSend, false);
                }
            }
        });
    }


	/// <summary>
	/// Set the specified player.
	/// </summary>
	/// <param name="player">Player.</param>
	public void Set(Player player)
	{
		target = player;
		m_spIcon.spriteName = Utils.GetFaceId(player.Icon);
		// When CheckTextVip is false the localized nickname format is filled with the uid instead
		// of the real name.
		m_labName.text = Utils.CheckTextVip() ? player.NickName : string.Format(Localization.Get("TEXT_PLAYERNICKNAME"), player.Uid);
		m_labUid.text = string.Format("ID:{0}",player.Uid);
		m_levelNum.text = player.VIP.ToString();
		m_spLeveIcon.spriteName = Utils.GetVipIcon(player.VIP);


        // The title id selects an achievement template; a null result hides the title sprite.
        AchieveTemplate achieveTemplate = TemplateMgr<AchieveTemplateMgr, AchieveTemplate>.Dic[player.Title];
        if (achieveTemplate != null)
        {
            Utils.SetActive(m_spIconBG, true);
            m_spIconBG.spriteName = achieveTemplate.FaceIcon;
        }
        else
        {
            Utils.SetActive(m_spIconBG, false);
        }

        // The handler captures this player; a null player or uid 0 does nothing.
        Utils.OnClick(m_trPrivateMessageSend, (o) => {
            if (player == null || player.Uid == 0)
                return;

            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIPRIVATEMESSAGE).GetComponent<UIPrivateMessage>().Target = player;
            // This popup closes right after the private-message view opens.
            OnBackEvent(null);


        },EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        SetInteractive();

    }

    private void SetInteractive()
    {
        // The cost icon and count are filled when the reply arrives, separately from the grid
        // built below.
        MonoSingleton<NetMgr>.Instance().GetInteractiveCharge((json) => {
            InteractiveChargeInfo info = new InteractiveChargeInfo((JsonObject)json);
            m_spInteractiveItemIcon.spriteName = TemplateMgr<ItemTemplateMgr, ItemTemplate>.Dic[info.itemId].Icon;
            m_labInteractiveItemNum.text = string.Format(":{0}", info.num);
        });


		// The pool is cleared before refilling, and indices start again at 0.
		mPools.Clear();
		var list = TemplateMgr<InteractiveItemTemplateMgr, InteractiveItemTemplate>.Dic.GetTotalDic;
		int i = 0;
		foreach (var item in list)
		{
			var obj = mPools.Create(i++, m_trItemsParent, Vector3.zero, item.templateId.ToString());
			obj.transform.localPosition = Vector3.zero;
			// An item is marked locked when the viewer's VIP is below its vipLevel; for example,
			// VIP 2 against vipLevel 3 gives true.
			obj.Set(item.icon, Singleton<GameMgr>.Instance().Self.VIP < item.vipLevel, item.templateId, target);
		}
		// Asks UIGrid to lay out the newly created items.
		m_trItemsParent.GetComponent<UIGrid>().repositionNow = true;
	}
}
