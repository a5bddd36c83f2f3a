/*
 * Keeps remembered login accounts in PlayerPrefs and tracks the player's real-name authentication
 * status and play-time warnings. Accounts sit in the inherited data map under slots 1 to
 * m_accountNum, with slot 1 the newest. Each slot is stored under base keys with the slot number
 * appended. LoadFromDB rebuilds the map from those keys, and AddAccount, Delete and DelAllData
 * change the map and rewrite the keys. AddAccount also picks the current account whose AuthenTime
 * the play-time clock advances. GetAutehnAction queries the status, may call PreventAddiction, and
 * starts or stops that clock through ChangeAuthenTime.
 */
using FrameWork;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
public class AccountMgr : GameData<AccountMgr, int, AccountInfo>
{
    /// <summary>
    /// AddAccount writes the quick-login and last-login key sets with identical values, and
    /// ClearQuickLoginInfo blanks both sets together; DelAllData removes only the quick-login set.
    /// </summary>
    public const string LAST_QUICK_LOGIN_ACCOUNT = "Account_Remember";
    public const string LAST_QUICK_LOGIN_PWD = "PWD_Remember";
    public const string LAST_QUICK_LOGIN_TYPE = "TYPE_Remember";
    public const string LAST_LOGIN_ACCOUNT = "Account_Remember_cur";
    public const string LAST_LOGIN_PWD = "PWD_Remember_cur";
    public const string LAST_LOGIN_TYPE = "TYPE_Remember_cur";
    public const string IS_USER_AGREEMENT_CHECKED = "Is_UserAgreement_Checked";
    /// <summary>
    /// Base keys for per-slot storage; the slot number is appended, so slot 2's password is stored
    /// under "Password2".
    /// </summary>
    private const string ACCOUNT = "Account";
    private const string PWD = "Password";
    private const string TYPE = "AccountType";
    private const string PHONE = "Phone";
    private const string ACCOUNTNUM = "AccountNum";
    private const string TIME = "AccountTime";
    /// <summary>
    /// Number of filled slots; AddAccount, Delete, ReSave and GetAccoutInfo index data from 1 up to
    /// this value and assume every slot in that range exists.
    /// </summary>
    private int m_accountNum = 0;
    private List<int> m_accountTypeList = new List<int>();
    /// <summary>
    /// Result of the last status query; stays uncheck until GetAutehnAction sets it, and decides in
    /// ChangeAuthenTime whether the play-time clock runs.
    /// </summary>
    public Authen_Type AuthenType = Authen_Type.uncheck;

    /// <summary>
    /// Set by AddAccount to the object stored in the data map, which the AuthenTime setter relies
    /// on when it searches the slots by reference.
    /// </summary>
    private AccountInfo CurAccout;


    /// <summary>
    /// Stopping the clock on logout keeps the play-time warnings from firing after the player
    /// leaves the session.
    /// </summary>
    public AccountMgr()
    {
        Singleton<GameMgr>.Instance().AddIntoLogoutDelegate(() =>
        {
            Clock.StopClock(EN_CLOCK_TYPE.AUTHEN);
        }
);
    }

    public enum Authen_Type
    {
        close = 0, //关闭,都允许玩
        uncheck = 1, //未实名认证
        adult = 2, //成年
        kid = 3, //未成年
    }

