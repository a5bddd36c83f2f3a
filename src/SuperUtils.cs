/*
 * Static helpers exposed to Lua through xLua's LuaCallCSharp attribute, covering null and
 * type-name checks, component lookup by type name, vibration, a blocking text download, MAC
 * address lookup, string formatting and checks, and date conversion. No method shares state, so
 * calls need no setup or order.
 */
using XLua;
using UnityEngine;


using System.Text;
using System.Text.RegularExpressions;
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Cache;



[LuaCallCSharp]
public static class SuperUtils
{

    public static bool IsNull(object obj)
    {

        return obj == null;
    }

    public static string GetTypeName(object obj)
    {

        if (obj == null)
        {
            return "Null";
        }

        return obj.GetType().Name;
    }

    public static Component GetComponent(GameObject go, string type)
    {

        Component com = go.GetComponent(type);

        // Unity objects overload ==, so this hands Lua a real null for a missing component.
        if (com == null)
        {
            return null;
        }

        return com;
    }

    public static Component GetComponent(RectTransform rt, string type)
    {

        Component com = rt.GetComponent(type);

        if (com == null)
        {

            return null;
        }

        return com;
    }

    public static int GetRunEnviroment()
    {

        return 1;

    }

    public static void Shock()
    {

        UnityEngine.Handheld.Vibrate();
    }

    public static string GetKeFuMessage(string url)
    {

        string strMessage = null;
        WebClient client = new WebClient();
        client.Credentials = CredentialCache.DefaultCredentials;
        // Blocks until the whole body arrives and throws WebException on network or HTTP errors,
        // which is not caught here.
        byte[] pageData = client.DownloadData(url);
        strMessage = Encoding.UTF8.GetString(pageData);

        return strMessage;
    }

    public static string getMacAdress()
    {
        string strMacAddress = string.Empty;
        NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
        foreach (NetworkInterface ni in nis)
        {
            // Only interfaces that are up count, and the first non-empty, non-zero address wins;
            // with none, the last address read is returned, possibly empty.
            if (ni.OperationalStatus == OperationalStatus.Up)
            {
                strMacAddress = ni.GetPhysicalAddress().ToString();
                if (strMacAddress != string.Empty && strMacAddress != "000000000000")
                {
                    return strMacAddress;
                }
            }
        }

        return strMacAddress;
    }

    public static byte[] GetUtf8Bytes(string str)
    {

        return Encoding.UTF8.GetBytes(str);
    }

    public static string getCombinedStr(string str, string[] _params)
    {
        try
        {
            // Each string element fills one placeholder: "{0}-{1}" with a and b gives "a-b", while
            // "{2}" with two elements throws FormatException and yields an empty string.
            str = string.Format(str, _params);
            return str;
        }
        catch (Exception)
        {
            str = "";
            return str;
        }
    }


    public static string getNumberFromStr(string str)
    {
        // Drops every non-digit run, so "a1b22" becomes "122".
        string new_str = Regex.Replace(str, @"[^0-9]+", string.Empty);
        return new_str;
    }

    public static bool checkStrJustContainChinese(string str)
    {
        for (var i = 0; i < str.Length; i++)
        {
            // Any ASCII character fails, so all non-ASCII text passes and an empty string returns
            // true.
            if (str[i] <= 127)
            {
                return false;
            }
        }
        return true;
    }

    //判断字符串是否为数字字母组合
    public static bool IsDigitOrLetter(string str)
    {
        if (Regex.IsMatch(str, @"(?i)^[0-9a-z]+$"))
        {
            return true;
        }
        return false;
    }

    public static bool CheckCidInfo(string cid)
    {
        // Checks shape only: 18 characters, a leading 1-9, a year starting 18, 19, 2 or 3, month
        // 01-12, day 01-31, three digits and a final digit or X; the final character is not
        // checked against the others.
        Regex r = new Regex("^[1-9]\\d{5}(18|19|([23]\\d))\\d{2}((0[1-9])|(10|11|12))(([0-2][1-9])|10|20|30|31)\\d{3}[0-9Xx]$");
        Match m = r.Match(cid);
        if (!m.Success)
        {
            return false;
        }

        return true;
    }

    public static int GetTimeStamp(DateTime dt)
    {
        // Counting from 08:00 on 1 Jan 1970 turns a UTC+8 wall-clock time into Unix seconds, so
        // 08:01 that day gives 60; past early 2038 the Int32 conversion throws.
        DateTime dt1970 = new DateTime(1970, 1, 1, 8, 0, 0);
        int time_stame = Convert.ToInt32((dt - dt1970).TotalSeconds);
        return time_stame;
    }

    public static int GetDayOfWeek(DateTime t)
    {
        DayOfWeek week = t.DayOfWeek;
        Debug.LogError(week);
        int dayOfWeek = 0;
        // Renumbers DayOfWeek's Sunday=0 scheme to Monday=1 through Sunday=7, and the default
        // keeps 0.
        switch (week)
        {
            case (DayOfWeek.Monday):
                {
                    dayOfWeek = 1;
                    break;
                }
            case (DayOfWeek.Tuesday):
                {
                    dayOfWeek = 2;
                    break;
                }
            case (DayOfWeek.Wednesday):
                {
                    dayOfWeek = 3;
                    break;
                }
            case (DayOfWeek.Thursday):
                {
                    dayOfWeek = 4;
                    break;
                }
            case (DayOfWeek.Friday):
                {
                    dayOfWeek = 5;
                    break;
                }
            case (DayOfWeek.Saturday):
                {
                    dayOfWeek = 6;
                    break;
                }
            case (DayOfWeek.Sunday):
                {
                    dayOfWeek = 7;
                    break;
                }
            default:
                break;
        }

        return dayOfWeek;
    }



}
