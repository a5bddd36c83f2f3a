/*
 * Drives robot players by chair id. MountRobots stores an InputData per chair in the base data map
 * and mirrors it in m_data without duplicates. It also gives the chair a fresh AINode, sets its
 * fire rate and announces the mount. Update runs every node against its chair's data while a game
 * is playing. Delete and DeleteAll clear all three collections together.
 */
using System.Collections.Generic;
using FrameWork;

public class RobotMgr : GameData<RobotMgr, int, InputData>
{
    List<InputData> m_data = new List<InputData>();

    //内部机器人树
    Dictionary<int, AINode> m_tree = new Dictionary<int, AINode>();

    public override void Delete(int key)
    {
        InputData d = m_data.Find((InputData it) => {
            return it.player.ChairId == key;
        });

        m_data.Remove(d);
        m_tree.Remove(key);

        base.Delete(key);
    }

    public override void DeleteAll()
    {
        if (m_data != null)
        {
            m_data.Clear();
        }

        m_tree.Clear();

        base.DeleteAll();
    }

    //装载机器人
    public void MountRobots(FrameWork.Player robot)
    {

        if (m_data == null)
        {
            m_data = new List<InputData>();
        }

        // Remounting replaces the chair's AI node but reuses its InputData.
        m_tree[robot.ChairId] = new AINode();

        if (!data.ContainsKey(robot.ChairId))
        {
            data[robot.ChairId] = new InputData();
        }

        data[robot.ChairId].player = robot;

        //改机器人的劲射速率
        data[robot.ChairId].shootSpeed = Define.SHOOTRATE;

        InputData d = m_data.Find((InputData it) => {
            return it.player.ChairId == robot.ChairId;
        });

        if (d == null)
        {
            m_data.Add(data[robot.ChairId]);
        }
        else
        {
            // An existing entry for the chair is swapped in place, keeping one list entry per
            // chair.
            m_data[m_data.IndexOf(d)] = data[robot.ChairId];
        }


        MonoSingletonDes<GunMgr>.Instance().SetRobotRate(robot);
        Utils.Notify(UIGameMsgType.UINotify_Mount_Robot_To_Player, robot.ChairId);
    }

    void RobotFire()
    {
        if (!Singleton<GameMgr>.Instance().IsPlaying)
        {
            return;
        }

        if (data.Count <= 0)
        {
            return;
        }

        foreach (var kv in m_tree)
        {
            // Every node key must also be a key in data, which MountRobots ensures by filling
            // both.
            kv.Value.Excute(data[kv.Key]);
        }
    }


    public void Update()
    {
        RobotFire();
    }
}