    /// <summary>
    /// Null or empty input fails first; otherwise the length must be 5 to 15 inclusive, so a
    /// 4-character name fails and a 15-character one passes. needPop decides whether the failure is
    /// shown; LoadFromDB calls this silently to infer old account types.
    /// </summary>
    public static bool CheckAccount(string s, bool needPop)
    {
        if (string.IsNullOrEmpty(s))
        {
            if (needPop) Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Account_Null");
            return false;
        }
        if (s.Length < 5 || s.Length > 15)
        {
            if (needPop) Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Account_Lenth");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same shape as CheckAccount with a 6 to 16 character range: a 6-character password passes, a
    /// 17-character one shows the length tip.
    /// </summary>
    public static bool CheckPassWord(string s, bool needPop)
    {
        if (string.IsNullOrEmpty(s))
        {
            if (needPop) Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Password_Null");
            return false;
        }
        if (s.Length < 6 || s.Length > 16)
        {
            if (needPop) Singleton<UIPopsMgr>.Instance().CreateNormalPop("Tip_Password_Lenth");
            return false;
        }
        return true;
    }

    public static bool IsMobilePhone(string input)
    {
        // Matches only a whole string of exactly 11 digits whose first digit is 1; Regex.IsMatch
        // throws on a null input.
        var regex = new Regex("^1\\d{10}$");
        return regex.IsMatch(input);
    }
    /// <summary>
    /// 防沉迷
    /// </summary>
    /// <param name="name"></param>
    /// <param name="idCardNum"></param>
    /// <param name="action"></param>
    public void PreventAddiction(string name, string idCardNum, System.Action action = null)
    {
        // Does nothing when authentication is switched off, so neither the request nor the action
        // runs in that case.
        if (Singleton<VersionSwitch>.Instance().OpenAuthentication)
        {
            SimpleJson.JsonObject sendData = new SimpleJson.JsonObject();
            sendData["realName"] = name;
            sendData["ID"] = idCardNum;

            // On success the action runs before the status is re-queried, so the new AuthenType
            // arrives only when that second request answers.
            MonoSingleton<Net>.Instance().Request(RequestPro.preventAddiction, sendData, (SimpleJson.JsonObject CheckRes) =>
            {
                Debuger.Log(RequestPro.preventAddiction + "/" + CheckRes);
                bool result = Utils.GetBool(CheckRes, "result", false);
                if (result)
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_UIAUTHEN_01");
                    if (action != null)
                    {
                        action();
                    }
                    // The re-query can reach PreventAddiction again if the server still reports
                    // the player as unverified and the SDK authentication flag is set.
                    GetAutehnAction(null);
                }
                else
                {
                    Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_UIAUTHEN_02");
                }
            }, true, true, "", null, 60);
        }
    }
    /// <summary>
    /// 防沉迷查询
    /// </summary>
    /// <param name="action"></param>
    public void GetAutehnAction(System.Action action)
    {
        if (Singleton<VersionSwitch>.Instance().OpenAuthentication)
        {
            MonoSingleton<Net>.Instance().Request(RequestPro.queryPreventAddictionInfo, new SimpleJson.JsonObject(), (SimpleJson.JsonObject res) =>
            {
                Debuger.Log(RequestPro.queryPreventAddictionInfo + "/" + res);
                // Status 0 carries an age: 18 or more gives adult, 0 or less gives uncheck, 1 to
                // 17 gives kid, so age 16 maps to kid. Status -1, also read when the key is
                // missing, gives uncheck; any other status gives adult.
                switch (Utils.GetInt(res, "status", -1))//状态
                {
                    case 0:
                        int age = Utils.GetInt(res, "age", -1);//年龄,0未实名认证,小于18岁,18岁以上
                        if (age >= 18)
                        {
                            AuthenType = Authen_Type.adult;
                        }
                        else if (age <= 0)
                        {
                            AuthenType = Authen_Type.uncheck;
                        }
                        else
                        {
                            AuthenType = Authen_Type.kid;
                        }
                        break;
                    case -1:
                        AuthenType = Authen_Type.uncheck;
                        break;
                    default:
                        AuthenType = Authen_Type.adult;
                        break;
                }
                // Under SDK authentication an unverified player is submitted automatically with
                // the name and ID from the SDK's info object; any exception there is caught and
                // ignored, so the action, notification and clock update below still run.
                if (MonoSingleton<SDKManager>.Instance().GAME_HAS_AUTHEN)
                {
                    if (AuthenType == Authen_Type.uncheck || AuthenType == Authen_Type.close)
                    {
                        try
                        {
                            SimpleJson.JsonObject serverInfo = MonoSingleton<SDKManager>.Instance().GetAutionInfo;

                            PreventAddiction(Utils.GetString(serverInfo, "name", "唐三"), Utils.GetString(serverInfo, "ID"));
                        }
                        catch
                        {
                        }
                    }
                }
                if (action != null)
                {
                    action();
                }
                // Runs after the action: broadcasts that the status changed, then starts or stops
                // the play-time clock for the new AuthenType.
                Utils.Notify(UIGameMsgType.UINotify_Change_Authentication_Status, true);
                ChangeAuthenTime();
            }, true, true, "", null, 60);
        }
        else
        {
            // With authentication switched off no request is made and the clock is not touched;
            // the action runs at once.
            AuthenType = Authen_Type.close;
            if (action != null)
            {
                action();
            }
        }
    }
    /// <summary>
    /// Reads 0 and ignores writes when no current account is set. A write updates the object and
    /// stores the value under "AccountTime" plus the number of each slot that holds that same
    /// object.
    /// </summary>
    public int AuthenTime
    {
        get
        {
            if (CurAccout == null) return 0;
            return CurAccout.AuthenTime;
        }
        set
        {
            if (CurAccout == null) return;
            CurAccout.AuthenTime = value;
            for (int i = m_accountNum; i >= 1; i--)
            {
                if (data.ContainsKey(i) && data[i] == CurAccout)
                {
                    PlayerPrefs.SetInt(TIME + i, value);
                }
            }
        }
    }

    /// <summary>
    /// Counts clock callbacks between AuthenTime increments; as a field it keeps its count when the
    /// clock is created again.
    /// </summary>
    int perSec;

    /// <summary>
    /// Only uncheck and kid players get the clock; adult or close stops it. The clock is created
    /// with int.MaxValue as its length, and its callback adds one to AuthenTime on every 60th call.
    /// </summary>
    private void ChangeAuthenTime()
    {
        if (AuthenType == Authen_Type.uncheck || AuthenType == Authen_Type.kid)
        {
            Clock.CreateClock(EN_CLOCK_TYPE.AUTHEN, int.MaxValue, (Clock c) =>
            {
                perSec++;
                if (perSec >= 60)
                {
                    perSec = 0;
                    AuthenTime++;
                    // If a one- or two-button popup is already open, no popup is made; AuthenTime
                    // has already advanced, so a milestone such as 60 reached while a popup is
                    // open gets no warning.
                    if (!MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.ONEBUTTONPOP) && !MonoSingleton<UIMgr>.Instance().IsShow(EN_UI_TYPE.TWOBUTTONPOPVIEW))
                    {
                        PopObj pop = new PopObj();
                        // Kid players, or any player under SDK authentication, get a single-button
                        // notice; otherwise the popup has a second button that opens the
                        // authentication screen.
                        if (AuthenType == Authen_Type.kid || MonoSingleton<SDKManager>.Instance().GAME_HAS_AUTHEN)
                        {//前往认证按钮要做判断
                            pop.Type = PopType.Button1PopView;
                        }
                        else
                        {
                            pop.Type = PopType.Button2PopView;
                            pop.okKey = "前往认证";
                            pop.CallBack = (object o) =>
                            {
                                MonoSingleton<UIMgr>.Instance().CreateUI(EN_UI_TYPE.UIAUTHENTICATION);
                            };
                        }
                        // Warnings appear only at AuthenTime 60, 120, 180 and 185 and at every
                        // even value above 300 (302, 304, ...); any other value returns before a
                        // popup is created. Each milestone picks a kid/SDK text or an unverified
                        // text.
                        if (AuthenTime == 60)
                        {
                            if (AuthenType == Authen_Type.kid || MonoSingleton<SDKManager>.Instance().GAME_HAS_AUTHEN)
                            {
                                pop.TextKey = "Prevent_Addiction_01";
                            }
                            else
                            {
                                pop.TextKey = "Prevent_Addiction_11";
                            }

                        }
                        else if (AuthenTime == 120)
                        {
                            if (AuthenType == Authen_Type.kid || MonoSingleton<SDKManager>.Instance().GAME_HAS_AUTHEN)
                            {
                                pop.TextKey = "Prevent_Addiction_02";
                            }
                            else
                            {
                                pop.TextKey = "Prevent_Addiction_12";
                            }
                        }
                        else if (AuthenTime == 180)
                        {
                            if (AuthenType == Authen_Type.kid || MonoSingleton<SDKManager>.Instance().GAME_HAS_AUTHEN)
                            {
                                pop.TextKey = "Prevent_Addiction_03";
                            }
                            else
                            {
                                pop.TextKey = "Prevent_Addiction_13";
                            }
                        }
                        else if (AuthenTime == 185)
                        {
                            if (AuthenType == Authen_Type.kid || MonoSingleton<SDKManager>.Instance().GAME_HAS_AUTHEN)
                            {
                                pop.TextKey = "Prevent_Addiction_04";
                            }
                            else
                            {
                                pop.TextKey = "Prevent_Addiction_14";
                            }
                        }
                        else if (AuthenTime > 300 && AuthenTime % 2 == 0)
                        {
                            // Past 300 the popup offers logout: on the kid/SDK popup the OK button
                            // logs out, and on the two-button popup the cancel button does, which
                            // leaves OK to open authentication.
                            if (AuthenType == Authen_Type.kid || MonoSingleton<SDKManager>.Instance().GAME_HAS_AUTHEN)
                            {
                                pop.TextKey = "Prevent_Addiction_06";
                                pop.okKey = "TEXT_LOGOUT_NOW";
                                pop.CallBack = (object o) =>
                                {
                                    Singleton<GameMgr>.Instance().Logout();
                                };
                            }
                            else
                            {
                                pop.TextKey = "Prevent_Addiction_15";
                                pop.cancelKey = "TEXT_LOGOUT_NOW";
                                pop.CallBackOnCancel = (object o) =>
                                {
                                    Singleton<GameMgr>.Instance().Logout();
                                };
                            }
                        }
                        else
                        {
                            return;
                        }
                        Singleton<UIPopsMgr>.Instance().CreatePop(pop);
                    }
                }
            });
        }
        else
        {
            Clock.StopClock(EN_CLOCK_TYPE.AUTHEN);
        }
    }

