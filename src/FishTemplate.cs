/*
 * Holds one fish type's settings, filled by Analysic from a JSON record keyed by the fish type id.
 * Born and hit speech lines are localized at parse time into private lists. FishBornSpeakContent
 * and FishHitSpeakContent then pick one line at random on every read, so two reads can return
 * different text. CanRound makes a fresh random draw against goldRound on each read. StayPos is
 * built from the numbers parsed out of "stayPos".
 */
using FrameWork;
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FishTemplate : ITemplate
{
    public string FishHitSpeakContent
    {
        get
        {
            // The int overload of Random.Range excludes its upper bound, so the index runs from 0
            // to Count-1.
            return this.fishHitSpeakContentList[UnityEngine.Random.Range(0, this.fishHitSpeakContentList.Count)];
        }
    }

    private float goldRound { get; set; }

    public bool CanRound
    {
        get
        {
            // Random.value lies in [0,1], so goldRound acts as a probability. For example, 0.3
            // yields true on about 30% of reads. A value of 0 or below never yields true.
            return this.goldRound > 0f && this.goldRound > UnityEngine.Random.value;
        }
    }

    public int MaxFishNum { get; private set; }

    public float FishHitSpeakRate { get; private set; }

    public float FishHitSpeakTime { get; private set; }

    public string FishBornSpeakContent
    {
        get
        {
            return this.fishBornSpeakContentList[UnityEngine.Random.Range(0, this.fishBornSpeakContentList.Count)];
        }
    }

    public float FishBornSpeakRate { get; private set; }

    public float FishBornSpeakTime { get; private set; }

    public string FishName { get; private set; }

    public int FishExpMax { get; private set; }

    public int FishExpMin { get; private set; }

    public int FishType { get; private set; }

    public string FishIcon { get; private set; }

    public int FishDepth { get; private set; }

    public int MoveType { get; private set; }

    public Vector3 StayPos
    {
        get
        {
            // An empty "stayPos" gives Vector3.zero. Otherwise the first three parsed numbers
            // become x, y and z.
            return (this.fishStayPos.Count <= 0) ? Vector3.zero : new Vector3(this.fishStayPos[0], this.fishStayPos[1], this.fishStayPos[2]);
        }
    }

    public string StayAnim { get; private set; }

    public string HeadIconCir { get; private set; }

    private List<string> fishBornSpeakContentList = new List<string>();

    private List<string> fishHitSpeakContentList = new List<string>();

    public FishTemplate()
    {
    }

    /// <summary>
    /// Each missing key falls back to the default passed to the Utils getter. The speech and
    /// stayPos lists are appended to and never cleared, so a second call on the same instance adds
    /// to the earlier entries.
    /// </summary>
    public void Analysic(int id, JsonObject js)
    {
        this.FishType = id;
        this.FishIcon = Utils.GetString(js, "icon", string.Empty);
        this.FishExpMax = Utils.GetInt(js, "expMax", -1);
        this.FishExpMin = Utils.GetInt(js, "expMin", -1);
        // The "name" value is a localization key. It is resolved once here, so FishName stores
        // display text rather than the key.
        this.FishName = Localization.Get(Utils.GetString(js, "name", string.Empty));
        this.FishDepth = Utils.GetInt(js, "depth", 0);
        // "speak" holds "born" and "hit" sub-objects, and each one is read the same way for rate,
        // content and time.
        JsonObject speak = Utils.GetJson(js, "speak");
        JsonObject born = Utils.GetJson(speak, "born");
        this.FishBornSpeakRate = Utils.GetFloat(born, "rate", 0f);
        Utils.GetArray(born, "content").ForEach(delegate (object a)
        {
            this.fishBornSpeakContentList.Add(Localization.Get(a.ToString()));
        });
        this.FishBornSpeakTime = Utils.GetFloat(born, "time", 0f);
        JsonObject hit = Utils.GetJson(speak, "hit");
        this.FishHitSpeakRate = Utils.GetFloat(hit, "rate", 0f);
        Utils.GetArray(hit, "content").ForEach(delegate (object a)
        {
            this.fishHitSpeakContentList.Add(Localization.Get(a.ToString()));
        });
        this.FishHitSpeakTime = Utils.GetFloat(hit, "time", 0f);
        this.MaxFishNum = Utils.GetInt(js, "maxNum", -1);
        this.goldRound = Utils.GetFloat(js, "goldRound", 0f);
        this.MoveType = Utils.GetInt(js, "moveType", 0);
        // Each stayPos element is converted separately with Utils.TryParseFloat.
        Utils.GetArray(js, "stayPos").ForEach(delegate (object v)
        {
            this.fishStayPos.Add(Utils.TryParseFloat(v));
        });
        this.StayAnim = Utils.GetString(js, "stayAnim", string.Empty);
        this.HeadIconCir = Utils.GetString(js, "headIconCir", string.Empty);
    }

    private List<float> fishStayPos = new List<float>();
}
