/*
 * Builds a scrollable list of equipment entries from Equipments.Instance().Data and keeps each
 * entry's name, level, stars, skill panel, preview model, red dot and action button in step with
 * that equipment. UIEquipmentsView creates one pooled UIEquipmentItem per equipment, keyed by its
 * gun template ID. It re-initializes a single item when a UINotify_Equipment_State message carries
 * an Equipment. Each item refreshes through SetInfo when initialized, when re-enabled after
 * initialization, and on UINotify_Change_Info, which the view broadcasts when it is disabled.
 * Stars and the preview model are built only during the first SetInfo, guarded by isInit.
 */
using FrameWork;
using UnityEngine;

/// <summary>
/// 枪支Item
/// </summary>
public class UIEquipmentItem : MonoBehaviour
{
    /// <summary>
    /// Assigned only by InitEquipment and read by every refresh and click handler; it stays null
    /// until InitEquipment runs.
    /// </summary>
    private Equipment m_equipment;
    /// <summary>
    /// Set at the end of the first SetInfo; afterwards SetStar and SetGunPref return early so later
    /// refreshes do not add stars or clone the model again.
    /// </summary>
    private bool isInit;

    private UIGrid m_stars;
    private UILabel m_name;
    private UILabel m_Level;
    private Transform m_button;
    private Transform m_equipped;
    private Transform m_gunParent;
    /// <summary>
    /// Prefab that SetStar instantiates under m_stars, once for each missing star.
    /// </summary>
    public GameObject m_starPref;

    private UISprite mUISpriteSkillInfo;
    private UILabel mUILabelSkillLevel;
    private UISprite mUISpriteSkillIcon;
    private UISprite mUISpriteSkillLock;
    private UILabel mUILabelSkillRate;
    private UILabel mUILabelSkillName;
    private Transform mNew;

    private void Awake()
    {
        m_stars = transform.Find("Stars").GetComponent<UIGrid>();
        m_name = transform.Find("Name").GetComponent<UILabel>();

        m_gunParent = transform.Find("EquipmentPref");

        m_button = transform.Find("Button");
        m_equipped = transform.Find("Equipped");
        m_Level = transform.Find("Level").GetComponent<UILabel>();

        #region 技能界面字段初始化

        mUISpriteSkillInfo = transform.Find("Skill/PriSkillInfo").GetComponent<UISprite>();
        mUILabelSkillLevel = transform.Find("Skill/PriSkillLevel").GetComponent<UILabel>();
        mUISpriteSkillIcon = transform.Find("Skill/PriSkillIcon").GetComponent<UISprite>();
        mUISpriteSkillLock = transform.Find("Skill/PriSkillIcon/PriSkillLock").GetComponent<UISprite>();
        mUILabelSkillRate = transform.Find("Skill/PriSkillRate").GetComponent<UILabel>();
        mUILabelSkillName = transform.Find("Skill/PriSkillName").GetComponent<UILabel>();
        mNew = transform.Find("Skill/PriSkillInfo/new");

        #endregion

        Utils.Register(UIGameMsgType.UINotify_Change_Info, this, OnChangeInfo);

        Listener();
    }

    private void OnEnable()
    {
        // OnEnable can run before InitEquipment has assigned an equipment, so the refresh is
        // skipped until then.
        if (m_equipment != null) SetInfo(m_equipment);
    }

    private void Listener()
    {
        UIEventListener.Get(m_button.gameObject).onClick = OnOpration;

        // The preview model gets the same click handler in SetGunPref, so both open the forge
        // detail.
        Utils.OnClick(mUISpriteSkillInfo.transform, OpenEuqipDetail);
    }

    private void OnChangeInfo(object obj)
    {
        // Inactive items skip the broadcast; OnEnable refreshes them when they are shown again.
        if (!transform.gameObject.activeInHierarchy) return;
        SetInfo(m_equipment);
    }

    private void OpenEuqipDetail(GameObject go)
    {
        // Opens the forge view for this gun's template ID, then sends false on
        // UINotify_Equipment_View.
        Utils.Notify(UIGameMsgType.UINotigy_Open_Forge_View, m_equipment.GunTemplate.ID);
        Utils.Notify(UIGameMsgType.UINotify_Equipment_View, false);
    }

