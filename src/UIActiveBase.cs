/*
 * Base for activity panels: subclasses override InitView to load an activity by id, and SetRule
 * stores the text that ShowRuleView displays in the rule popup.
 */
using UnityEngine;

public class UIActiveBase : MonoBehaviour {

    private string m_ruleStr = "活动规则说明";

    public virtual void InitView(int activeId)
    {
    }

    public void SetRule(string ruleStr)
    {
        m_ruleStr = ruleStr;
    }

    public void ShowRuleView()
    {
        Singleton<UIPopsMgr>.Instance().ShowActiveRule("活动说明", m_ruleStr);
    }
}
