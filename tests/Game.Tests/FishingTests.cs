using System.Collections.Generic;
using FrameWork;
using SimpleJson;
using UnityEngine;
using Xunit;

// C. Fishing: choose a room and sit down, play, the room's tools.
public class FishingTests
{
    [Fact]
    public void Scratch()
    {
        Play.StartToHall();
        Play.Click("UI Root/MainViewV1(Clone)/1003");
        Play.RunUntil(() => !string.IsNullOrEmpty(Play.Label("UI Root/RegularRoomList(Clone)/Tween/Rooms/1001/RoomInfo/RoomName")));
        System.Console.WriteLine("ROOM " + Play.Label("UI Root/RegularRoomList(Clone)/Tween/Rooms/1001/RoomInfo/RoomName"));
        Play.Click("UI Root/RegularRoomList(Clone)/Tween/Rooms/1001");
        for (int i = 0; i < 100; i++) { Engine.RunFrame(); System.Threading.Thread.Sleep(5); }
        Dump();
    }

    static void Dump()
    {
        foreach (var root in Object.FindObjectsOfType<Transform>())
            if (root.parent == null) Dump(root, root.name);
    }
    static void Dump(Transform t, string path)
    {
        if (!t.gameObject.activeSelf) return;
        foreach (var l in t.GetComponents<UILabel>()) if (!string.IsNullOrEmpty(l.text)) System.Console.WriteLine("L " + path + " = " + l.text);
        foreach (var c in t.GetComponents<MonoBehaviour>()) if (!(c is UIWidget) && !(c is UIPart)) System.Console.WriteLine("S " + path + " : " + c.GetType().Name);
        for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }
}
