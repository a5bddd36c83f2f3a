using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// Plays the program as a person does, in-process: the start as the host does it (Program.Boot), frames, clicks.
public static class Play
{
    static Microsoft.AspNetCore.Builder.WebApplication server;

    // The program's start up to the hall, through the tourist login against the game-server stand-in (the address
    // in Resources/DefineConfig). Each call is a fresh start: the world is reset and the start's registries emptied,
    // as in a new process.
    public static void StartToHall()
    {
        server ??= GameServer.Program.Start(5100, Path.Combine(AppContext.BaseDirectory, "data.json"));
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        UIDefine.uiDic.Clear();
        foreach (var registry in new[] { typeof(ResLoadManager<EN_PREFAB_TYPE, Transform>), typeof(ResLoadManager<EN_MUSIC_TYPE, AudioClip>) })
            ((System.Collections.IDictionary)registry.GetField("uiDic", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null)).Clear();
        UIActionBase.ClearAction();     // the hall's pop-up queues (static), empty in a new process
        UIPopBase.ClearAction();
        Program.Boot();
        RunUntil(() => GameObject.Find("UI Root/UIUserAgreement(Clone)") != null);
        Click("UI Root/UIUserAgreement(Clone)/baseTf10");
        Click("UI Root/UILogIn(Clone)/Checkbox");
        Click("UI Root/UILogIn(Clone)/Btn_QuickLogIn");
        RunUntil(() => !string.IsNullOrEmpty(Label("UI Root/MainViewV1(Clone)/Money/Label")));
    }

    public static void Click(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no active object at " + path);
        UICamera.Notify(go, "OnClick", null);
        Engine.RunFrame();
    }

    public static string Label(string path)
    {
        GameObject go = GameObject.Find(path);
        return go == null ? null : go.GetComponents<UILabel>().Select(l => l.text).FirstOrDefault();
    }

    // Runs frames (the network works on other threads, so frames wait a little) until the condition holds.
    public static void RunUntil(Func<bool> done, int seconds = 20)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        while (!done() && DateTime.UtcNow < end)
        {
            Engine.RunFrame();
            Thread.Sleep(5);
        }
        Assert.True(done());
    }
}