    /// <summary>
    /// Starts with DeleteAll, then loads slots 1 to the stored count; a slot with missing keys
    /// loads empty strings, a type of -1 and a time of 0.
    /// </summary>
    public void LoadFromDB()
    {
        DeleteAll();
        m_accountNum = PlayerPrefs.GetInt(ACCOUNTNUM, 0);
        for (int i = 1; i <= m_accountNum; i++)
        {
            string acc = PlayerPrefs.GetString(ACCOUNT + i, string.Empty);
            string pwd = PlayerPrefs.GetString(PWD + i, string.Empty);
            EN_ACCOUNT_TYPE type = (EN_ACCOUNT_TYPE)PlayerPrefs.GetInt(TYPE + i, -1);

            // 兼容历史数据
            if (type == EN_ACCOUNT_TYPE.None)
            {
                // Slots of type None get an inferred type: names that fail the 5 to 15 character
                // rule become DeviceId, others become Account.
                if (!CheckAccount(acc, false))
                {
                    type = EN_ACCOUNT_TYPE.DeviceId;
                }
                else
                {
                    type = EN_ACCOUNT_TYPE.Account;
                }
            }

            string phoneNum = PlayerPrefs.GetString(PHONE + i, string.Empty);
            int authenTime = PlayerPrefs.GetInt(TIME + i, 0);
            Add(i, new AccountInfo(acc, pwd, type, phoneNum, authenTime));
        }
    }
    /// <summary>
    /// The six last-login properties wrap PlayerPrefs and have private setters; a missing type key
    /// reads as -1 cast to EN_ACCOUNT_TYPE.
    /// </summary>
    public string LastQuickLoginAccount
    {
        get
        {
            return PlayerPrefs.GetString(LAST_QUICK_LOGIN_ACCOUNT, string.Empty);
        }
        private set
        {
            PlayerPrefs.SetString(LAST_QUICK_LOGIN_ACCOUNT, value);
        }
    }

