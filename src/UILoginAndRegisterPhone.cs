/*
 * Runs a popup that combines login through locally saved accounts with registration by phone
 * number. Awake wires the buttons and subscribes DelAccount to the delete-account notification. It
 * also takes the starting account type from AccountMgr's last quick-login type and builds the
 * dropdown. m_currentAccountList holds AccountMgr indices for the current type, and each list item
 * is named after its index, so selection and deletion can look the entry up again. Login and
 * registration check their inputs here, then pass them to Main, sometimes only after a
 * user-agreement popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using FrameWork;

public class UILoginAndRegisterPhone : UIPopView
{
	[SerializeField]
	Transform m_closeBtn;

	[SerializeField]
	Transform m_loginToggle;
	[SerializeField]
	Transform m_toggleLogin;

	[SerializeField]
	Transform m_loginBtn;

	[SerializeField]
	Transform m_accountInput;
	[SerializeField]
	Transform m_passwordInput;

	[SerializeField]
	Transform m_listBtn;
	[SerializeField]
	Transform m_accountList;
	[SerializeField]
	Transform m_accountListGrid;
	[SerializeField]
	Transform m_accountItemPrefab;
	Transform[] _listItem;

	[SerializeField]
	Transform m_toggleRegisterPhone;

	[SerializeField]
	Transform m_registerAcountInput;

	[SerializeField]
	Transform m_messageCodeInput;

	[SerializeField]
	Transform m_registerPasswordInput;

	[SerializeField]
	Transform m_registerSureButton;

	[SerializeField]
	Transform m_forgetPassword;

	/// <summary>
	/// AccountMgr indices for the current account type; SetAccountType replaces this list, and each
	/// value is passed to AccountMgr.Get.
	/// </summary>
	List<int> m_currentAccountList = new List<int>();

	[SerializeField]
	Transform m_loginTypeBtn;

	[SerializeField]
	UILabel m_loginTypeLabel;

	[SerializeField]
	UILabel m_accountDes;

	[SerializeField]
	Transform m_messageCodeBtn;

	EN_ACCOUNT_TYPE m_currentAccountType;

	/// <summary>
	/// m_selectIndex is set when an item is picked and reset to 0 by DestroyList; m_willDelIndex is
	/// stored by OnDelAccount and read later by DelAccount once the user confirms.
	/// </summary>
	int m_selectIndex;
	int m_willDelIndex;

	void Awake()
	{
		Utils.OnClick(m_forgetPassword, OnForgetPassword, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

		Utils.OnClick(m_registerSureButton, OnPhoneRegister, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

		Utils.OnClick(m_listBtn, OnOpenOrCloseList, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

		Utils.OnClick(m_loginBtn, OnLogin, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

		Utils.OnClick(m_closeBtn, OnClose, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

		Utils.OnClick(m_messageCodeBtn, OnGetMessageCode, EN_MUSIC_TYPE.MUSIC_001_BUTTON);

		// Tab moves from account to password and back, so the two fields form a cycle.
		m_accountInput.GetComponent<UIInput>().selectOnTab = m_passwordInput.gameObject;
		m_passwordInput.GetComponent<UIInput>().selectOnTab = m_accountInput.gameObject;

		var Toggle = m_loginToggle.GetComponent<UIToggle>();
		// Switching the login toggle closes the dropdown through CloseList.
		EventDelegate.Add(Toggle.onChange, CloseList);

		// OnDelAccount's confirm callback raises this notification, so the delete itself happens
		// here rather than in the button handler.
		Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Del_Account, this, DelAccount);

		// Any type other than Account, NickName or DeviceId is turned into Account by
		// SetAccountType.
		m_currentAccountType = Singleton<AccountMgr>.Instance().LastQuickLoginType;

		SetAccountType();
		UpdateScrollList();
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		// When the dropdown is open, the whole list is rebuilt; otherwise only the inputs are
		// refilled with the first account.
		if(m_accountList.gameObject.activeSelf)
		{
			UpdateScrollList();
		}
		else
		{
			UpdateAccount();
		}
	}

	void DelAccount(object obj)
	{
		// Uses the index stored when the delete button was pressed, not the current selection.
		Singleton<AccountMgr>.Instance().Delete(m_willDelIndex);
		ResizeList();
		UpdateScrollList();

		// Counts every saved account of any type; only when none remain is the list hidden and
		// both inputs cleared.
		if(Singleton<AccountMgr>.Instance().GetAccountNum <= 0)
		{
			m_accountList.gameObject.SetActive(false);
			m_accountInput.GetComponent<UIInput>().value = string.Empty;
			m_passwordInput.GetComponent<UIInput>().value = string.Empty;
		}
	}

	/// <summary>
	/// Account and DeviceId share one combined list and the same labels, NickName gets its own
	/// list, and any other type falls back to Account. After this call the type is always one of
	/// those three.
	/// </summary>
	void SetAccountType()
	{
		if(m_currentAccountType == EN_ACCOUNT_TYPE.Account)
		{
			m_currentAccountList = Singleton<AccountMgr>.Instance().GetAccountListFormType(EN_ACCOUNT_TYPE.Account, EN_ACCOUNT_TYPE.DeviceId);

			m_loginTypeLabel.text = "TEXT_UILOGINANDRE_01";
			m_accountDes.text = "TEXT_UILOGINANDRE_02";
		}
		else if(m_currentAccountType == EN_ACCOUNT_TYPE.NickName)
		{
			m_currentAccountList = Singleton<AccountMgr>.Instance().GetAccountListFormType(EN_ACCOUNT_TYPE.NickName);

			m_loginTypeLabel.text = "TEXT_UILOGINANDRE_03";
			m_accountDes.text = "TEXT_UILOGINANDRE_01";
		}
		else if(m_currentAccountType == EN_ACCOUNT_TYPE.DeviceId)
		{
			m_currentAccountList = Singleton<AccountMgr>.Instance().GetAccountListFormType(EN_ACCOUNT_TYPE.Account, EN_ACCOUNT_TYPE.DeviceId);

			m_loginTypeLabel.text = "TEXT_UILOGINANDRE_01";
			m_accountDes.text = "TEXT_UILOGINANDRE_02";
		}
		else
		{
			m_currentAccountType = EN_ACCOUNT_TYPE.Account;
			m_currentAccountList = Singleton<AccountMgr>.Instance().GetAccountListFormType(EN_ACCOUNT_TYPE.Account, EN_ACCOUNT_TYPE.DeviceId);

			m_loginTypeLabel.text = "TEXT_UILOGINANDRE_01";
			m_accountDes.text = "TEXT_UILOGINANDRE_02";
		}
	}

	void CloseList()
	{
		m_accountList.gameObject.SetActive(false);
		m_passwordInput.gameObject.SetActive (true);

		// Each call turns the arrow by 180 degrees about the Z axis, so every open or close flips
		// it.
		m_listBtn.Rotate(new Vector3(0f, 0f, -90f), 180f);

		UpdateScrollList();
	}

	void OnOpenOrCloseList(GameObject button)
	{
		var open = m_accountList.gameObject.activeSelf;
		m_accountList.gameObject.SetActive(!open);
		m_listBtn.Rotate(new Vector3(0f, 0f, -90f), 180f);

		UpdateScrollList();
	}

	/// <summary>
	/// Destroys the old items, refreshes the type, list and inputs through UpdateAccount, and
	/// resizes. It then creates one item per entry; i gives each its position 0, 1, 2 in list
	/// order, apart from its AccountMgr index.
	/// </summary>
	void UpdateScrollList()
	{
		DestroyList();
		UpdateAccount();
		ResizeList();
		var i = 0;
		m_currentAccountList.ForEach((v)=>
			{
				var index = v;
				initListItem(index, i++);
			});
	}

	void initListItem(int index, int transIndex)
	{
		var transButton = GameObject.Instantiate(m_accountItemPrefab, Vector3.zero, Quaternion.identity) as Transform;
		transButton.parent = m_accountListGrid;
		transButton.localScale = Vector3.one;

		// With two or more entries, y = 40 - (transIndex - 1) * 70, so positions 0, 1, 2 sit at
		// 110, 40, -30. A single entry sits at 0.
		float yPos = m_currentAccountList.Count >= 3 ? (40 - (transIndex -1) * (70)) : (m_currentAccountList.Count == 2) ? (40 - (transIndex -1) * (70)) : 0;
		transButton.localPosition = new Vector3(0, yPos, 0);
		// The name stores the AccountMgr index; OnSelectAccount reads it back, and OnDelAccount
		// reads it through the delete button's parent.
		transButton.name = index.ToString();
		transButton.Find("Label").GetComponent<UILabel>().text = Singleton<AccountMgr>.Instance().Get(index).Account;

		UIEventListener.Get (transButton.Find ("disButton").gameObject).onClick = OnDelAccount;
		UIEventListener.Get(transButton.gameObject).onClickNoChangeScare = OnSelectAccount;
	}

	void OnDelAccount(GameObject obj)
	{
		// The delete button is a child of the item, so the parent's name is the account index;
		// Convert.ToInt32 throws on a name that is not a number.
		m_willDelIndex = Convert.ToInt32(obj.transform.parent.name);

		var popObj = new PopObj ();
		popObj.Type = PopType.Button2PopView;
		popObj.TextKey = "TEXT_DELETE_ACCOUNT";
		// Runs only on confirmation; the notification leads to DelAccount, which deletes
		// m_willDelIndex.
		popObj.CallBack = o => 
		{
			Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Del_Account, null);
			Singleton<UIPopsMgr>.Instance().CreateNormalPop ("Tip_DelAccount_Success");
		};

		Singleton<UIPopsMgr>.Instance ().CreatePop (popObj);
	}

	void OnSelectAccount(GameObject obj)
	{
		m_selectIndex = Convert.ToInt32(obj.name);
		// A name equal to the account count plus one is ignored.
		if(m_selectIndex == (Singleton<AccountMgr>.Instance().GetAccountNum + 1)) return;

		m_accountInput.GetComponent<UIInput>().value = Singleton<AccountMgr>.Instance().Get(m_selectIndex).Account;

		m_passwordInput.GetComponent<UIInput>().value = Singleton<AccountMgr>.Instance().Get(m_selectIndex).Password;

		m_accountList.gameObject.SetActive(false);
		m_accountInput.gameObject.SetActive (true);
		m_passwordInput.gameObject.SetActive (true);
		// The list is hidden by now, so ResizeList shrinks the account box back to 78.
		ResizeList();
	}

	void ResizeList()
	{
		// Hidden list gives 78; an open list gives count * 78 + 78, capped at 300. For example, 2
		// entries give 234, and 3 give 312, which is capped to 300.
		var size = !m_accountList.gameObject.activeSelf ? 78 : ((300 - (m_currentAccountList.Count * (78) + (78))) > 0 ? (m_currentAccountList.Count * (78) + (78)) : 300);

		m_accountInput.GetComponent<UISprite>().height = size;
		// The clip height is 90 less than the box, so a size of 234 clips at 144.
		m_accountList.Find("ScrollList").GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 550f,(size - 90));

		// y = max(-45, -(n - 1) * 15), where n is the total number of saved accounts: 1 gives 0, 2
		// gives -15, and 4 or more give -45.
		m_accountList.Find("ScrollList").localPosition = new Vector3(-20f, Math.Max(-45, -((Singleton<AccountMgr>.Instance().GetAccountNum - 1) * 15)), 0);
		m_accountList.Find("ScrollList").GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
	}

	void DestroyList()
	{
		// Unity destroys objects at the end of the frame, so childCount does not shrink while this
		// loop runs.
		for(var i = 0; i < m_accountListGrid.childCount; i++)
		{
			GameObject.DestroyObject(m_accountListGrid.GetChild(i).gameObject);
		}

		m_selectIndex = 0;
	}

	void UpdateAccount()
	{
		// Refreshes m_currentAccountList first, then prefills the inputs from its first entry, or
		// clears them when it is empty.
		SetAccountType();

		if(m_currentAccountList.Count > 0)
		{
			m_accountInput.GetComponent<UIInput>().value = Singleton<AccountMgr>.Instance().Get(m_currentAccountList[0]).Account;
			m_passwordInput.GetComponent<UIInput>().value = Singleton<AccountMgr>.Instance().Get(m_currentAccountList[0]).Password;
		}
		else
		{
			m_accountInput.GetComponent<UIInput>().value = string.Empty;
			m_passwordInput.GetComponent<UIInput>().value = string.Empty;
		}
	}

	void OnLogin(GameObject button)
	{
		var account = m_accountInput.GetComponent<UIInput>().value;
		var password = m_passwordInput.GetComponent<UIInput>().value;

		// An empty account and a length outside 5..50 show the same tip.
		if(string.Empty == account) 
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Account_Null");
			return;
		}

		if(account.Length < 5 || account.Length > 50)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Account_Null");
			return;
		}

		// A failed password check returns without showing anything here.
		if(!AccountMgr.CheckPassWord(password, true))
		{
			return;
		}

		// If the agreement has not been accepted yet, login is sent only from the agreement
		// popup's callback.
		if(Singleton<AccountMgr>.Instance().IsUserAgreementChecked)
		{
			OnRequestLogin(account, password);
		}
		else
		{
			Singleton<UIPopsMgr>.Instance().CreateUserAgreement(UIUserAgreement.InitType.WHEN_LOGIN, () =>
				{
					OnRequestLogin(account, password);
				});
		}
	}

	void OnRequestLogin(string account , string password)
	{
		// Sends the login, shows the loading UI at 0 progress, then hides this popup.
		MonoSingleton<Main>.Instance().OnCTSLogin(account, password, false);
		MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.LOADSCENE).GetComponent<UILoadScene>().SetPress(0f, null);
		transform.gameObject.SetActive(false);
	}

	void OnForgetPassword(GameObject obj)
	{
		var accountName = m_accountInput.GetComponent<UIInput>().value;
		// Looks up the phone number bound to the typed account. If one exists, the safe center
		// opens in password-retrieval mode; otherwise an info popup is shown.
		MonoSingleton<Main>.Instance().CheckPhone(accountName, (phoneNum)=>
			{
				if(!string.IsNullOrEmpty(phoneNum))
					MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UISAFECENTER).GetComponent<UISafeCenterView>().InitRetrievePassWord(accountName, phoneNum);
				else
				{
					var popObj = new PopObj();
					popObj.Type = PopType.Button1PopView;
					popObj.TextKey = Localization.Get("TEXT_SAFECENTERCODE_15") + Define.EXTENDINFO;
					Singleton<UIPopsMgr>.Instance().CreatePop(popObj);
				}
			});
	}

	void OnGetMessageCode(GameObject obj)
	{
		var phoneNum = m_registerAcountInput.GetComponent<UIInput>().value;
		if(!AccountMgr.IsMobilePhone(phoneNum))
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop(Localization.Get("TEXT_ERRO_PHONE"));
		}
		else
		{
			// Sends only if the number passes IsMobilePhone.
			MonoSingleton<Main>.Instance().OnSendIdentifyCode ("0", phoneNum, 4);
		}
	}

	void OnPhoneRegister(GameObject obj)
	{
		var phoneNum = m_registerAcountInput.GetComponent<UIInput>().value;

		var messageCode = m_messageCodeInput.GetComponent<UIInput>().value;

		var password = m_registerPasswordInput.GetComponent<UIInput>().value;

		// Checks run in order: phone format, then a non-empty code, then the password.
		if(!AccountMgr.IsMobilePhone(phoneNum))
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop(("TEXT_ERRO_PHONE"));
			return;
		}

		if(messageCode == string.Empty)
		{
			Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Verification_Null");
			return;
		}

		if(!AccountMgr.CheckPassWord(password, true))
		{
			return;
		}

		// Unlike login, registration shows the agreement popup every time, whatever
		// IsUserAgreementChecked says.
		Singleton<UIPopsMgr>.Instance().CreateUserAgreement(UIUserAgreement.InitType.WHEN_REGISTER, () =>{
			MonoSingleton<Main>.Instance().OnPhoneRegister(phoneNum, password, messageCode);
		});
	}

	void OnClose(GameObject btn)
	{
		// Hides this popup and brings up the login UI named by GetHpUI("UILOGIN").
		transform.gameObject.SetActive(false);
		MonoSingleton<UIMgr>.Instance().CreateUI(MonoSingleton<UIMgr>.Instance().GetHpUI("UILOGIN"));
	}
}
