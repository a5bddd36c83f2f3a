/*
 * Confirm-or-cancel dialog. InitView binds the fields through NguiBuf, fills the content, title
 * and button labels, and stores the two actions. Each button runs its stored action if one is set,
 * then deactivates the dialog. The fields are bound only in InitView, so it must run before any
 * label is used.
 */
using UnityEngine;
using System;

public class UIScAndBtn : UIPopView
{

    [NguiBufField(new int[] { 0 })]
    UILabel m_labcontent;

    [NguiBufField(new int[] { 1 })]
    UILabel m_labTitle;

    [NguiBufField(new int[] { 2 })]
    Transform m_tfEnsureBt;

    [NguiBufField(new int[] { 3 })]
    Transform m_tfCancelBt;

    [NguiBufField(new int[] { 4 })]
    UILabel m_labEnsure;

    [NguiBufField(new int[] { 5 })]
    UILabel m_labCance;


	Action m_EnsureAction;
	Action m_CancelAction;

	public void InitView(string content,string title,string ensureTex = "确定",string CancelTex = "取消",Action ensureAction = null, Action CancelAction = null)
    {
        // Binding happens here rather than in Awake, so the labels below exist only after this
        // call.
        NguiBuf.Instance.DeSerilize(this, gameObject);
        m_labcontent.text = content;
        m_labTitle.text = title;
        m_labEnsure.text = ensureTex;
        m_labCance.text = CancelTex;
		m_EnsureAction = ensureAction;
		m_CancelAction = CancelAction;

		// The action runs before the dialog is hidden.
		Utils.OnClick(m_tfEnsureBt, (o) => {
			if (m_EnsureAction != null)
			{
				m_EnsureAction();
			}
			this.gameObject.SetActive(false);
		},EN_MUSIC_TYPE.MUSIC_001_BUTTON);

		Utils.OnClick(m_tfCancelBt, (o) => { if (m_CancelAction != null) m_CancelAction(); this.gameObject.SetActive(false);},EN_MUSIC_TYPE.MUSIC_001_BUTTON);
    }
}