    public string LastQuickLoginPwd
    {
        get
        {
            return PlayerPrefs.GetString(LAST_QUICK_LOGIN_PWD, string.Empty);
        }
        private set
        {
            PlayerPrefs.SetString(LAST_QUICK_LOGIN_PWD, value);
        }
    }


    public EN_ACCOUNT_TYPE LastQuickLoginType
    {
        get
        {
            return (EN_ACCOUNT_TYPE)PlayerPrefs.GetInt(LAST_QUICK_LOGIN_TYPE, -1);
        }
        private set
        {
            PlayerPrefs.SetInt(LAST_QUICK_LOGIN_TYPE, (int)value);
        }
    }

    public string LastLoginAccount
    {
        get
        {
            return PlayerPrefs.GetString(LAST_LOGIN_ACCOUNT, string.Empty);
        }
        private set
        {
            PlayerPrefs.SetString(LAST_LOGIN_ACCOUNT, value);
        }
    }

    public string LastLoginPwd
    {
        get
        {
            return PlayerPrefs.GetString(LAST_LOGIN_PWD, string.Empty);
        }
        private set
        {
            PlayerPrefs.SetString(LAST_LOGIN_PWD, value);
        }
    }


    public EN_ACCOUNT_TYPE LastLoginType
    {
        get
        {
            return (EN_ACCOUNT_TYPE)PlayerPrefs.GetInt(LAST_LOGIN_TYPE, -1);
        }
        private set
        {
            PlayerPrefs.SetInt(LAST_LOGIN_TYPE, (int)value);
        }
    }