    private void OnOpration(object bt)
    {
        // NotHave buys, or opens the activity view when gunPrefId is 3. AlreadyHava switches to
        // this equipment. Equipped does nothing here.
        if (m_equipment.EquipmentState == EquipmentState.NotHave)
        {
            if (m_equipment.GunTemplate.gunPrefId == 3)
            {
                Utils.Notify(UIGameMsgType.UINotify_OPen_Avtivity_View, null);
                return;
            }

            // The first element of the buy callback's result is cast to EquipmentState and applied
            // through SetState only, without a full SetInfo.
            Equipments.Instance().BuyEquipment(m_equipment.GunTemplate.ID, (st) => SetState((EquipmentState)st[0]));
        }
        else if (m_equipment.EquipmentState == EquipmentState.AlreadyHava)
        {
            Equipments.Instance().ChangeEquipment(m_equipment.GunTemplate.ID);
        }
    }

    public void InitEquipment(Equipment eq)
    {
        if (eq == null)
        {
            // A null equipment removes the whole item GameObject immediately instead of leaving an
            // empty entry.
            DestroyImmediate(this.gameObject);
            return;
        }

        m_equipment = eq;
        SetInfo(eq);
    }

    private void SetInfo(Equipment eq)
    {
        // isInit is set last, so SetStar and SetGunPref see false only during the first call.
        m_name.text = eq.IemTemplate.Name;
        m_Level.text = string.Format("{0}/{1}", eq.EquipmentLevel, eq.GunTemplate.maxLevel);
        SetStar(eq.GunTemplate.star);
        SetState(eq.EquipmentState);
        SetSkill(eq);
        SetGunPref(eq.GunTemplate.gunPath);
        setNews(eq);
        isInit = true;
    }

    //红点设置
    private void setNews(Equipment eq)
    {
        var state = Equipments.Instance().EuipmentCanLevelUpOrForge(eq);
        // Any result other than NOT_LEVELUPANDFORGE shows the "new" marker.
        if (state == EquipmentStates.NOT_LEVELUPANDFORGE)//如果没有任何东西显示，则关闭
            Utils.SetActive(mNew, false);
        else
            Utils.SetActive(mNew, true);
    }

    private void SetSkill(Equipment eq)
    {
        mUILabelSkillLevel.text = eq.SKill.level.ToString();
        mUISpriteSkillIcon.spriteName = eq.SKill.skillIcon;
        // The lock shows while unlockLevel is above the equipment level: unlockLevel 5 at level 3
        // shows it, and at level 5 hides it.
        Utils.SetActive(mUISpriteSkillLock, eq.SKill.unlockLevel > eq.EquipmentLevel);
        mUILabelSkillRate.text = eq.SKill.skillBet.ToString();
        mUILabelSkillName.text = eq.SKill.name;
    }

    private void SetGunPref(string path)
    {
        if (isInit) return;

        // Clones the gun prefab at local zero under m_gunParent as a display copy. Its UIBarrel
        // component is destroyed, and the PlussGun and RedusGun children and any rage skill slider
        // are hidden.
        var gunpref = Utils.Clone(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(path), m_gunParent, Vector3.zero);

        DestroyImmediate(gunpref.GetComponent<UIBarrel>());

        Utils.OnClick(gunpref.transform, OpenEuqipDetail);

        gunpref.localScale = Vector3.one * 0.9f;

        Utils.SetActive(gunpref, true);
        Utils.SetActive(gunpref.Find("PlussGun"), false);
        Utils.SetActive(gunpref.Find("RedusGun"), false);
        var rageslider = gunpref.GetComponentInChildren<UIRageSkillSlider>();

        if (rageslider)
            Utils.SetActive(rageslider, false);
    }

