/*
 * Defines the data robot actions share. AIFire describes one robot shot and is sent as the
 * robot-shoot notification payload. InputData is the per-robot state handed to every AIAction each
 * frame: target fish, player, shoot clock and action timing. AiInput holds the same fields as
 * InputData except the target transform.
 */
using FrameWork;
using SimpleJson;
using UnityEngine;

public struct AIFire
{
    public int     RobotId;    //机器人id
    public Vector3 TargetFishPos;
    public bool    IsLock;
    public float   FireAngle;
    public bool    UseItem;
    public int     ItemId;
    public bool    RobotLockItem;
    /// <summary>
    /// Resets only RobotId and TargetFishPos, and the other fields keep their values.
    /// </summary>
    public void Clear()
    {
        RobotId = 0;
        TargetFishPos = Vector3.zero;
    }
}

public class AiInput
{
    public   int       chairId;    //机器人id

    public   float     shootClock;


    public   NormalFish     target;     //目标鱼


    public   Player    player;

    public   AIFire    robotFire;


    public   float     totleTime;

    public   float     currentTime;

    public   float     reCaculateTime;

    public float shootSpeed = FrameWork.Define.SHOOTRATE;
}
/// <summary>
/// 输入Action的信息
/// </summary>
public class InputData
{
    public   int       chairId;    //机器人id

    public   float     shootClock;


    public   NormalFish     target;     //目标鱼
    public Transform     targetTransform;     //目标鱼的位置


    public   Player    player;

    public   AIFire    robotFire;


    public   float     totleTime;

    public   float     currentTime;

    public   float     reCaculateTime;

    /// <summary>
    /// Shoot interval in seconds: Excute fires once shootClock reaches this value.
    /// </summary>
    public float shootSpeed = FrameWork.Define.SHOOTRATE;
}
