/*
 * Drives a skill upgrade panel for one equipment: name, icon, level, current bonus, next-level
 * gain, required materials, and a forge button whose look shows whether the skill is locked,
 * maxed, affordable or short of materials. InitSkillForgeData fills all of this from the equipment
 * and the skill templates. It reruns when a new-item notification names one of five material ids,
 * so bag changes update the affordability state. The forge button sends the upgrade request to the
 * Equipments singleton, holding the skill icon opens a skill popup and releasing closes it, and a
 * timed tip appears when the notification flag is passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrameWork;

public class SkillForgeItem : MonoBehaviour
{
    //技能图标
    private UISprite mSkillIconR;
    //技能名称
    private UILabel mSkillName;
    //技能等级
    private UILabel mSkillLevel;
    //当前技能加成
    private UILabel mCurLvelRate;
    //下一技能加成
    private UILabel mNextLevel;
    //下一技能加成值
    private UILabel mNextLevelRate;
    //强化按钮
    private UISprite mForgeBtn;
    //强化按钮缩放
    private TweenScale mForgeButnTs;
    //强化按钮文字
    private UILabel mForgeLabel;
    //当前枪械数据
    private Equipment mCurEquipment;
    //技能锁
    private Transform mSkilllLock;
    //强化材料容器
    private Transform mGrid;
    //左侧图标闪光
    private ParticleLayer mCanUpLevel;
    //成功强化提示
    private UILabel mSkillLevelUpDes;
    //强化提示
    private GameObject mSkillLevelUpTip;
    //顶层粒子
    private Transform ParticLayer;
    //子物体粒子
    private ParticleLayer[] mLineParticLayer;
    //材料字典
    private Dictionary<int, Transform> mMaterDic = new Dictionary<int, Transform>();
    void Awake()
    {
        mSkillIconR = transform.Find("SkillContent/skillIcon").GetComponent<UISprite>();
        mSkillName = transform.Find("SkillContent/skillName").GetComponent<UILabel>();
        mSkillLevel = transform.Find("SkillContent/skillName/skillLevel").GetComponent<UILabel>();
        mCurLvelRate = transform.Find("SkillContent/Other/SkillUp").GetComponent<UILabel>();
        mNextLevel = transform.Find("SkillContent/Other/NextForeLevel/PriForeNextLevel").GetComponent<UILabel>();
        mNextLevelRate = transform.Find("SkillContent/Other/PriSkillUp").GetComponent<UILabel>();
        mForgeBtn = transform.Find("SkillContent/Other/forginUp").GetComponent<UISprite>();
        mForgeButnTs = mForgeBtn.GetComponent<TweenScale>();
        mForgeLabel = transform.Find("SkillContent/Other/forginUp/Name").GetComponent<UILabel>();
        mGrid = transform.Find("SkillContent/LevelUpMaterialsGid").transform;
        mSkilllLock = transform.Find("SkillContent/skillIcon/skillLock").transform;
        mCanUpLevel=transform.Find("SkillContent/skillIcon/VFX_hecheng1").GetComponent<ParticleLayer>();
        mLineParticLayer =transform.Find("SkillContent/Other").GetComponentsInChildren<ParticleLayer>();
        ParticLayer=transform.Find("SkillContent/Other/BG");
        mSkillLevelUpDes = transform.Find("SkillContent/Tip/Label").GetComponent<UILabel>();
        mSkillLevelUpTip = transform.Find("SkillContent/Tip").gameObject;
        GetMaterGridChild();
        EvenListerIntit();
    }

    //重置数据
    void ResetData()
    {
        // CloseTips was started by name, so it can be stopped by name here. Without this, an
        // earlier run would hide a newly shown tip before its four seconds end.
        if (mSkillLevelUpTip.activeSelf)
        {
            StopCoroutine("CloseTips");
        }
        mSkillLevelUpTip.SetActive(false);        
    }

    //初始化材料品质
    void GetMaterGridChild()
    {
        for (int i = 0; i < mGrid.childCount; i++)
        {
            // Each material slot is keyed by its child object's name parsed as an integer item id.
            // Two slots with the same id make Dictionary.Add throw during Awake.
            mMaterDic.Add(Utils.TryParseInt(mGrid.GetChild(i).gameObject.name), mGrid.GetChild(i));
        }
    }

    void EvenListerIntit()
    {
        //强化按钮
        Utils.OnClick(mForgeBtn.transform, ForgeLevelUP, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        //技能icon事件
        UIEventListener.Get(mSkillIconR.gameObject).onPress = ShowTips;
        Utils.Register(UIGameMsgType.UINotify_New_Item,this, RefreshItem);
    }

    void RefreshItem(object obj)
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (obj == null)
            return;
        if (mCurEquipment == null)
            return;
        // The notification payload is cast to int, so it must be an item id. Only ids 4201 to 4205
        // cause a redraw, and the redraw passes false, so no level-up tip appears.
        int itemId = (int)obj;
        if (itemId != 4201 && itemId != 4202 && itemId != 4203 && itemId != 4204 && itemId != 4205)
            return;
        InitSkillForgeData(mCurEquipment, false);
    }

    //显示技能Tips
    void ShowTips(GameObject go, bool b)
    {
        if (b)
        {
            MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UISKILLPOP).GetComponent<UISkillPop>().Set(mCurEquipment);
        }
        else
        {
            MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.UISKILLPOP);
        }
    }

    //技能升级
    void SkillLevelUp(object obj)
    {
        // obj is InitSkillForgeData's isFormNotif flag. The tip text reads the skill name and
        // bonus after mCurEquipment has already been replaced.
        if ((bool)obj)
        {
            StartCoroutine("CloseTips");
            mSkillLevelUpDes.text = string.Format(Localization.Get("SKILLDESC_18"), mCurEquipment.SKill.name, mCurEquipment.SKill.skillBet.ToString());
        }
    }
    IEnumerator CloseTips()
    {
        mSkillLevelUpTip.SetActive(true);
        yield return new WaitForSeconds(4.0f);
        mSkillLevelUpTip.SetActive(false);
    }
    //技能强化
    void ForgeLevelUP(GameObject obj)
    {
        // Nothing on the panel changes here; it updates only when InitSkillForgeData is called
        // again.
        Singleton<Equipments>.Instance().EquipmentsSkillLevelUp(mCurEquipment.GunTemplate.ID, mCurEquipment.SKill.ID);
    }

    //初始化当前技能界面
    public void InitSkillForgeData(Equipment eq, bool isFormNotif = false)
    {
        ResetData();
        mCurEquipment = eq;
        mSkillName.text = eq.SKill.name;
        mSkillIconR.spriteName = eq.SKill.skillIcon;
        mSkillLevel.text = eq.SKill.level.ToString();
        // The lock shows while the equipment level is below the skill's unlock level. The branches
        // below pick a button state: maxed (grey, no pulse), upgradable (pulsing when
        // SkillCanLevelUp holds, still otherwise), or locked (grey, no pulse).
        mSkilllLock.gameObject.SetActive(eq.SKill.unlockLevel>eq.EquipmentLevel);
        if (eq.SKill.unlockLevel <= eq.EquipmentLevel)
        {
            if (eq.SKill.maxlevel == eq.SKill.level)
            {
                mForgeBtn.color = Define.Gray;
                mForgeLabel.text = "TEXT_EUQIPGOW_07";
                mForgeLabel.color = Color.black;
                mForgeButnTs.ResetToBeginning();
                mForgeButnTs.enabled = false;                
            }
            else
            {
                mForgeBtn.color = Color.white;
                mForgeLabel.color = Define.Green;
                if (SkillCanLevelUp(eq))
                {
                    mForgeLabel.text = "TEXT_EUQIPGOW_10";
                    mForgeButnTs.Replay();            
                }
                else
                {
                    mForgeLabel.text = "TEXT_EUQIPGOW_11";
                    mForgeButnTs.ResetToBeginning();
                    mForgeButnTs.enabled = false;                   
                }
            }
        }
        else
        {
            mForgeBtn.color = Define.Gray;
            mForgeLabel.color = Color.black;
            mForgeLabel.text = "TEXT_EUQIPGOW_09";
            mForgeButnTs.ResetToBeginning(); 
            mForgeButnTs.enabled = false;
            
        }
        //初始化属性
        int nextSkillId = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[eq.SKill.ID].nextSkillId;
        mNextLevel.text = nextSkillId <= -1 ? eq.SKill.level.ToString() : TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[nextSkillId].level.ToString();
        Utils.SetActive(mNextLevelRate.transform, TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[nextSkillId <= -1 ? eq.SKill.ID : nextSkillId] != null);
        mNextLevelRate.text = nextSkillId <= -1 ? "TEXT_EUQIPGOW_08" : "+" + (TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[nextSkillId].skillBet - eq.SKill.skillBet).ToString();
        mCurLvelRate.text = eq.SKill.skillBet.ToString();
        //隐藏材料
        Utils.ForEach(mMaterDic, (k, v) =>
        {
            // Every slot is first reset to a zero count, so materials the new level does not need
            // are cleared from a previous skill's display.
            mMaterDic[Utils.TryParseInt(k)].GetComponent<ForgeMaterialItem>().RestData(new Item(Utils.TryParseInt(k),0));
        });
        //初始化材料
        Utils.ForEach(TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[nextSkillId <= -1 ? eq.SKill.ID : nextSkillId].upgrade, (k, v) =>
        {
            // Upgrade entries with no matching slot in the grid are skipped here, but
            // SkillCanLevelUp still checks them against the bag.
            if (mMaterDic.ContainsKey(Utils.TryParseInt(k)))
            {
                mMaterDic[Utils.TryParseInt(k)].GetComponent<ForgeMaterialItem>().InitItem(new Item(Utils.TryParseInt(k), Utils.TryParseInt(v)));
            }
        });
        SkillLevelUp(isFormNotif);
    }

    bool SkillCanLevelUp(Equipment eq)
    {
        int nextSkillId = TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[eq.SKill.ID].nextSkillId;
        bool CanlLevelUp = true;
        Utils.ForEach(TemplateMgr<SkillTemplateMgr, SkillTemplate>.Dic[nextSkillId <= -1 ? eq.SKill.ID : nextSkillId].upgrade,
                    (k, v) =>
                    {
                        // Any single material with fewer bag items than required makes the result
                        // false. An empty upgrade list leaves it true.
                        if (Singleton<Bag>.Instance().GetItemNum(Utils.TryParseInt(k)) < Utils.TryParseInt(v))
                        {
                            CanlLevelUp = false;
                        }
                    });
        return CanlLevelUp;
    }
}