    private void SetState(EquipmentState state)
    {
        m_equipped.gameObject.SetActive(state == EquipmentState.Equipped);
        // Walks every enum value from NotHave to Equipped, and expects a child of m_button named
        // exactly after each value. Only the child matching the state is shown; Equipped and
        // AlreadyHava get localized state text, while NotHave shows the template's approach text.
        for (var i = EquipmentState.NotHave; i <= EquipmentState.Equipped; i++)
        {
            if (i == state)
            {
                var t = m_button.Find(i.ToString());
                t.gameObject.SetActive(true);
                var label = t.Find("State").GetComponent<UILabel>();
                if (state == EquipmentState.Equipped)
                    label.text = Localization.Get(state.ToString());
                else if (state == EquipmentState.AlreadyHava)
                    label.text = Localization.Get(state.ToString());
                else
                    label.text = m_equipment.GunTemplate.approach;
            }
            else
                m_button.Find(i.ToString()).gameObject.SetActive(false);
        }
    }

    private void SetStar(int level)
    {
        if (isInit)
            return;
        // Starts from the existing child count, so only missing stars are added: with 2 present
        // and star 5, three are instantiated. Surplus stars are not removed.
        for (var i = m_stars.GetChildList().Count; i < level; i++)
        {
            var go = Instantiate(m_starPref) as GameObject;
            go.transform.parent = m_stars.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
        m_stars.repositionNow = true;
    }
}

/// <summary>
/// 枪支购买界面
/// </summary>
public class UIEquipmentsView : UIPopView
{
    private Transform m_transform;
    private Transform m_container;
    private Transform m_cancel;
    private UIScrollView m_scrollview;
    private UIGrid m_grid;
    public GameObject m_equipmentPref;

    /// <summary>
    /// Pool keyed by the gun template ID as a string; OnFreshState indexes it with the same key.
    /// </summary>
    private Utils.SimplePool<UIEquipmentItem> m_pool;

    private void Awake()
    {
        m_transform = transform;
        m_pool = new Utils.SimplePool<UIEquipmentItem>(m_equipmentPref.transform);
        m_container = m_transform.Find("EquipmentList");
        m_cancel = m_transform.Find("Frame/Cancel");
        m_scrollview = m_container.Find("View").GetComponent<UIScrollView>();
        m_grid = m_container.Find("View/Grid").GetComponent<UIGrid>();

        // The custom sort compares child names as integers.
        m_grid.sorting = UIGrid.Sorting.Custom;
        m_grid.onCustomSort = SortingByLevel;

        Listner();
    }

    private void Listner()
    {
        GameMgr.Instance().Register(UIGameMsgType.UINotify_Equipment_State, this, OnFreshState);
        Utils.OnClick(m_cancel, OnBackEvent);
    }

    private void Start()
    {
        Instantiate();
    }

    private void OnFreshState(object obj)
    {
        if (!gameObject.activeInHierarchy) return;
        // The payload must be an Equipment whose ID already has a pooled item, because the pool is
        // indexed directly.
        if (obj == null) return;

        m_pool[((Equipment)obj).GunTemplate.ID.ToString()].InitEquipment((Equipment)obj);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        m_scrollview.ResetPosition();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        // When the view closes, every UIEquipmentItem still active in the hierarchy refreshes
        // through OnChangeInfo.
        GameMgr.Instance().Notify(UIGameMsgType.UINotify_Change_Info, null);
    }

    protected override void OnBackEvent(object obj)
    {
        base.OnBackEvent(obj);
    }

    //为了按等级排序， 从大到小
    private int SortingByLevel(Transform a, Transform b)
    {
        // Negating the comparison gives descending order: for names "3" and "7", 3.CompareTo(7) is
        // -1, negated to 1, so "7" comes first. Every child name must parse as an integer.
        return -int.Parse(a.name.ToString()).CompareTo(int.Parse(b.name.ToString()));
    }

    /// <summary>
    /// Runs once from Start, after Awake has built the pool, creating one item per entry in Data,
    /// then repositions the grid and resets the scroll.
    /// </summary>
    private void Instantiate()
    {
        foreach (var equipment in Equipments.Instance().Data.Values)
        {
            // Keyed by template ID; the fourth argument is the template order as text, matching
            // the integer names that SortingByLevel parses.
            var item = m_pool.Create(equipment.GunTemplate.ID.ToString(), m_grid.transform, Vector3.zero, equipment.GunTemplate.order.ToString());
            item.InitEquipment(equipment);
        }
        m_grid.repositionNow = true;
        m_scrollview.ResetPosition();
    }
}
