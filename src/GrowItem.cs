/*
 * Shows one growth-reward row: an item icon and count, a title built from equipment or skill award
 * levels, and an optional claim button whose colour and caption follow a status value. Awake finds
 * the child widgets and wires the click. InitItem must then supply the item, equipment, award type
 * and status, which RefreshData turns into the button's look and the title text. A click while the
 * status is CAN_GET asks the Equipments singleton to claim either the gun award or the skill
 * award, chosen by the stored award type; every other status only logs.
 */
using UnityEngine;
using FrameWork;

public class GrowItem : MonoBehaviour
{
    private UILabel mTitle;
    private UISprite mIcon;
    private UILabel mNum;
    private Transform mBtn;
    private UISprite mBtnBg;
    private UILabel mBtnDes;
    private GrowBtnSatues mCurStatues;
    private AWARDTYPE mCurAwardType;
    private Equipment mEquipment;
    /// <summary>
    /// Set from InitItem's isFirst. When false, the button is hidden and the title gets the fixed
    /// key text instead of a level number.
    /// </summary>
    private bool HasBtn;

    void Awake()
    {
        mTitle = transform.Find("Title").GetComponent<UILabel>();
        mIcon = transform.Find("Icon").GetComponent<UISprite>();
        mNum = transform.Find("Num").GetComponent<UILabel>();
        mBtn = transform.Find("Btn");
        mBtnBg = mBtn.GetComponent<UISprite>();
        mBtnDes = mBtn.Find("des").GetComponent<UILabel>();
        InitData();
        InitEvenLister();
    }

    void InitData()
    {
        mCurStatues = GrowBtnSatues.None;
        mCurAwardType = AWARDTYPE.NONE;
    }

    void InitEvenLister()
    {
        Utils.OnClick(mBtn, BtnOnClick, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
    void BtnOnClick(object obj)
    {
        Debuger.Log("BtnOnClick");
        if (mCurStatues == GrowBtnSatues.None)
            Debuger.Log("None");
        else if (mCurStatues == GrowBtnSatues.HAS_GET)
        {
            Debuger.Log("HAS_GET");
        }
        else if (mCurStatues == GrowBtnSatues.CAN_GET)
        {
            Debuger.Log("CAN_GET");
            // Any award type other than EQUIPMENTLEVEL, NONE included, goes to the skill claim,
            // which reads mEquipment.SKill, so InitItem must have been given equipment.
            if (mCurAwardType == AWARDTYPE.EQUIPMENTLEVEL)
            {
                Singleton<Equipments>.Instance().EquipmentGunGetAward(mEquipment.GunTemplate.ID);
            }
            else
            {
                Singleton<Equipments>.Instance().EquipmentSkillGetAward(mEquipment.GunTemplate.ID, mEquipment.SKill.ID);
            }
        }
        else if (mCurStatues == GrowBtnSatues.NOT_ATTAIN)
        {
            Debuger.Log("NOT_ATTAIN");
        }
        else if (mCurStatues == GrowBtnSatues.HAS_MAX)
        {
            Debuger.Log("HAS_MAX");
        }
    }
    public void InitItem(bool isFirst, Item item,Equipment eq, AWARDTYPE type = AWARDTYPE.NONE, GrowBtnSatues st = GrowBtnSatues.None)
    {
        HasBtn = isFirst;
        mEquipment = eq;
        mCurStatues = st;
        mCurAwardType = type;
        Utils.SetIcon(mIcon, item.ItemTemplateId, item.Num);
        mNum.text = item.Num.ToString();
        RefreshData();
    }

    void RefreshData()
    {
        ShowBtnSatues();
        if (mCurAwardType == AWARDTYPE.EQUIPMENTLEVEL)
        {
            if(HasBtn)
            {
                // The title shows the next level to claim: the last claimed level, plus one if the
                // equipment is already past it, and never below 2. Example: claimed 3 at equipment
                // level 5 gives 4; claimed 0 at level 0 gives 0, which is raised to 2.
                int realLevle = mEquipment.EquipmentGetAwardLevel;
                if (mEquipment.EquipmentLevel > mEquipment.EquipmentGetAwardLevel)
                    realLevle++;
                realLevle = Mathf.Max(2, realLevle);
                mTitle.text = string.Format(Localization.Get("TEXT_EUQIPGOW_01"), realLevle);
            }
            else
            {
                mTitle.text = "TEXT_EUQIPGOW_02";
            }
        }
        else
        {
            if (HasBtn)
            {
                // Same rule for skills. The claimed level comes from the template of
                // SkillGetAwardID, and the floor is one above the skill's minlevel. Example:
                // claimed 2, skill level 4, minlevel 1 gives 3.
                int realLevle = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[mEquipment.SkillGetAwardID].level;
                if (mEquipment.SKill.level > TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[mEquipment.SkillGetAwardID].level)
                    realLevle++;
                realLevle = Mathf.Max(mEquipment.SKill.minlevel + 1, realLevle);
                mTitle.text = string.Format(Localization.Get("TEXT_EUQIPGOW_03"), realLevle);
            }
            else
            {
                mTitle.text = "TEXT_EUQIPGOW_02";
            }
        }
    }
    void ShowBtnSatues()
    {
        // Returning early leaves the sprite and caption from the previous status in place. The
        // None status also keeps them unchanged while still showing the button.
        if (!HasBtn)
        {
            Utils.SetActive(mBtn, false);
            return;
        }
        Utils.SetActive(mBtn, true);
        if (mCurStatues == GrowBtnSatues.None)
        {
        }
        else if (mCurStatues == GrowBtnSatues.HAS_GET)
        {
            mBtnBg.spriteName = "btn_green";
            mBtnDes.text = "TEXT_EUQIPGOW_04";
        }
        else if (mCurStatues == GrowBtnSatues.CAN_GET)
        {
            mBtnBg.spriteName = "btn_yellow";
            mBtnDes.text = "TEXT_EUQIPGOW_05";
        }
        else if (mCurStatues == GrowBtnSatues.NOT_ATTAIN)
        {
            mBtnBg.spriteName = "btn_blue";
            mBtnDes.text = "TEXT_EUQIPGOW_06";
            Debuger.Log("NOT_ATTAIN_GET");
        }
        else if (mCurStatues == GrowBtnSatues.HAS_MAX)
        {
            mBtnBg.spriteName = "btn_yellow";
            mBtnDes.text = "TEXT_EUQIPGOW_07";
            Debuger.Log("NHAS_MAX_GET");
        }
    }
}
