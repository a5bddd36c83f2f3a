/*
 * Drives the popup shown after an equipment level-up, a skill level-up or a rage skill upgrade.
 * InitForgePopView or InitRageView resets the shared row list, dictionary and grid, picks the
 * stats that changed, clones one ForgePopModel row per stat under the grid and repositions it. The
 * confirm button closes the popup through OnCloseView, which runs the stored callback and, if a
 * rage unlock payload was passed in, then asks for the rage guide.
 */
using FrameWork;
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;


public class ForgePopView : UIPopBase {
    UILabel mTitleName;//名称
    UILabel mDes;//说明
    Transform mItemTf;//物品
    Transform mSureBtn;//确认按钮
    public Transform mTFModel;//属性prefab
    UIGrid mGrid;
    //属性容器
    Dictionary<string, Transform> mAuttitudeDic = new Dictionary<string, Transform>();

    /// <summary>
    /// Stat localization keys to show, in display order; each init call rebuilds this list, and
    /// because the dictionary is cleared alongside it, each key is added there at most once per
    /// call.
    /// </summary>
    List<string> mAuttitudeList = new List<string>();

    Action m_SureAction;

    Equipment mCurEquipment;
    RageSkillTemplate m_RageSkill;

    /// <summary>
    /// Set by InitForgePopView when an unlock payload is given and cleared after the guide
    /// notification, so the guide is requested once per payload.
    /// </summary>
    bool m_isRageUnlock = false;
    int m_RageUnlockId;
    /// <summary>
    /// Awake Init
    /// </summary>
    void Awake()
    {
        mTitleName = transform.Find("Title").GetComponent<UILabel>();
        mItemTf = transform.Find("Go/item");
        mSureBtn = transform.Find("SureBtn");
        mGrid = transform.Find("Auttitudes/Grid").GetComponent<UIGrid>();
        mDes = transform.Find("DES").GetComponent<UILabel>();
        Utils.OnClick(mSureBtn, OnCloseView, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        InitView();
    }
    /// <summary>
    /// 关闭界面回调
    /// </summary>
    /// <param name="obj"></param>
    void OnCloseView(object obj)
    {
        // Order matters here: the rows and the UI are torn down before the confirm callback runs,
        // and the rage guide is requested last.
        Utils.DestoryAllChild(mGrid.transform);
        MonoSingleton<UIMgr>.Instance().DestoryUI(EN_UI_TYPE.FORGEPOP);
        if (m_SureAction != null)
            m_SureAction();
        OnClose(0f);
        if (m_isRageUnlock)
        {
            JsonObject js = new JsonObject();
            js["times"] = 1;
            js["ID"] = m_RageUnlockId;
            Utils.Notify(UIGameMsgType.UINotify_Open_RageGuide, js);
            m_isRageUnlock = false;
        }
    }

    void InitView()
    {
        mAuttitudeList.Clear();
    }
    /// <summary>
    /// 初始化界面
    /// </summary>
    /// <param name="eq"></param>
    /// <param name="type"></param>
    public void InitForgePopView(Equipment eq, EN_FORGEPOP_TYPE type, Action action = null, JsonObject RageUnlockJs = null)
    {
        // All per-call state is cleared first because the same view can be initialised more than
        // once.
        mAuttitudeList.Clear();
        m_SureAction = null;
        Utils.DestoryAllChild(mGrid.transform);
        mAuttitudeDic.Clear();
        mCurEquipment = eq;
        isPlaying = true;
        m_SureAction = action;

        if (type == EN_FORGEPOP_TYPE.EQUIPMENTLEVELUP)
        {
            mTitleName.text = (string.Format(Localization.Get("TEXT_FORGEPOP_02"), mCurEquipment.EquipmentLevel));
            // A row is added only for stats whose value differs from the previous level, in fixed
            // order 1 to 6; a level-up that changes nothing leaves the grid empty.
            if (eq.Attitude.speed - eq.TheLastLevelAttitude.speed != 0)
                mAuttitudeList.Add("UID_GUNDESC_1");
            if (eq.Attitude.expAdd - eq.TheLastLevelAttitude.expAdd != 0)
                mAuttitudeList.Add("UID_GUNDESC_2");
            if (eq.Attitude.critical - eq.TheLastLevelAttitude.critical != 0)
                mAuttitudeList.Add("UID_GUNDESC_3");
            if (eq.Attitude.socreAdd - eq.TheLastLevelAttitude.socreAdd != 0)
                mAuttitudeList.Add("UID_GUNDESC_4");
            if (eq.Attitude.maxLimitAdd - eq.TheLastLevelAttitude.maxLimitAdd != 0)
                mAuttitudeList.Add("UID_GUNDESC_5");
            if (eq.Attitude.dropAdd - eq.TheLastLevelAttitude.dropAdd != 0)
                mAuttitudeList.Add("UID_GUNDESC_6");
            mDes.text = Localization.Get("TEXT_FORGE_POP_DES1");
        }
        else if (type == EN_FORGEPOP_TYPE.SKILLLEVELUP)
        {
            mTitleName.text = (string.Format(Localization.Get("TEXT_FORGEPOP_01"), (mCurEquipment.SKill.level)));
            // A skill level-up always shows exactly one row, for the skill multiplier.
            mAuttitudeList.Add("UID_GUNDESC_7");
            mDes.text = Localization.Get("TEXT_FORGE_POP_DES2");
        }
        // index is post-incremented, so the first row is cloned with Vector3.down × 1 and gets
        // index 2, and the second with × 2 and index 3; ForgePopModel turns that index into its
        // stagger delay.
        int index = 1;
        mAuttitudeList.ForEach(v =>
        {
            Debuger.Log("描述名称：" + v);
            Transform tf = Utils.Clone(mTFModel, mGrid.transform, Vector3.down * index++);
            tf.name = v;
            tf.GetComponent<ForgePopModel>().InitPopModel(eq, v, index, mAuttitudeList.Count);
            mAuttitudeDic.Add(v, tf);
        });
        // Each payload key is parsed as an int in turn, so m_RageUnlockId keeps the one parsed
        // last; the payload's values are not read.
        m_isRageUnlock = RageUnlockJs != null;
        if (RageUnlockJs != null)
        {
            Utils.ForEach(RageUnlockJs, (k, v) =>
            {
                m_RageUnlockId = Utils.TryParseInt(k);
            });
        }
        mGrid.Reposition();
    }

    public void InitRageView(RageSkillTemplate rageSkill, Action action = null)
    {
        Debuger.Log("----InitRageView-------");
        mAuttitudeList.Clear();
        m_SureAction = null;
        Utils.DestoryAllChild(mGrid.transform);
        mAuttitudeDic.Clear();
        m_RageSkill = rageSkill;
        isPlaying = true;
        m_SureAction = action;
        // Uses the same baseline lookup as ForgePopModel.SetRageAuttitude, so the rows chosen here
        // and the values they show compare the same two templates.
        RageSkillTemplate curRageSkill = TemplateMgr<RageSkillTemplateMgr, RageSkillTemplate>.Dic[((int)rageSkill.Type) + rageSkill.level - 1];
        if (rageSkill != null && curRageSkill != null)
        {
            // Only changed rage stats get a row; the title and description are set only when both
            // templates are present.
            if (rageSkill.SkillLastTime - curRageSkill.SkillLastTime != 0)
                mAuttitudeList.Add("UID_RAGEDESC_1");
            if (rageSkill.Energy - curRageSkill.Energy != 0)
                mAuttitudeList.Add("UID_RAGEDESC_2");
            if (rageSkill.BulletRange - curRageSkill.BulletRange != 0)
                mAuttitudeList.Add("UID_RAGEDESC_3");
            if (rageSkill.SkillParam - curRageSkill.SkillParam != 0)
                mAuttitudeList.Add("UID_RAGEDESC_4");
            mDes.text = Localization.Get("TEXT_FORGE_POP_DES3");
            mTitleName.text = (string.Format(Localization.Get("TEXT_FORGEPOP_03"), rageSkill.Name, rageSkill.level));
        }
        int index = 1;
        mAuttitudeList.ForEach(v =>
        {
            Debuger.Log("描述名称：" + v);
            Transform tf = Utils.Clone(mTFModel, mGrid.transform, Vector3.down * index++);
            tf.name = v;
            tf.GetComponent<ForgePopModel>().InitRagePopModel(rageSkill, v, index, mAuttitudeList.Count);
            mAuttitudeDic.Add(v, tf);
        });

        mGrid.Reposition();
    }

}
