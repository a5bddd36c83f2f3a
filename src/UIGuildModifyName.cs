/*
 * Guild rename popup: on enable it fills the input with the current guild name and remembers it.
 * The confirm button sends the entered name to GuildMgr after a sensitive-word check and a diamond
 * cost check.
 */
using UnityEngine;
using FrameWork;

public class UIGuildModifyName : UIPopView 
{
    [NguiBufField(0)]
	UIInput m_oldName;
    [NguiBufField(1)]
	UILabel m_labTip;
    [NguiBufField(2)]
    Transform m_tfCancel;
    [NguiBufField(3)]
	Transform m_tfEnsure;

	string m_nowGuildName;
	
	void Awake()
	{
        NguiBuf.Instance.DeSerilize(this, this.gameObject);

		// The cost shown comes from GuildConfig.UpdateCost, the same value the confirm step
		// checks.
		m_labTip.text = string.Format("[29F3FFFF]修改将消耗[ffff00]{0}钻石",GuildConfig.UpdateCost.Num);
        m_tfCancel.OnClick((GameObject go) =>
       {
           gameObject.SetActive(false);
       }, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
        m_tfEnsure.OnClick(OnEnsure, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }

	protected override void OnEnable()
	{
		base.OnEnable();
		InitView();
	}


	 public void InitView()
	 {
        GuildInfo nowGuildInfo = Singleton<GuildMgr>.Instance().SelfGuildInfo;
        m_oldName.GetComponent<UILabel>().text = nowGuildInfo.Name;
		m_oldName.defaultText = nowGuildInfo.Name;
        m_oldName.value = nowGuildInfo.Name;
        //记录下原始的公会名
        m_nowGuildName = nowGuildInfo.Name;
    }

    private void OnEnsure(GameObject go)
    {
        //新公会名为空时恢复为原公会名
        if (m_oldName.value == string.Empty)
        {
            m_oldName.value = m_nowGuildName;
        }

        //检测敏感词
        if (m_oldName.value != string.Empty && Singleton<SensitiveWordMgr>.Instance().CheckString(m_oldName.value))
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_KEYWORDS");
            m_oldName.value = string.Empty;
            return;
        }
		
		//费用检测，钻石足够才修改
		if (Utils.CheckCostItem(GuildConfig.UpdateCost.ItemTemplateId, GuildConfig.UpdateCost.Num))
		{
		    Singleton<GuildMgr>.Instance().UpdateGuildName(m_oldName.value);
		}
    }
}
