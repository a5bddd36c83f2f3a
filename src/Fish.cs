/*
 * Describes one fish spawned on the table, filled from an ON_ADDFISH message and its FishTemplate.
 * FishId, ChairId and bet are set separately.
 */
using UnityEngine;
using FrameWork;
using SimpleJson;

public class Fish
{
    public Fish()
    {
    }

    public Fish(ON_ADDFISH js)
    {
        this.FishType = js.FishType;
        this.PthType = js.PthType;
        this.FishTime = js.FishTime;
        this.LiveTime = js.LiveTime;
        this.SendTime = js.SendTime;
        this.MoveType = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)this.FishType].MoveType;
        // A zero MoveType leaves FishPos at its default zero vector; any other value takes the
        // template's fixed StayPos.
        if (this.MoveType != 0)
        {
            this.FishPos = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)this.FishType].StayPos;
        }
        this.CreateTime = js.CreateTime;

    }

    public int FishId { get; set; }
    public int ChairId { get; set; }
    public FishType FishType { get; set; }
    public int PthType { get; set; }
    public float FishTime { get; set; }
    public float MoveType { get; set; }
    public Vector3 FishPos { get; set; }
    public long SendTime { get; set; }
    public long CreateTime { get; set; }
    public float LiveTime { get; set; }

    public long Runtime
    {
        get
        {
            // Recomputed on every read from CreateTime and SendTime through Utils.ParseDateTime
            // and Utils.DataDiff.
            return Utils.DataDiff(Utils.ParseDateTime(CreateTime), Utils.ParseDateTime(SendTime));
        }
    }
	public float bet{
		get ;
		set ;
	}
}