    /// <summary>
    /// Stored as the text "true" or "false"; any stored text other than exactly "true", or a
    /// missing key, reads as false.
    /// </summary>
    public bool IsUserAgreementChecked
    {
        get
        {
            return PlayerPrefs.GetString(IS_USER_AGREEMENT_CHECKED, "false").Equals("true");
        }
        set
        {
            PlayerPrefs.SetString(IS_USER_AGREEMENT_CHECKED, value ? "true" : "false");
        }
    }

    public int GetAccountNum
    {
        get { return m_accountNum; }
    }

    /// <summary>
    /// Blanks both remembered-login sets and saves at once; the account slots are kept.
    /// </summary>
    public void ClearQuickLoginInfo()
    {
        LastQuickLoginAccount = string.Empty;
        LastQuickLoginPwd = string.Empty;
        LastQuickLoginType = EN_ACCOUNT_TYPE.None;

        LastLoginAccount = string.Empty;
        LastLoginPwd = string.Empty;
        LastLoginType = EN_ACCOUNT_TYPE.None;
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Records the login as both quick and last login. It then updates or moves an existing entry,
    /// or inserts a new one at slot 1, and finally sets CurAccout. The search for an existing entry
    /// runs from the highest slot down and stops at the first name match.
    /// </summary>
    public void AddAccount(string account, string password, EN_ACCOUNT_TYPE type, string PhoneNum, bool isQuickLogin = false)
    {

        LastQuickLoginAccount = account;
        LastQuickLoginPwd = password;
        LastQuickLoginType = type;

        LastLoginAccount = account;
        LastLoginPwd = password;
        LastLoginType = type;
        PlayerPrefs.Save();

        for (int i = m_accountNum; i >= 1; i--)
        {
            if (data[i].Account == account)
            {
                // If the password, phone or type changed, only that slot is rewritten in place; it
                // keeps its position and its AuthenTime.
                if (data[i].Password != password || data[i].BindPhone != PhoneNum || data[i].AccountType != type)
                {
                    data[i].Password = password;
                    data[i].BindPhone = PhoneNum;
                    data[i].AccountType = type;
                    PlayerPrefs.SetString(PWD + i, data[i].Password);
                    PlayerPrefs.SetString(PHONE + i, data[i].BindPhone);
                    PlayerPrefs.SetInt(TYPE + i, (int)data[i].AccountType);
                    PlayerPrefs.Save();
                }
                else
                {
                    // Unchanged details move the entry to slot 1. A match at slot 3 of 4 copies
                    // slot 2 to 3 and slot 1 to 2 and leaves slot 4 alone. Slot 1 then gets a
                    // fresh entry whose AuthenTime is 0.
                    for (int j = i; j >= 2; j--)
                    {
                        if (data.ContainsKey(j))
                        {
                            data[j] = data[j - 1];
                        }
                    }
                    data[1] = new AccountInfo(account, password, type, PhoneNum, 0);
                    ReSave();
                }
                // Looked up by name after the change, so CurAccout is the object now stored in the
                // map.
                CurAccout = GetAccoutInfo(account);
                return;
            }
        }

        //后插前
        for (int i = m_accountNum; i >= 1; i--)
        {
            // New accounts shift every slot up one, working from the top down so no entry is
            // overwritten before it is copied. With 2 slots, 2 moves to 3, then 1 moves to 2, and
            // the count rises to 3 before slot 1 is filled.
            if (Check(i))
            {
                data[i + 1] = data[i];
            }
        }

        m_accountNum++;
        data[1] = new AccountInfo(account, password, type, PhoneNum, 0);
        ReSave();
        CurAccout = GetAccoutInfo(account);
    }

    /// <summary>
    /// Scans from the highest slot down without stopping, so among duplicate names the lowest slot
    /// wins. Returns null when no slot matches, and logs each match.
    /// </summary>
    public AccountInfo GetAccoutInfo(string account)
    {
        AccountInfo info = null;
        for (int i = m_accountNum; i >= 1; i--)
        {
            if (data[i].Account == account)
            {
                info = data[i];
                Debuger.Log(info.ToString());
            }
        }
        return info;
    }
    /// <summary>
    /// 删除记住的账号
    /// </summary>
    public void DelAllData()
    {
        // Deletes the quick-login keys, the slot count and the per-slot keys for the indices
        // Utils.ForEach passes, then reloads; with the count key gone, LoadFromDB reads 0 and
        // loads no slots. The last-login keys and the agreement flag stay.
        PlayerPrefs.DeleteKey(LAST_QUICK_LOGIN_ACCOUNT);
        PlayerPrefs.DeleteKey(LAST_QUICK_LOGIN_PWD);
        PlayerPrefs.DeleteKey(LAST_QUICK_LOGIN_TYPE);
        PlayerPrefs.DeleteKey(ACCOUNTNUM);
        m_accountTypeList.Clear();
        Utils.ForEach(m_accountNum, (int i) =>
        {
            PlayerPrefs.DeleteKey(ACCOUNT + i);
            PlayerPrefs.DeleteKey(PWD + i);
            PlayerPrefs.DeleteKey(TYPE + i);
            PlayerPrefs.DeleteKey(PHONE + i);
            PlayerPrefs.DeleteKey(TIME + i);
        });

        PlayerPrefs.Save();
        LoadFromDB();
    }

    /// <summary>
    /// Returns without change when Check(orderId) fails. Otherwise higher slots shift down one:
    /// deleting slot 1 of 3 moves 2 to 1 and 3 to 2, removes slot 3 and its keys, and sets the
    /// count to 2. ReSave then rewrites the remaining slots.
    /// </summary>
    public override void Delete(int orderId)
    {
        if (!Check(orderId)) return;

        for (int i = orderId; i < m_accountNum; i++) //实际数量
        {
            if (data.ContainsKey(i))
            {
                data[i] = data[i + 1];
            }
        }

        data.Remove(m_accountNum);

        PlayerPrefs.DeleteKey(ACCOUNT + m_accountNum);
        PlayerPrefs.DeleteKey(PWD + m_accountNum);
        PlayerPrefs.DeleteKey(TYPE + m_accountNum);
        PlayerPrefs.DeleteKey(PHONE + m_accountNum);
        PlayerPrefs.DeleteKey(TIME + m_accountNum);
        m_accountNum--;

        ReSave();
    }

    /// <summary>
    /// Returns slot numbers, highest first, whose type is among the given ones; if slots 1 and 3
    /// match, the result is [3, 1], and passing no types gives an empty list.
    /// </summary>
    public List<int> GetAccountListFormType(params EN_ACCOUNT_TYPE[] type)
    {
        List<int> list = new List<int>();
        for (int i = m_accountNum; i >= 1; i--)
        {
            if (Check(i) && Array.IndexOf(type, Get(i).AccountType) >= 0)
            {
                list.Add(i);
            }
        }
        return list;
    }

    /// <summary>
    /// Writes the count and every slot from 1 to m_accountNum, saving after each slot.
    /// </summary>
    private void ReSave()
    {
        PlayerPrefs.SetInt(ACCOUNTNUM, m_accountNum);
        for (int i = m_accountNum; i >= 1; i--)
        {
            PlayerPrefs.SetString(ACCOUNT + i, data[i].Account);
            PlayerPrefs.SetString(PWD + i, data[i].Password);
            PlayerPrefs.SetInt(TYPE + i, (int)data[i].AccountType);
            PlayerPrefs.SetString(PHONE + i, data[i].BindPhone);
            PlayerPrefs.SetInt(TIME + i, data[i].AuthenTime);
            PlayerPrefs.Save();
        }
    }
}
