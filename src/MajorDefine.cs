/*
 * Holds static data for the Major game: animation state names, a random cell type, award-to-music
 * and award-name lookups, nine paylines over a three-by-five grid, and rate steps. It also defines
 * structs that parse win records from JSON and Mary rounds from comma-separated text.
 * MarySingleRound splits its text into groups of six fields and hands each group to
 * MarySingleTurn.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJson;

public class MajorDefine
{
    public static readonly string NORMAL = "normal";
    public static readonly string GARY = "gray";
    public static readonly string FLASH = "flash";
    public static readonly string CELEBRATE = "celebrate";
    public static readonly string BOUNCE = "bounce";
    public static readonly string SHINE = "shine";
    
    /// <summary>
    /// 返回0-8中随机的一个数字对应的CellType
    /// </summary>
    public static CellType RandomType
    {
        get
        {
            // The integer overload of Random.Range excludes its upper bound, so the values are 0
            // to 8 inclusive, covering the first nine CellType values.
            return (CellType)UnityEngine.Random.Range(0, 9);
        }
    }

    /// <summary>
    /// Several awards share a track. Three, four and five Dragon all use MUSIC_DRAGON5, and every
    /// single-symbol "All" award uses MUSIC_ALLSAME.
    /// </summary>
    public static Dictionary<EN_AWARD_TYPE, EN_MUSIC_TYPE> WinMusicDic = new Dictionary<EN_AWARD_TYPE, EN_MUSIC_TYPE>()
    {
        {EN_AWARD_TYPE.Award_ThreeAxe,EN_MUSIC_TYPE.MUSIC_AXE3 },
        {EN_AWARD_TYPE.Award_FourAxe,EN_MUSIC_TYPE.MUSIC_AXE4 },
        {EN_AWARD_TYPE.Award_FiveAxe,EN_MUSIC_TYPE.MUSIC_AXE3 },
        {EN_AWARD_TYPE.Award_ThreeSpear,EN_MUSIC_TYPE.MUSIC_SPEAR3 },
        {EN_AWARD_TYPE.Award_FourSpear, EN_MUSIC_TYPE.MUSIC_SPEAR4},
        {EN_AWARD_TYPE.Award_FiveSpear,EN_MUSIC_TYPE.MUSIC_SPEAR5 },
        {EN_AWARD_TYPE.Award_ThreeSword,EN_MUSIC_TYPE.MUSIC_SWORD3 },
        {EN_AWARD_TYPE.Award_FourSword,EN_MUSIC_TYPE.MUSIC_SWORD4 },
        {EN_AWARD_TYPE.Award_FiveSword,EN_MUSIC_TYPE.MUSIC_SWORD5 },
        {EN_AWARD_TYPE.Award_ThreeLu,EN_MUSIC_TYPE.MUSIC_LU3 },
        {EN_AWARD_TYPE.AWard_FourLu,EN_MUSIC_TYPE.MUSIC_LU4 },
        {EN_AWARD_TYPE.Award_FiveLu,EN_MUSIC_TYPE.MUSIC_LU5 },
        {EN_AWARD_TYPE.Award_ThreeLin,EN_MUSIC_TYPE.MUSIC_LIN3 },
        {EN_AWARD_TYPE.Award_FourLin,EN_MUSIC_TYPE.MUSIC_LIN4 },
        {EN_AWARD_TYPE.Award_FiveLin,EN_MUSIC_TYPE.MUSIC_LIN5 },
        {EN_AWARD_TYPE.Award_ThreeSong,EN_MUSIC_TYPE.MUSIC_SONG3 },
        {EN_AWARD_TYPE.AWard_FourSong,EN_MUSIC_TYPE.MUSIC_SONG4 },
        {EN_AWARD_TYPE.Award_FiveSong,EN_MUSIC_TYPE.MUSIC_SONG5 },
        {EN_AWARD_TYPE.Award_ThreeFlag,EN_MUSIC_TYPE.MUSIC_FLAG3 },
        {EN_AWARD_TYPE.Award_FourFlag,EN_MUSIC_TYPE.MUSIC_FLAG4 },
        {EN_AWARD_TYPE.Award_FiveFlag,EN_MUSIC_TYPE.MUSIC_FLAG5 },
        { EN_AWARD_TYPE.Award_ThreePlaque,EN_MUSIC_TYPE.MUSIC_HALL3 },
        {EN_AWARD_TYPE.Award_FourPlaque,EN_MUSIC_TYPE.MUSIC_HALL4 },
        {EN_AWARD_TYPE.Award_FivePlaque,EN_MUSIC_TYPE.MUSIC_HALL5 },
        {EN_AWARD_TYPE.Award_ThreeDragon,EN_MUSIC_TYPE.MUSIC_DRAGON5 },
        {EN_AWARD_TYPE.Award_FourDragon,EN_MUSIC_TYPE.MUSIC_DRAGON5 },
        {EN_AWARD_TYPE.Award_FiveDragon,EN_MUSIC_TYPE.MUSIC_DRAGON5 },
        {EN_AWARD_TYPE.Award_AllWeapon,EN_MUSIC_TYPE.MUSIC_ALLWEAPON },
        {EN_AWARD_TYPE.Award_AllPerson,EN_MUSIC_TYPE.MUSIC_ALLPERSON },
        {EN_AWARD_TYPE.Award_AllAxe,EN_MUSIC_TYPE.MUSIC_ALLSAME },
        {EN_AWARD_TYPE.Award_AllSpear,EN_MUSIC_TYPE.MUSIC_ALLSAME },
        {EN_AWARD_TYPE.Award_AllSword,EN_MUSIC_TYPE.MUSIC_ALLSAME },
        {EN_AWARD_TYPE.Award_AllLu,EN_MUSIC_TYPE.MUSIC_ALLSAME },
        {EN_AWARD_TYPE.Award_AllLin,EN_MUSIC_TYPE.MUSIC_ALLSAME },
        {EN_AWARD_TYPE.Award_AllSong,EN_MUSIC_TYPE.MUSIC_ALLSAME },
        {EN_AWARD_TYPE.AWard_AllFlag,EN_MUSIC_TYPE.MUSIC_ALLSAME },
        {EN_AWARD_TYPE.Award_AllPlaque,EN_MUSIC_TYPE.MUSIC_ALLSAME },
        {EN_AWARD_TYPE.Award_AllDragon,EN_MUSIC_TYPE.MUSIC_ALLSAME },
    };

    public static string GetAwardString(int index)
    {
        // Only indices 27 to 37 have names. Any other value, including the line awards, returns
        // "--". RecordMessage uses this for its awardType text.
        switch (index)
        {
            case 27:
                return "全盘武器奖";
            case 28:
                return "全盘人物奖";
            case 29:
                return "全盘斧头奖";
            case 30:
                return "全盘银枪奖";
            case 31:
                return "全盘金刀奖";
            case 32:
                return "全盘鲁智深";
            case 33:
                return "全盘林冲奖";
            case 34:
                return "全盘宋江奖";
            case 35:
                return "全替天行道";
            case 36:
                return "全盘忠义堂";
            case 37:
                return "全盘龙头奖";
            default:
                return "--";
        }
    }

    public static int[,,] CheckArray = new int[,,]{
    { { 1, 0 }, { 1, 1 }, { 1, 2 }, { 1, 3 }, { 1, 4 } },
    { { 0, 0 }, { 0, 1 }, { 0, 2 }, { 0, 3 }, { 0, 4 } },
    { { 2, 0 }, { 2, 1 }, { 2, 2 }, { 2, 3 }, { 2, 4 } },
    { { 0, 0 }, { 1, 1 }, { 2, 2 }, { 1, 3 }, { 0, 4 } },
    { { 2, 0 }, { 1, 1 }, { 0, 2 }, { 1, 3 }, { 2, 4 } },
    { { 0, 0 }, { 0, 1 }, { 1, 2 }, { 0, 3 }, { 0, 4 } },
    { { 2, 0 }, { 2, 1 }, { 1, 2 }, { 2, 3 }, { 2, 4 } },
    { { 1, 0 }, { 2, 1 }, { 2, 2 }, { 2, 3 }, { 1, 4 } },
    { { 1, 0 }, { 0, 1 }, { 0, 2 }, { 0, 3 }, { 1, 4 } },};

    /// <summary>
    /// Seven ascending values.
    /// </summary>
    public static int[] RateArray = new int[] { 100, 200, 500, 1000, 2000, 5000, 10000 };
}

public struct RecordMessage
{
    public string time;
    public string nickName;
    public string awardType;
    public string awardNum;

    /// <summary>
    /// Expects the keys time, nickName, awardType and award. awardNum takes the first value
    /// enumerated from the award object and stays "0000" when that object is empty. If award is not
    /// a JsonObject, the as cast gives null and the foreach throws NullReferenceException.
    /// </summary>
    public RecordMessage(string str)
    {
        JsonObject jsonObject = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(str);
        time = jsonObject["time"].ToString();
        nickName = jsonObject["nickName"].ToString();
        awardType = MajorDefine.GetAwardString(System.Convert.ToInt32(jsonObject["awardType"]));
        awardNum = "0000";
        JsonObject awardObject = jsonObject["award"] as JsonObject;
        foreach (KeyValuePair<string,object> item in awardObject)
        {
            awardNum = item.Value.ToString();
            break;
        }
    }
}


public struct MarySingleRound
{
    public List<MarySingleTurn> marySingleRoundList;


    /// <summary>
    /// The text must hold a multiple of six comma-separated fields, or array[i + j] runs past the
    /// end and throws. For example, twelve fields give two turns.
    /// </summary>
    public MarySingleRound(string str)
    {
        marySingleRoundList = new List<MarySingleTurn>();
        string[] array = str.Split(',');
        for (int i = 0; i < array.Length; i+=6)
        {
            string[] temp = new string[6];
            for (int j = 0; j < temp.Length; j++)
            {
                temp[j] = array[i + j];
            }
            marySingleRoundList.Add(new MarySingleTurn(temp));
        }
    }
}
public struct MarySingleTurn
{
    public CellType stopCells;
    public List<CellType> cells;
    public ulong winGold;

    /// <summary>
    /// Field 0 is the stop cell, fields 1 to 4 are four cells, and field 5 is the win as an
    /// unsigned 64-bit value. For example, ["3","1","2","4","5","100"] gives stopCells 3, cells
    /// [1,2,4,5] and winGold 100. Non-numeric fields make Convert throw FormatException.
    /// </summary>
    public MarySingleTurn(string[] list)
    {
        stopCells = (CellType)Convert.ToInt32(list[0]);
        cells = new List<CellType>();
        cells.Add((CellType)Convert.ToInt32(list[1]));
        cells.Add((CellType)Convert.ToInt32(list[2]));
        cells.Add((CellType)Convert.ToInt32(list[3]));
        cells.Add((CellType)Convert.ToInt32(list[4]));
        winGold = Convert.ToUInt64(list[5]);


    }
}
