// Stand-in for the TalkingData Game Analytics SDK (TalkingDataGA, TDGAAccount): a stable device id; events and accounts are sent nowhere.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

public static class TalkingDataGA
{
    private static string m_deviceId;

    // The SDK's device id: stable on this machine.
    public static string GetDeviceId()
    {
        if (m_deviceId == null)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                m_deviceId = new Guid(hash).ToString("N");
            }
        }
        return m_deviceId;
    }

    // Nothing is sent.
    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
    }
}

public class TDGAAccount
{
    // Nothing is sent.
    public static TDGAAccount SetAccount(string accountId)
    {
        return new TDGAAccount();
    }
}
