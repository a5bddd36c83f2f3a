/*
 * Edits the player's nickname and sex. InitView loads the current values and sets whether the
 * change is free. OnEnsure validates the name, then sends the request directly in the free case,
 * or after a confirmation pop-up when the player has enough diamonds. The server result arrives
 * through OnTipResult: on code 0 or 1 it copies m_playerName and m_sexType into the Player,
 * broadcasts the change and hides the panel, and it shows the matching tip for every code.
 */
using UnityEngine;
using System;
using FrameWork;

[AddComponentMenu("Game/UIChangeInfo")]
public class UIChangeInfo : MonoBehaviour
{
    UIInput m_name;
    UIToggle m_female;
    UIToggle m_male;
    Transform m_cancel;
    Transform m_ensure;
    string m_playerName;
    SexType m_sexType;
    /// <summary>
    /// Diamond price, shown in the confirmation pop-up and compared against the player's balance.
    /// </summary>
    int m_useDiamod = 100;
    Transform m_tipClone;

    UILabel m_tip;

    UISprite m_diamonIcon;
    /// <summary>
    /// Set by InitView; when true, OnEnsure sends the change without the diamond check.
    /// </summary>
    bool isFirstTime = false;

    void Awake()
    {
        m_name = transform.Find("name/Input").GetComponent<UIInput>();
        m_male = transform.Find("sex/male").GetComponent<UIToggle>();
        m_female = transform.Find("sex/female").GetComponent<UIToggle>();
        m_cancel = transform.Find("cancel");
        m_ensure = transform.Find("ensure");
        m_tip = transform.Find("tip").GetComponent<UILabel>();
        Listener();
        Singleton<GameMgr>.Instance().Register(UIGameMsgType.UINotify_Change_Info_Result, this, OnTipResult);
    }

    /// <summary>
    /// 显示修改结果
    /// </summary>
    /// <param name="obj"></param>
    void OnTipResult(object obj)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if(null == obj)
        {
            return;
        }

        // obj must be a boxed int. The tip key is ChangeInfoTip plus the code, so code 1 gives
        // ChangeInfoTip1.
        int code = (int)obj;
        if (code == 0 || code == 1)
        {
            Singleton<GameMgr>.Instance().Self.NickName = m_playerName;
            Singleton<GameMgr>.Instance().Self.Sex = (int)m_sexType;
            Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Change_Info, null);
            this.gameObject.SetActive(false);
        }
        string temp = "ChangeInfoTip" + code.ToString();

        Singleton<UIPopsMgr>.Instance().CreateNormalPop(temp);
    }

    void Listener()
    {
        UIEventListener.Get(m_cancel.gameObject).onClick = OnCancel;
        UIEventListener.Get(m_ensure.gameObject).onClick = OnEnsure;
        UIEventListener.Get(m_male.gameObject).onClick = OnMale;
        UIEventListener.Get(m_female.gameObject).onClick = OnFemale;
    }

    void OnMale(GameObject male)
    {
        m_sexType = SexType.MALE;
    }

    void OnFemale(GameObject male)
    {
        m_sexType = SexType.FEMALE;
    }
    /// <summary>
    /// 初始化界面
    /// </summary>
    /// <param name="m_checkName">为false时首次修改，不消耗钻石</param>
    public void InitView(bool m_checkName)
    {
        Player self = Singleton<GameMgr>.Instance().Self;
        m_name.GetComponent<UILabel>().text = self.NickName;
        m_name.defaultText = self.NickName;
        m_name.value = self.NickName;
        m_playerName = self.NickName;
        m_sexType = (SexType)self.Sex;
        // Both toggles are set from the stored sex; after that the click handlers track the choice
        // in m_sexType.
        m_male.value = m_sexType == SexType.MALE;
        m_female.value = m_sexType == SexType.FEMALE;
        // A false argument marks a free first change and selects the first-change tip text.
        isFirstTime = !m_checkName;
        if (!m_checkName)
        {
            m_tip.text = "TEXT_PLAYERMSG_CHANGENAME";
        }
        else
        {
            m_tip.text = "TEXT_PLAYERMSG_CHANGENAME01";
        }
    }

    void OnCancel(GameObject button)
    {
        // The panel cannot be closed while the player has no nickname.
        if (Singleton<GameMgr>.Instance().Self.NickName == string.Empty)
        {
            return;
        }
        this.gameObject.SetActive(false);
    }
    void OnEnsure(GameObject button)
    {
        Player self = Singleton<GameMgr>.Instance().Self;

        // An empty input falls back to the current name, so only a sex change can follow.
        if (m_name.value == string.Empty)
            m_name.value = self.NickName;

        //检测敏感字符检测
        if (m_name.value != string.Empty && Singleton<SensitiveWordMgr>.Instance().CheckString(m_name.value))
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_KEYWORDS");
            m_name.value = string.Empty;
            return;
        }

        // Nothing changed, so the panel closes without sending a request.
        if ((int)m_sexType == self.Sex && m_name.value == self.NickName)
        {
            this.gameObject.SetActive(false);
            return;
        }

        // The length limits reuse the result tips: fewer than 2 characters shows ChangeInfoTip2,
        // more than 14 shows ChangeInfoTip3.
        if (m_name.value.Length < 2)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("ChangeInfoTip" + 2);
            return;
        }

        if (m_name.value.Length > 14)
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("ChangeInfoTip" + 3);
            return;
        }

        if (isFirstTime)
        {
            OnChange(null);
            return;
        }

        // Self.Diamond is compared as ulong, so the int price is cast before the comparison.
        if (self.Diamond >= (ulong)m_useDiamod)//钻石足够
        {
            PopObj pop = new PopObj();
            pop.Type = PopType.Button2PopView;
            pop.CallBack = OnChange;
            pop.TextKey = "EnsureChangeInfo";
            pop.args = new string[] { m_useDiamod.ToString() };
            Singleton<UIPopsMgr>.Instance().CreatePop(pop);
        }
        else
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("DiamondIsInsufficient");
        }
    }

    void OnBuyDiamod(object obj)
    {
        Singleton<GameMgr>.Instance().Notify(UIGameMsgType.UINotify_Open_RechargeView, 2);
        Debuger.Log("OnBuyDiamod");
        this.gameObject.SetActive(false);
    }

    void OnChange(object obj)
    {

        // Sex is sent as -1 when unchanged, otherwise as the new SexType value. The name is always
        // sent, and m_playerName keeps it for OnTipResult.
        int type = -1;
        m_playerName = m_name.value;
        if ((int)m_sexType != Singleton<GameMgr>.Instance().Self.Sex)
        {
            type = (int)m_sexType;
        }

        if (m_playerName != Singleton<GameMgr>.Instance().Self.NickName)
        {
            m_playerName = m_name.value;
        }
        MonoSingleton<NetMgr>.Instance().RequestChangeInfo(m_playerName, type, -1);
    }
}
