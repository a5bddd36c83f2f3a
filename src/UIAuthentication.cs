/*
 * Real-name form that checks the name and ID number locally before passing them to
 * AccountMgr.PreventAddiction, closing once that call reports back. The name must be 2 to 6 CJK
 * ideographs. The ID must be 18 characters with a valid date and check character, or 15 digits
 * with a valid date. The help section is hidden on every enable and toggled by its two buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class UIAuthentication : UIActionBase
{
    Transform mHelp;
    Transform mClose;
    Transform mCloseHelp;
    Transform mOK;

    UIInput mName;
    UIInput mID;

    Transform mHelpPart;

    void Awake()
    {
        // Children are found by fixed paths, so renaming a node in the prefab breaks these
        // lookups.
        mHelp = transform.Find("TweenRoot/Help");
        mHelpPart = transform.Find("TweenRoot/Help/HelpPart");
        mClose = transform.Find("TweenRoot/Close");
        mCloseHelp = transform.Find("TweenRoot/Help/HelpPart/HelpSp");
        mOK = transform.Find("TweenRoot/Ensure");
        mName = transform.Find("TweenRoot/NameLabel").GetComponent<UIInput>();
        mID = transform.Find("TweenRoot/IDLabel").GetComponent<UIInput>();

        UIEventListener.Get(mClose.gameObject).onClick = OnBackEvent;
        UIEventListener.Get(mCloseHelp.gameObject).onClick = OnCloseHelp;
        UIEventListener.Get(mHelp.gameObject).onClick = OnOpenHelp;
        UIEventListener.Get(mOK.gameObject).onClick = OnOk;
    }

    void OnOk(GameObject go)
    {
        if (!CheckName(mName.value))
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_UIAUTHEN_ERROR_01");
            return;
        }

        if (!CheckIDCard(mID.value))
        {
            Singleton<UIPopsMgr>.Instance().CreateNormalPop("TEXT_UIAUTHEN_ERROR_02");
            return;
        }

        Singleton<AccountMgr>.Instance().PreventAddiction(mName.value, mID.value, () =>
        {
            OnBackEvent(null);
        });
    }

    void OnCloseHelp(GameObject go)
    {
        mHelpPart.gameObject.SetActive(false);
    }

    void OnOpenHelp(GameObject go)
    {
        mHelpPart.gameObject.SetActive(true);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        OnCloseHelp(null);
    }

    bool CheckName(string s)
    {
        if (s.Length < 2 || s.Length > 6)
            return false;

        // Every character must lie in U+4E00 to U+9FA5, so letters, digits and spaces fail.
        return Regex.IsMatch(s, @"^[\u4e00-\u9fa5]+$");
    }

    bool CheckIDCard(string idNumber)
    {
        if (idNumber.Length == 18)
        {
            bool check = CheckIDCard18(idNumber);
            return check;
        }
        else if (idNumber.Length == 15)
        {
            bool check = CheckIDCard15(idNumber);
            return check;
        }
        else
            return false;
    }

    // 18位身份证验证
    bool CheckIDCard18(string idNumber)
    {
        long n = 0;
        // The first 17 characters must parse as a number of at least 10^16, which means 17 digits
        // with no leading zero. The full string must also parse once x or X becomes 0, so only the
        // last character may be a letter.
        if (long.TryParse(idNumber.Remove(17), out n) == false
            || n < Math.Pow(10, 16) || long.TryParse(idNumber.Replace('x', '0').Replace('X', '0'), out n) == false)
        {
            return false;//数字验证                
        }
        string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
        if (address.IndexOf(idNumber.Remove(2)) == -1)
        {
            return false;//省份验证  
        }
        // Characters 7 to 14 become a date: "19900101" turns into "199001-01" and then
        // "1990-01-01".
        string birth = idNumber.Substring(6, 8).Insert(6, "-").Insert(4, "-");
        DateTime Time;
        Time = new DateTime();
        if (DateTime.TryParse(birth, out Time) == false)
        {
            return false;//生日验证  
        }
        string[] arrVarifyCode = "1,0,x,9,8,7,6,5,4,3,2".Split(',');
        string[] Wi = "7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2".Split(',');
        char[] Ai = idNumber.Remove(17).ToCharArray();
        int sum = 0;
        for (int i = 0; i < 17; i++)
        {
            sum += int.Parse(Wi[i]) * int.Parse(Ai[i].ToString());
        }
        int y = -1;
        // The weighted sum of the first 17 digits mod 11 picks the expected check character. For
        // example, a sum of 200 leaves 2, which selects "x". The last character is lowercased
        // first, so "X" matches too.
        Math.DivRem(sum, 11, out y);
        if (arrVarifyCode[y] != idNumber.Substring(17, 1).ToLower())
        {
            return false;//校验码验证  
        }
        else
        {
            return true;//符合GB11643-1999标准  
        }
    }

    // 15位
    bool CheckIDCard15(string idNumber)
    {
        long n = 0;
        if (long.TryParse(idNumber, out n) == false || n < Math.Pow(10, 14))
        {
            return false;//数字验证  
        }
        string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
        if (address.IndexOf(idNumber.Remove(2)) == -1)
        {
            return false;//省份验证  
        }
        // Six date digits gain dashes the same way: "900101" becomes "9001-01" and then
        // "90-01-01".
        string birth = idNumber.Substring(6, 6).Insert(4, "-").Insert(2, "-");
        DateTime Time;
        Time = new DateTime();
        if (DateTime.TryParse(birth, out Time) == false)
        {
            return false;//生日验证  
        }
        return true;//符合15位身份证标准  
    }

}
