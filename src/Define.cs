/*
 * Plain data holders for room types and the JSON detail payloads tied to them. BossRoom and
 * PrizeRoom both extend Room. PrizeRoom implements IComparable on PrizeRankValue, so an ArrayList
 * of prize rooms can be put in rank order with Sort().
 */
using System;
using FrameWork;
using UnityEngine;
using SimpleJson;

public class Room
{
    public int RoomID;

    public FrameWork.GameType KindID;
}

public class BossRoom : Room
{
    public int BossId;
    public bool IsOpen;
    public bool IsDone;
    public string OpenTime;
}

public class PrizeRoom : Room, IComparable
{
    public int PrizeRankValue;
    public string RoomName;
    public System.Collections.ArrayList AwardList = new System.Collections.ArrayList();
    public System.Collections.ArrayList LimitList = new System.Collections.ArrayList();
    public int TabId;
    public int ChairCount;
    public PrizeMatchType Type;
    public float MatchTime;
    public float RemainTime;
    public string OpenTime;
    public string IconId;
    public int Token;

    public int RemainRegistrationTime;
    public int RestrationNum;
    public int MaxPlayers;
    public int Status;
    public int IsRegistration;
    public int maxRank;
    public int maxScore;
    //新房间详情
    public PrizeRoomDetail detail;

    /// <summary>
    /// Returns 1, -1 or 0 by comparing PrizeRankValue, so sorting is ascending. For example, 3
    /// against 5 gives -1, and equal values give 0. A null or non-PrizeRoom argument does not
    /// produce a result: the cast or the field read fails, and the catch turns that into a thrown
    /// Exception.
    /// </summary>
    public int CompareTo(object obj)
    {
        int returnValue = 0;
        try
        {
            PrizeRoom register2 = (PrizeRoom)obj;
            if ((double)PrizeRankValue > (double)register2.PrizeRankValue)
            {
                returnValue = 1;
            }
            else if ((double)PrizeRankValue < (double)register2.PrizeRankValue)
            {
                returnValue = -1;
            }
        }
        catch (Exception ex)
        {
            throw new Exception("比较异常", ex.InnerException);
        }
        return returnValue;
    }
}

public class PrizeRoomDetail
{

    public int challengeTimes;
    public int token;
    /// <summary>
    /// Room limits and awards are kept as raw JSON objects rather than parsed into fields.
    /// </summary>
    public JsonObject roomLimit;
    public JsonObject awardList;
}

public class InviteFriendsDetail
{

    public string inviteCode;
    public int inviteNum;
    public int isGainRecommedAward;
    public JsonObject boxStatus;

}
