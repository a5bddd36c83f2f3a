using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// Core classes the jobs rest on: sensitive words, the login form seal, main-thread hand-over, tab groups.
public class CoreTests
{
    // Private half of the key pair whose public half SecurityUtils seals login forms with (the login server's side).
    const string LoginServerKey = @"-----BEGIN PRIVATE KEY-----
MIICdwIBADANBgkqhkiG9w0BAQEFAASCAmEwggJdAgEAAoGBAJoljNKESmL12EWR
qxJ7oE22lpe7P9+Ev4PCoeYpNREHoOA5p/oufO6c80wI+q9Q2MdxdgKCb1Afx+/p
+5aYgx7yuYYC8A/DtJvAnQa3vLmVMsFXaWGAqcbwRYDxJ6/Q5CpSicJJD4bDk6HU
9dOspuA8DRY26BT7Hbec3MI66P+vAgMBAAECgYAwjuWmp1/bfsCLYdD3OJSOBpe3
4pfDbMj708M2gwKhg7qtB9yflidq72xBJo75zUkMwvQ+5CH2ppxQOnAzx4V+LCWu
WfLC5nz1tkoM9NaMujzf/ix1xDSqHVXoWvW307EU4/N7dZuCCHlPsNwoMHFGIiSp
bH4VuKJp2oy6iebCmQJBAMfflpSX80+MOsP+C4c5zZyU0m+PwPQY82Y4tkuvTEjX
U9u/iuyW/WUAPLcX7oiHDtyDhwYVZOHKQzO0ZaOPY8sCQQDFbsekyqcYnAtixqVl
BQEQ/PCdxCz7/Nbv15L/EoyoUPtBNFf1v7SIzmSBxrf8JACAM6T5zCZ/oAgb2SYV
wL8tAkEAgmiXzwv1bImKLiarTuegB/Hx+2hH9Pvyk1edWXReyYf05wPqmMNLQYMO
Gkg7EklMoQQQLR/4Wnmlry6cwkLkUQJAFi8wd6/dvsIp9Vtk0kkRqZsCXnfgph/u
9tw+RDMNYwxWbyk2iQKVgpnOaVau7cIN3FnxO7BY0xZkUty/jsotsQJBAJLbGXU0
x++m9lZFUcftnPP2/aZAkEh34gIBWq/7UheZ/ZYSEYU460AyA6xY9Dx2GPOQS5iN
Hyo/GBEIBiphjAk=
-----END PRIVATE KEY-----";

    [Fact]
    public void SensitiveWords_FromResources_AreFoundAndMasked()
    {
        var mgr = new SensitiveWordMgr();
        mgr.LoadWordFile(Resources.Load<TextAsset>("SensitiveWord").text);

        Assert.True(mgr.CheckString("谁有外挂"));
        Assert.True(mgr.CheckString("FUCK"));
        Assert.False(mgr.CheckString("一起捕鱼"));
        Assert.Equal("不要**，开**", mgr.Filter("不要赌博，开外挂"));
    }

    [Fact]
    public void LoginForm_IsSealedForTheServer_AndSignedWithMd5OfTimeAndData()
    {
        var security = Singleton<SecurityUtils>.Instance();
        string form = "{\"UN\":\"" + new string('a', 32) + "\",\"PW\":\"" + new string('b', 64) + "\",\"GT\":1,\"CH\":10001}";

        string data = security.Encry_RSA(form);
        using (RSA rsa = RSA.Create())
        {
            rsa.ImportFromPem(LoginServerKey);
            byte[] sealedBytes = Convert.FromBase64String(data);
            Assert.Equal(256, sealedBytes.Length); // two 128-byte blocks: the form is longer than one block holds
            var plain = new StringBuilder();
            for (int i = 0; i < sealedBytes.Length; i += 128)
                plain.Append(Encoding.UTF8.GetString(rsa.Decrypt(sealedBytes.AsSpan(i, 128).ToArray(), RSAEncryptionPadding.Pkcs1)));
            Assert.Equal(form, plain.ToString());
        }

        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", security.Encry_MD5("abc"));
        Assert.Matches("^[0-9a-f]{32}$", security.Encry_MD5("1700000000000" + data));
    }

    [Fact]
    public void HotFixConfig_IsDecodedToItsJson()
    {
        string file = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"1\":{\"appName\":\"捕鱼\"}}"));
        Assert.Equal("{\"1\":{\"appName\":\"捕鱼\"}}", Singleton<SecurityUtils>.Instance().Decrypto(file));
    }

    [Fact]
    public void Loom_RunsTimerThreadCallbacksOnTheMainThreadInTheNextFrame()
    {
        Engine.Reset();
        Engine.RunFrame();
        MonoSingleton<Loom>.Instance();
        int mainThread = Thread.CurrentThread.ManagedThreadId;
        int ranOn = -1;

        var timerThread = new Thread(() => Loom.CallInForeground(data => ranOn = Thread.CurrentThread.ManagedThreadId));
        timerThread.Start();
        timerThread.Join();
        Assert.Equal(-1, ranOn);
        Engine.RunFrame();
        Assert.Equal(mainThread, ranOn);
    }

    [Fact]
    public void ToggleGroup_KeepsOneSelected_AndReportsNoneAsCount()
    {
        Engine.Reset();
        var grid = new GameObject("Grid");
        var group = grid.AddComponent<UIBetterToggleGroup>();
        for (int i = 0; i < 3; i++)
        {
            var item = new GameObject("Item" + i);
            item.transform.parent = grid.transform;
            item.AddComponent<UIBetterToggle>();
        }
        group.RefreshToggle();
        Assert.Equal(3, group.GetSelectIndex());

        UICamera.Notify(group.toggleList[1].gameObject, "OnClick", null);
        UICamera.Notify(group.toggleList[2].gameObject, "OnClick", null);
        Assert.Equal(2, group.GetSelectIndex());
        Assert.Equal(EN_BETTER_TOGGLE_STATE.UNSELECT, group.toggleList[1].state);

        group.UnSelectAll();
        Assert.Equal(3, group.GetSelectIndex());
    }
}
