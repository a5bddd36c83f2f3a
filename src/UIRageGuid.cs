/*
 * Rage skill guide popup with three steps, chosen by the "times" value given to Init. Step 1
 * centers the popup and shows the skill's icon and name. Steps 2 and 3 place it at a world
 * position read from the json and start a 10 second timeout that Update checks. Clicking m_Box
 * closes the guide and opens the rage skill view in one of two ways. The first time for
 * KUANG_NU_FEI_DAN, the click is recorded per account through RageGuideMgr; otherwise the current
 * skill is flagged isSkipGuide and a refresh is broadcast. Awake fills the fields from NguiBuf, so
 * it must run before Init.
 */
using UnityEngine;

public class UIRageGuid : UIPopBase
{
    [NguiBufField(0)]
    Transform m_Box;
    [NguiBufField(1)]
    UISprite m_Icon;
    [NguiBufField(2)]
    UILabel m_Label;
    [NguiBufField(3)]
    Transform m_FirstGuide;
    [NguiBufField(4)]
    Transform m_SecondGuide;
    [NguiBufField(5)]
    Transform m_SecondBox;
    [NguiBufField(6)]
    Transform m_ThirdGuide;

    /// <summary>
    /// Time.time when step 2 or 3 opened; Update measures the timeout from it.
    /// </summary>
    float lastTime;
    /// <summary>
    /// Guide step from the json "times" key; -1 when missing, in which case Init toggles no panel.
    /// </summary>
    int m_time;
    EN_RAGESKILL_TYPE m_Type;

    void Awake()
    {
        NguiBuf.Instance.DeSerilize(this, gameObject);
        Utils.OnClick(m_Box, (o) =>
        {
            Utils.Notify(FrameWork.UIGameMsgType.UINotify_Close_RageGuide);
            string str = "rageGuide_UI";
            // The "rageGuide_UI" record is kept per uid. The first-time branch runs only while no
            // record exists and the type is KUANG_NU_FEI_DAN, and it writes the record, so later
            // clicks take the else branch.
            if (!Singleton<RageGuideMgr>.Instance().CheckAcount(str, Singleton<GameMgr>.Instance().Self.Uid) && m_Type == EN_RAGESKILL_TYPE.KUANG_NU_FEI_DAN)
            {
                Utils.Notify(FrameWork.UIGameMsgType.UINotify_Open_RageSkill_View, m_Type);
                Singleton<RageGuideMgr>.Instance().SetGuideData(str, Singleton<GameMgr>.Instance().Self.Uid);
            }
            else
            {
                Utils.Notify(FrameWork.UIGameMsgType.UINotify_Open_RageSkill_View);
                // The flagged skill is broadcast to the UIRageSingleSkill listeners, whose
                // matching entry re-runs Init with isSkipGuide and forces its toggle to SELECT.
                SinglRageSkill SelfSkill = Singleton<RageSkillMgr>.Instance().Get(m_Type);
                SelfSkill.isSkipGuide = true;
                Utils.Notify(FrameWork.UIGameMsgType.UINotify_Refresh_RageSkill, SelfSkill);
            }

            OnClose();
        }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

    void Update()
    {
        // Step 1 never times out. For example, with lastTime 3.0 the close notice is sent from
        // Time.time 13.1 on, on every frame until the popup closes.
        if (gameObject.activeInHierarchy && m_time!=1)
            if (Time.time - lastTime > 10.0f)
                Utils.Notify(FrameWork.UIGameMsgType.UINotify_Close_RageGuide);
    }

    public void Init(SimpleJson.JsonObject json)
    {
        // Self.CurRageSkill must be non-null here, because its type is read before the step is
        // checked.
        m_Type = Singleton<GameMgr>.Instance().Self.CurRageSkill.type;
        m_time = Utils.GetInt(json, "times", -1);
        if (m_time == 1)
        {
            transform.localPosition = new Vector3(0, 0, 0);
            Utils.SetActive(m_FirstGuide, true);
            Utils.SetActive(m_SecondGuide, false);
            Utils.SetActive(m_ThirdGuide, false);

            int typeTemplateID = Utils.GetInt(json, "ID", -1);
            // The json ID is scaled by 1000. For ID 3, m_Type becomes 3000 and the level 1
            // template key is 3001.
            m_Type = (EN_RAGESKILL_TYPE)(typeTemplateID * 1000);
            RageSkillTemplate ragetempl = FrameWork.TemplateMgr<RageSkillTemplateMgr, RageSkillTemplate>.Dic[typeTemplateID * 1000 + 1];
            if (ragetempl != null)
            {
                m_Icon.spriteName = ragetempl.SkillIcon;

                m_Label.text = string.Format(Localization.Get("TEXT_RAGEGUIDE_007"), ragetempl.Name);
            }
        }
        else if (m_time == 2)
        {
            lastTime = Time.time;
            Utils.SetActive(m_FirstGuide, false);
            Utils.SetActive(m_SecondGuide, true);
            Utils.SetActive(m_ThirdGuide, false);
            transform.position = new Vector3(
                Utils.GetFloat(json, "x", 0f),
                Utils.GetFloat(json, "y", 0f),
                Utils.GetFloat(json, "z", 0f));
            Utils.OnClick(m_SecondBox, (o) =>
            {
                Utils.Notify(FrameWork.UIGameMsgType.UINotify_Close_RageGuide);
            }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        }
        else if (m_time == 3)
        {
            // The panel is set two above the given depth so it draws over it; -1 keeps the current
            // depth.
            int depth = Utils.GetInt(json, "depth",-1);
            if (depth != -1)
                transform.GetComponent<UIPanel>().depth = depth + 2;

            lastTime = Time.time;
            Utils.SetActive(m_FirstGuide, false);
            Utils.SetActive(m_SecondGuide, false);
            Utils.SetActive(m_ThirdGuide, true);
            transform.position = new Vector3(
                Utils.GetFloat(json, "x", 0f),
                Utils.GetFloat(json, "y", 0f),
                Utils.GetFloat(json, "z", 0f));
        }
    }
}
